/*
 * Drives the car's drift smoke: while Main reports a drift, the particle emission rate follows the
 * car's speed, and otherwise it is zero.
 */
using UnityEngine;

public class Smoke : MonoBehaviour {
    private CarController carController;
    private Main main;
    private ParticleSystem smoke;

    private void Start() {
        smoke = GetComponent<ParticleSystem>();

        carController = GameObject.Find("Car").GetComponent<CarController>();
        main = GameObject.Find("SceneManager").GetComponent<Main>();
    }
    private void Update() {
        if (main.isDrift) {
            // For example, a speed of 30 gives 30 particles per second.
            smoke.emissionRate = carController.speed;
        }
        else {
            smoke.emissionRate = 0;
        }
    }

    /// <summary>
    /// パーティクルエフェクトを止める.
    /// </summary>
    public void pauseParticles() {
        // smoke is only set in Start, so before then these calls do nothing.
        if (smoke) {
            smoke.Pause();
        }
    }

    /// <summary>
    /// パーティクルエフェクトをスタートさせる.
    /// </summary>
    public void playParticles() {
        if (smoke) {
            smoke.Play();
        }
    }

    /// <summary>
    /// パーティクルエフェクトを止めて、表示済みのパーティクルを消去する.
    /// </summary>
    public void stopParticles() {
        if (smoke) {
            smoke.Stop();
            smoke.Clear();
        }
    }
}
