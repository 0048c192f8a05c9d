/*
 * Calls CollideWithFence on the Main found on the "SceneManager" object whenever this object
 * collides with the assigned fence.
 */
using UnityEngine;

public class CollisionWith : MonoBehaviour
{
    public GameObject targetFence;
    Main main;

    // Start is called before the first frame update
    void Start()
    {
        main          = GameObject.Find("SceneManager").GetComponent<Main>();
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject == targetFence)
        {
            main.CollideWithFence();
        }
    }
}
