/*
 * Drives a tow vehicle in from beside the transport and couples it automatically. Preparation
 * places it 22 units to the right of the transport, starts the wheels and activates it.
 * FixedUpdate then compares the two couplers each physics step, setting wheel speed from the
 * horizontal gap and rod tilt from the vertical gap. Once both gaps are within 0.1 it hinges
 * itself to the transport's Rigidbody2D. Completion unhooks it and drives off, and it switches
 * itself off once it leaves the camera view.
 */
using UnityEngine;

public class TowScript : MonoBehaviour
{
    public bool tow_call;
    public bool tow_fix;
    public Transform coupler_transform;
    public HingeJoint2D rod_hinge;
    public HingeJoint2D coupler_hinge;
    public HingeJoint2D[] wheel_joint;
    public Transform[] spring_transform;
    public ParticleSystem smoke_particles;
    public AudioSource engine_sound;
    /// <summary>
    /// Spring local positions captured on Awake, restored by InitialSpring.
    /// </summary>
    private Vector3[] inital_position;
    private Transform transport_coupler;
    private int unit_unit;
    /// <summary>
    /// Current wheel state (1 = fast approach, 2 = slow approach, 3 = back up, 4 = stopped), cached
    /// so Move runs only when the state changes.
    /// </summary>
    private int tow_step;
    /// <summary>
    /// Current rod state (0 = hold, 1 = speed -6, 2 = speed 6), cached the same way so the motor is
    /// rewritten only on a change.
    /// </summary>
    private int rod_step;
    private float pitch_value;
    private float pitch_new;

    private void Awake()
    {
        inital_position = new Vector3[spring_transform.Length];

        for (unit_unit = 0; unit_unit < spring_transform.Length; unit_unit++)
        {
            inital_position[unit_unit] = spring_transform[unit_unit].localPosition;
        }
    }
    private void OnEnable()
    {
        InitialSpring();
    }
    private void InitialSpring()
    {
        for (unit_unit = 0; unit_unit < spring_transform.Length; unit_unit++)
        {
            spring_transform[unit_unit].localPosition = inital_position[unit_unit];
        }
    }
    public void Preparation()
    {
        // transport_coupler is set only here, and FixedUpdate reads it, so Preparation must run
        // before the vehicle is used.
        transport_coupler = SingletonScript.transport_script.tow_coupler;

        transform.position = new Vector3(SingletonScript.transport_script.transform.position.x + 22.0f, 4.0f, 0.0f);
        transform.rotation = Quaternion.identity;
        coupler_hinge.enabled = false;

        // Move sets pitch_new to 1.4, and pitch_value is then set to the same value so the engine
        // starts at full pitch instead of easing up to it.
        Move(-360, 1.4f);

        pitch_value = 1.4f;
        engine_sound.pitch = pitch_value;
        engine_sound.volume = 0.1f;
        Rod(40);
        gameObject.SetActive(true);
        tow_call = true;
        tow_fix = false;
        tow_step = 0;
        rod_step = 0;
        // Called again after SetActive because OnEnable only fires if the object was inactive.
        InitialSpring();
    }
    public void Completion()
    {
        tow_call = false;
        tow_fix = false;
        coupler_hinge.enabled = false;

        Rod(20);

        // Clearing tow_call lets OnBecameInvisible switch the vehicle off once it has driven out
        // of view.
        Move(1000, 1.6f);
    }
    private void OnDisable()
    {
        // Only a vehicle that is not on a tow call turns its own object off when disabled.
        if (!tow_call)
        {
            gameObject.SetActive(false);
        }
    }
    private void OnBecameInvisible()
    {
        if (!tow_call)
        {
            gameObject.SetActive(false);
        }
    }
    private void FixedUpdate()
    {
        // Eases toward the pitch chosen by Move or Loose by 6% of the gap per step; for example,
        // from 1.4 toward 1.0 the first step gives 1.376.
        pitch_value = Mathf.Lerp(pitch_value, pitch_new, 0.06f);
        engine_sound.pitch = pitch_value;

        // Loudness is the inverse of the horizontal coupler gap, held between 0.1 and 1. A gap of
        // 5 gives 0.2, a gap of 20 gives 0.1, and any gap under 1 gives 1; a gap of exactly 0
        // yields float infinity, which is clamped to 1.
        engine_sound.volume = Mathf.Clamp(1.0f / Mathf.Abs(coupler_transform.position.x - transport_coupler.position.x), 0.1f, 1.0f);

        // --- Special algorithm to connect truck and trailer ----------------------------------------------
        if (tow_fix == false && tow_call == true)
        {
            if (coupler_transform.position.x - transport_coupler.position.x > 3.0f)   // S1 - move truck to the right
            {
                if (tow_step != 1)
                {
                    tow_step = 1;
                    Move(-360, 1.4f);
                }
            }
            else if (coupler_transform.position.x - transport_coupler.position.x > 0.1f)     // S2 - slow move truck to the right
            {
                // A horizontal gap between 0.1 and 3 switches to the slow speed -40 at pitch 1.0,
                // e.g. a gap of 2.
                if (tow_step != 2)
                {
                    tow_step = 2;
                    Move(-40, 1.0f);
                }
                // The vertical gap is matched by tilting the rod: above by more than 0.1 gives
                // speed -6, below by more than 0.1 gives 6, and otherwise the rod holds at 0.
                if (coupler_transform.position.y - transport_coupler.position.y > 0.1f)    // S2 - rod up
                {
                    if (rod_step != 1)
                    {
                        rod_step = 1;
                        Rod(-6);
                    }
                }
                else if (coupler_transform.position.y - transport_coupler.position.y < -0.1f && rod_step != 2) // S2 - rod down
                {
                    if (rod_step != 2)
                    {
                        rod_step = 2;
                        Rod(6);
                    }
                }
                else
                {                                                           // S2 - rod hold
                    if (rod_step != 0)
                    {
                        rod_step = 0;
                        Rod(0);
                    }
                }
            }
            else if (coupler_transform.position.x - transport_coupler.position.x < -0.1f)   // S3 - move truck to the left
            {
                // A gap below -0.1 means the coupler has passed the transport coupler, so the
                // wheels reverse at speed 40.
                if (tow_step != 3)
                {
                    tow_step = 3;
                    Move(40, 1.0f);
                }
                if (coupler_transform.position.y - transport_coupler.position.y > 0.1f)    // S3 - rod up
                {
                    if (rod_step != 1)
                    {
                        rod_step = 1;
                        Rod(-6);
                    }
                }
                else if (coupler_transform.position.y - transport_coupler.position.y < -0.1f && rod_step != 2) // S3 - rod down
                {
                    if (rod_step != 2)
                    {
                        rod_step = 2;
                        Rod(6);
                    }
                }
                else
                {                                                           // S3 - rod hold
                    if (rod_step != 0)
                    {
                        rod_step = 0;
                        Rod(0);
                    }
                }
            }
            else                                                    // S4 - confirmation position, connect truck and trailer
            {
                // Within 0.1 horizontally the wheels stop, which also stops the smoke; only the
                // rod keeps adjusting.
                if (tow_step != 4)
                {
                    tow_step = 4;
                    Move(0, 0.6f);
                }
                if (coupler_transform.position.y - transport_coupler.position.y > 0.1f)    // S4 - rod up
                {
                    if (rod_step != 1)
                    {
                        rod_step = 1;
                        Rod(-6);
                    }
                }
                else if (coupler_transform.position.y - transport_coupler.position.y < -0.1f) // S4 - rod down
                {
                    if (rod_step != 2)
                    {
                        rod_step = 2;
                        Rod(6);
                    }
                }
                else                                                    // S4 - the truck and trailer are connected
                {
                    // Setting tow_fix ends the alignment, since the whole block runs only while
                    // tow_fix is false and tow_call is true. Rod speed 20 is then applied while
                    // hinged.
                    tow_fix = true;
                    coupler_hinge.connectedBody = SingletonScript.transport_script.GetComponent<Rigidbody2D>();
                    coupler_hinge.enabled = true;
                    Rod(20);
                }
            }
        }
        //---------------------------------------------------------------------------------------------------
    }
    /// <summary>
    /// Only the hinge motor speed is changed; HingeJoint2D motor speeds are in degrees per second.
    /// </summary>
    private void Rod(int rod_speed)        // Tilt the coupler up and down
    {
        JointMotor2D rod_motor = rod_hinge.motor;
        rod_motor.motorSpeed = rod_speed;
        rod_hinge.motor = rod_motor;
    }
    /// <summary>
    /// Sets the same motor speed on every wheel joint and re-enables the motors, which undoes
    /// Loose. Speed 0 stops the smoke and any other speed plays it.
    /// </summary>
    public void Move(int speed_speed, float pitch_pitch)
    {
        pitch_new = pitch_pitch;
        for (unit_unit = 0; unit_unit < wheel_joint.Length; unit_unit++)
        {
            JointMotor2D wheel_motor = wheel_joint[unit_unit].motor;
            wheel_motor.motorSpeed = speed_speed;
            wheel_joint[unit_unit].motor = wheel_motor;
            wheel_joint[unit_unit].useMotor = true;
        }
        if (speed_speed == 0)
        {
            smoke_particles.Stop();
        }
        else
        {
            smoke_particles.Play();
        }
    }
    /// <summary>
    /// Turns off the wheel motors so the wheels roll freely, and drops the engine toward idle pitch
    /// 0.6.
    /// </summary>
    public void Loose()
    {
        pitch_new = 0.6f;
        for (unit_unit = 0; unit_unit < wheel_joint.Length; unit_unit++)
        {
            wheel_joint[unit_unit].useMotor = false;
        }
        smoke_particles.Stop();
    }
}
