/*
 * Registers the trailer in SingletonScript's static references and moves it under
 * UnderlyingScript's basis transform. It then activates the trailer and reports that preparation
 * is complete.
 */
using UnityEngine;

public class PreparationTrailer : MonoBehaviour
{
    public Transform trailer_transform;
    public TrailerScript trailer_script;

    private void Awake()
    {
        SingletonScript.trailer_script = trailer_script;
        SingletonScript.trailer_transform = trailer_transform;
        // --- Parentage ---------------------
        trailer_transform.parent = UnderlyingScript.Instance.basis_transform;

        // --- Make active to run Start() ----
        trailer_transform.gameObject.SetActive(true);

        // --- End of preparation process ----
        UnderlyingScript.Instance.Completion();
    }
}
