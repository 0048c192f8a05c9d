/*
 * Each frame, after other updates, moves this camera according to a status string: "follow" copies
 * the pose of the object named CamHelper, and "look" turns toward target, either eased or at once.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {
    public string status;
    public Transform target;
    GameObject camHelper;
    public bool smoothRotation = true;
    public float rotationDamping = 5f;

    // Use this for initialization
    void Start () {
        camHelper = GameObject.Find("CamHelper");
    }
  
    void LateUpdate () {
        if (status == "follow")
        {
            transform.position = camHelper.transform.position;
            transform.rotation = camHelper.transform.rotation;
        }
        if (status == "look")
        {
            if (smoothRotation)
            {
                Quaternion desiredRotation = Quaternion.LookRotation(target.position - transform.position);
                // This moves deltaTime times damping of the remaining angle each frame; at 60 fps
                // with damping 5 that is about 8%.
                transform.rotation = Quaternion.Slerp(transform.rotation, desiredRotation, Time.deltaTime * rotationDamping);
            }
            else
            {
                transform.LookAt(target);
            }
        }
	}
}
