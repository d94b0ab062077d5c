/*
 * Puts the object back at the local position it had on Awake each time it is enabled.
 */
using UnityEngine;

public class SpringOtherScript : MonoBehaviour
{
    private Vector3 inital_position;

    private void Awake()
    {
        inital_position = transform.localPosition;
    }
    private void OnEnable()
    {
        transform.localPosition = inital_position;
    }
}
