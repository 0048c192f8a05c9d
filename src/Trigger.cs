/*
 * Keeps Main.insideEdge in step with whether the targetEdge object is inside this trigger volume.
 */
using UnityEngine;

public class Trigger : MonoBehaviour {
    public GameObject targetEdge;

    private Main main;

    private void Start() {
        main = GameObject.Find("SceneManager").GetComponent<Main>();
    }

    /// <summary>
    /// 車がコース上に入れば、insideEdgeをtrueにする.
    /// </summary>
    private void OnTriggerEnter(Collider other) {
        // Only targetEdge counts; other colliders entering or leaving leave the flag unchanged.
        if (other.gameObject == targetEdge) {
            main.insideEdge = true;
        }
    }

    /// <summary>
    /// 車がコース上から外れれば、insideEdgeをfalseにする.
    /// </summary>
    private void OnTriggerExit(Collider other) {
        if (other.gameObject == targetEdge) {
            main.insideEdge = false;
        }
    }
}
