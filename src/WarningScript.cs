/*
 * Hides its game object two seconds after each time it is enabled, counting down with frame time.
 */
using UnityEngine;

public class WarningScript : MonoBehaviour
{
    private float close_time;

    private void OnEnable()
    {
        // Reset on every enable, so showing the warning again restarts the full two seconds.
        close_time = 2f;
    }

    private void Update()
    {
        close_time -= Time.deltaTime;

        if (close_time < 0f)
        {
            gameObject.SetActive(false);
        }
    }
}
