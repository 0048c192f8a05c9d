/*
 * On each physics step, eases this object toward the position of the object named Car and turns it
 * toward the car's direction of travel. It also keeps CamHelper at the fixed local offset.
 */
using UnityEngine;

public class CarCam : MonoBehaviour {
    Transform carCam;
    Transform car;
    Rigidbody carPhysics;
    Transform camHelperParent;
    GameObject camHelper;

    public float xOffset;
    public float yOffset = 1.5f;
    public float zOffset = -6f;

    public float rotationThreshold = 1f;
    public float cameraStickiness = 10f;
    public float cameraRotationSpeed = 5f;

    // Use this for initialization
    void Start () {
        camHelper = GameObject.Find("CamHelper");
        carCam = camHelper.GetComponent<Transform>();
        camHelperParent = GetComponent<Transform>();
        car = GameObject.Find("Car").GetComponent<Transform>();
        carPhysics = car.GetComponent<Rigidbody>();
    }

	void FixedUpdate () {

        Quaternion rotation;
        Vector3 localOffset = new Vector3(xOffset, yOffset, zOffset);

        // With stickiness 10 and a 0.02 s step, the object closes 20% of the remaining gap on each
        // step.
        camHelperParent.position = Vector3.Lerp(camHelperParent.position, car.position, cameraStickiness * Time.fixedDeltaTime);
        carCam.localPosition = localOffset;

        // Near a standstill the velocity direction is unstable, so the car's facing is used
        // instead.
        if (carPhysics.velocity.magnitude < rotationThreshold)
        {
            rotation = Quaternion.LookRotation(car.forward);
        }
        else
        {
            rotation = Quaternion.LookRotation(carPhysics.velocity.normalized);
        }

        rotation = Quaternion.Slerp(camHelperParent.rotation, rotation, cameraRotationSpeed * Time.fixedDeltaTime);

        camHelperParent.rotation = rotation;
	}
}
