/*
 * Shows frames per second on this object's UI Text, recomputed four times a second from frames
 * counted over the elapsed time.
 */
using UnityEngine;

public class FPStemp : MonoBehaviour {

    private int frameCount = 0;
    private float dt = 0.0f;
    private float fps = 0.0f;
    private float updateRate = 4.0f;  // 4 updates per sec.

    void Update()
    {
        frameCount++;
        dt += Time.deltaTime;
        if (dt > 1.0f / updateRate)
        {
            fps = frameCount / dt;
            gameObject.GetComponent<UnityEngine.UI.Text>().text = fps.ToString();
            frameCount = 0;
            // Subtracting the interval instead of zeroing carries leftover time into the next
            // window.
            dt -= 1.0f / updateRate;
        }
    }
}
