using UnityEngine;

/// <summary>
/// Sits on each wheel collider's object: moves the visible wheel that CarController hands it to the
/// collider's pose, and gives the wheel's ground speed in km/h.
/// </summary>
public class WheelController : MonoBehaviour {
    [HideInInspector]
    public Transform wheelModel;
    [HideInInspector]
    public float wheelRPMSpeed;

    // Read from the component itself, so CarController can use it while the wheels are inactive.
    public WheelCollider wc {
        get { return GetComponent<WheelCollider>(); }
    }

    private void Update() {
        Vector3 position;
        Quaternion rotation;
        wc.GetWorldPose(out position, out rotation);
        wheelModel.position = position;
        wheelModel.rotation = rotation;

        // Revolutions per minute times the circumference in metres, per hour in kilometres.
        wheelRPMSpeed = wc.rpm * 2 * Mathf.PI * wc.radius * 60 / 1000;
    }
}
