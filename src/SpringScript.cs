/*
 * Records a reset position for a spring part, lowered by difference_value when the current truck's
 * stage slot (10 * truck + 2) equals 2, and restores it each time the object is enabled.
 */
using UnityEngine;

public class SpringScript : MonoBehaviour
{
    public float difference_value;
    private Vector3 start_position;

    private void Awake()
    {
        // The offset is applied before start_position is taken, so later OnEnable resets keep the
        // lowered height.
        if (SingletonScript.variable_wardrobe[10 * SingletonScript.variable_bouquet[120] + 2] == 2)
        {
            transform.Translate(0.0f, -difference_value, 0.0f);
            start_position = transform.localPosition;
        }
        else
        {
            start_position = transform.localPosition;
        }
    }
    private void OnEnable()
    {
        // --- Reset position ------------
        transform.localPosition = start_position;
        // --- Reset rotation ------------
        transform.localRotation = Quaternion.identity;
    }
}
