/*
 * Controls a trailer attached to the transport. It spawns at the transport's trailer coupler and
 * hinges to the transport's Rigidbody2D. The cap motor drives loading and unloading, with a fixed
 * joint locking the cap when it is closed and idle, and covered and uncovered views can be
 * toggled.
 */
using UnityEngine;

public class TrailerScript : MonoBehaviour
{
    public float camera_difference;
    public float cap_ratio;
    public HingeJoint2D cap_hinge;
    public FixedJoint2D cap_fixed;
    public Transform cap_transform;
    public GameObject covered_go;
    public GameObject uncovered_go;

    private Vector3 inital_position;
    private AudioSource platform_sound;
    private bool is_look;

    private void Awake()
    {
        platform_sound = GetComponent<AudioSource>();

        // --- Inital position -------
        inital_position = SingletonScript.transport_script.coupler_trailer.position;
        // Requires SingletonScript.transport_script to be set already, which
        // PreparationTransport.Start does before loading the trailer scene. This position is
        // reused by Preparation.
        transform.position = inital_position;

        GetComponent<HingeJoint2D>().connectedBody = SingletonScript.transport_script.GetComponent<Rigidbody2D>();
    }
    private void Start()
    {
        // Turned off after the hinge is attached, so the connected anchor keeps its set-up value
        // instead of being recalculated.
        GetComponent<HingeJoint2D>().autoConfigureConnectedAnchor = false;
    }
    /// <summary>
    /// Puts the trailer back upright at its spawn point.
    /// </summary>
    public void Preparation()
    {
        transform.localRotation = Quaternion.identity;
        transform.position = inital_position;
    }
    private void OnEnable()
    {
        // Each enable stops the cap motor and locks the cap if it is closed.
        LoadUnload(0);
    }
    public void Look()
    {
        // Toggling needs both views assigned; if either is missing, the call does nothing.
        if (covered_go != null && uncovered_go != null)
        {
            if (is_look == false)
            {
                is_look = true;
                covered_go.SetActive(false);
                uncovered_go.SetActive(true);
            }
            else
            {
                is_look = false;
                covered_go.SetActive(true);
                uncovered_go.SetActive(false);
            }
        }
    }
    public void LoadUnload(int load_value)
    {
        JointMotor2D cap_motor = cap_hinge.motor;
        // Motor speed scales with load_value; for example, a load_value of -1 with cap_ratio 30
        // gives -30.
        cap_motor.motorSpeed = load_value * cap_ratio;
        cap_hinge.motor = cap_motor;
        
        if (load_value == 0)
        {
            // Compares the quaternion's z component, not degrees: 0.02 is roughly 2.3 degrees of
            // rotation about z, and anything beyond that leaves the cap free.
            if (cap_transform.localRotation.z < 0.02f)
            {
                cap_fixed.enabled = true;
            }
            else
            {
                cap_fixed.enabled = false;
            }
        }
        else
        {
            cap_fixed.enabled = false;
        }

        // The sound is only started or stopped while the trailer is active in the hierarchy; the
        // motor and lock changes above apply either way.
        if (gameObject.activeInHierarchy)
        {
            if (load_value == 0)
            {
                platform_sound.Stop();
            }
            else
            {
                platform_sound.Play();
            }
        }
    }
}
