/*
 * Spins its parent and, when the car body touches it, gives 10 bonus time through Main, plays a
 * sound if enabled and restarts the timer.
 */
using UnityEngine;

public class TrialRot : MonoBehaviour {
    public Main main;
    public float tempTime;

    private void Update() {
        transform.parent.Rotate(Vector3.up * Time.deltaTime * 60f);
    }

    void OnTriggerEnter(Collider collider) {
        // With tempTime 5, touches do nothing until timerGCurTime[1] exceeds 7.
        if (collider.gameObject.tag == "body" && main.timerGCurTime[1] > tempTime + 2) {
            tempTime = main.timerGCurTime[1];
            main.bonusTime += 10;
            main.bonusIndex++;

            main.bonusTranslate();
            if (main.soundOn) {
                main.audios[4].Play();
            }
            main.timerGStart(10);
        }
    }
}
