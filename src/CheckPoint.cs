/*
 * Reports this trigger's object name to Main when a collider tagged "body" enters it.
 */
using UnityEngine;

public class CheckPoint : MonoBehaviour
{
    public Main otherScript;
    void OnTriggerEnter(Collider collider)   
    {
        if (collider.gameObject.tag == "body")
        {
            otherScript.checkPoint(gameObject.name);
        }
    }
}
