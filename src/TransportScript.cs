/*
 * Drives a 2D vehicle by setting hinge-joint motors on every WheelScript in the scene, and ties
 * engine pitch and a per-vehicle counter to that motion. Awake reads upgrade flags from the
 * wardrobe block at variable_bouquet[120] * 10, picks the drive wheels, splits motor power among
 * them, then brakes. Move sets the motors for a gear and marks the vehicle moving, Brake holds the
 * wheels with zero-speed motors, and Loose frees them. While the vehicle is the target,
 * FixedUpdate turns speed into engine pitch and decrements the counter at variable_bouquet[130 +
 * variable_bouquet[120]], coasting the vehicle once that counter is empty.
 */
using UnityEngine;

public class TransportScript : MonoBehaviour
{
    // Public Variables
    public float speed_value;
    /// <summary>
    /// Y coordinate that Preparation puts the vehicle at, with x and z set to zero.
    /// </summary>
    public float inital_position;
    /// <summary>
    /// Inspector torque, changed in place by Awake: multiplied by 1.4 with the upgrade flag, then
    /// divided by the number of driven wheels, so later motor calls use a per-wheel value.
    /// </summary>
    public float motor_power;
    public float motor_speed;
    public float camera_size;
    public int trailer_index;

    public Transform tow_coupler;
    public Transform coupler_trailer;

    public ParticleSystem smoke_particles;

    // Private Variables
    private Rigidbody2D transport_rb;

    /// <summary>
    /// Filled in Awake; wheel_joint[i] is the HingeJoint2D on the same object as wheel_script[i],
    /// so both arrays share indices.
    /// </summary>
    private WheelScript[] wheel_script;
    private HingeJoint2D[] wheel_joint;

    private AudioSource engine_sound;

    /// <summary>
    /// Set by Move and cleared by Brake and Loose; FixedUpdate raises pitch and uses up the counter
    /// only while it is true.
    /// </summary>
    private bool is_move;
    /// <summary>
    /// True only after OnEnable saw a positive counter; cleared when the counter runs out, after
    /// which Move does nothing.
    /// </summary>
    private bool is_fuel;
    /// <summary>
    /// Starts true in Awake; while false, FixedUpdate does no work and the engine sound is stopped.
    /// </summary>
    private bool is_target;
    private bool full_drive;

    private int unit_unit;

    /// <summary>
    /// Counts fixed steps while moving; one counter unit is used each time it passes
    /// consumption_cycle.
    /// </summary>
    private int cycle_cycle;
    private int consumption_cycle;

    private float pitch_value;
    /// <summary>
    /// Divisor from the last gear in Move (4 or 6) that maps speed to pitch.
    /// </summary>
    private float pitch_ratio;

    private void Awake()
    {
        transport_rb = GetComponent<Rigidbody2D>();

        engine_sound = GetComponent<AudioSource>();

        // Offset 0 of the wardrobe block: a value above 1 lowers the steps per counter unit from
        // 140 to 80.
        if (SingletonScript.variable_wardrobe[SingletonScript.variable_bouquet[120] * 10] > 1)
        {
            consumption_cycle = 80;
        }
        else
        {
            consumption_cycle = 140;
        }

        // Offset 6 of the same block turns on driving of every wheel instead of only the wheels
        // not marked front_front.
        if (SingletonScript.variable_wardrobe[SingletonScript.variable_bouquet[120] * 10 + 6] > 1)
        {
            full_drive = true;
        }

        // Offset 1 raises torque by 40 percent; this has to come before the division below so
        // every driven wheel gets the boost.
        if (SingletonScript.variable_wardrobe[SingletonScript.variable_bouquet[120] * 10 + 1] > 1)
        {
            motor_power *= 1.4f;
        }

        // Finds every active WheelScript in the loaded scenes, not only the ones under this
        // object.
        wheel_script = FindObjectsOfType<WheelScript>();
        wheel_joint = new HingeJoint2D[wheel_script.Length];

        int drive_count = 0;

        // Counts the wheels that Move will power, using the same front_front rule that Move uses.
        for (unit_unit = 0; unit_unit < wheel_script.Length; unit_unit++)
        {
            wheel_joint[unit_unit] = wheel_script[unit_unit].gameObject.GetComponent<HingeJoint2D>();

            if (!full_drive)
            {
                if (!wheel_joint[unit_unit].GetComponent<WheelScript>().front_front)
                {
                    drive_count++;
                }
            }
            else
            {
                drive_count++;
            }
        }

        // Example: 900 torque with the offset-1 upgrade becomes 1260, and with two rear wheels
        // driven each wheel gets 630. If no wheel is counted, the division is by zero.
        motor_power = motor_power / drive_count;

        // Vehicle starts held in place by zero-speed motors; needs wheel_joint and motor_power
        // from the lines above.
        Brake();

        // Set after Brake, so OnEnable, which runs after Awake, finds the vehicle targeted and
        // plays the engine sound.
        is_target = true;
    }

    public void Preparation()
    {
        transform.rotation = Quaternion.identity;
        transform.position = new Vector3(0, inital_position, 0);
    }

    /// <summary>
    /// 엔진 소리 출력
    /// </summary>
    private void OnEnable()
    {
        // Engine only starts when this vehicle's counter is above zero; otherwise is_fuel stays
        // false and Move is ignored.
        if (SingletonScript.variable_bouquet[130 + SingletonScript.variable_bouquet[120]] > 0)
        {
            if (is_target)
            {
                pitch_value = 0.6f;
                engine_sound.pitch = 0.6f;
                engine_sound.Play();
            }

            is_fuel = true;
        }
    }

    /// <summary>
    /// 타겟 여부
    /// </summary>
    /// <param name="is_bool">참/거짓</param>
    public void IsTarget(bool is_bool)
    {
        // Turning targeting on restarts the idle sound only when fuel is present and the object is
        // active, since playing audio on an inactive object has no effect.
        is_target = is_bool;

        if (is_target)
        {
            if(is_fuel)
            {
                pitch_value = 0.6f;
                engine_sound.pitch = pitch_value;

                if (gameObject.activeInHierarchy)
                {
                    engine_sound.Play();
                }
            }
        }
        else
        {
            engine_sound.Stop();
        }
    }

    private void FixedUpdate()
    {
        if (is_target)
        {
            // Only horizontal speed counts, and its sign is dropped so reverse motion raises pitch
            // too.
            speed_value = Mathf.Abs(transport_rb.velocity.x);

            /**************************************************/

            if (is_move)
            {
                // Target pitch is speed / pitch_ratio clamped to [4 / pitch_ratio, 3], eased 10
                // percent per step. Example: ratio 4, speed 8 gives target 2, so from 0.6 pitch
                // goes to 0.74.
                pitch_value = Mathf.Lerp(pitch_value, Mathf.Clamp(speed_value / pitch_ratio, 4 / pitch_ratio, 3f), 0.1f); // Calculate character speed sound pacth changing.
                engine_sound.pitch = pitch_value;
                cycle_cycle++;

                // Fires on the step after the count passes the threshold, so one unit is used per
                // 81 or 141 moving steps.
                if (cycle_cycle > consumption_cycle)
                {
                    // At zero, the unit is not taken; the next time the threshold is passed, the
                    // else branch shuts the engine down.
                    if (SingletonScript.variable_bouquet[130 + SingletonScript.variable_bouquet[120]] > 0)
                    {
                        SingletonScript.variable_bouquet[130 + SingletonScript.variable_bouquet[120]]--;
                    }
                    else if (is_fuel)
                    {
                        engine_sound.Stop();

                        // Loose frees the wheels so the vehicle rolls instead of locking; the
                        // flags are cleared afterwards so FixedUpdate drops to idle pitch.
                        Loose();

                        is_move = false;
                        is_fuel = false;
                    }

                    cycle_cycle = 0;
                }
            }
            else
            {
                // When not moving, pitch eases 6 percent per step back to the 0.6 idle value.
                pitch_value = Mathf.Lerp(pitch_value, 0.6f, 0.06f);
                engine_sound.pitch = pitch_value;
            }

            /**************************************************/
        }
    }

    /// <summary>
    /// 운송수단 전진/후진
    /// </summary>
    /// <param name="transmission_value">변속기 번호</param>
    public void Move(int transmission_value)
    {
        // Without fuel every gear request is ignored, including the is_move update at the end.
        if(is_fuel)
        {
            if (transmission_value == 1) // 1단
            {
                // Gear 1 turns the motors with negative speed at full per-wheel torque and sends
                // particles direction 1; gears 2 and 3 use positive speed and direction -1.
                pitch_ratio = 4f;
                ParticlesScript.particles_script.ChangeDirection(1);

                for (unit_unit = 0; unit_unit < wheel_joint.Length; unit_unit++)
                {
                    // 사륜구동
                    if (full_drive)
                    {
                        // JointMotor2D is a struct, so it is copied, changed and assigned back;
                        // editing the copy alone would not reach the joint.
                        JointMotor2D motor = wheel_joint[unit_unit].motor;
                        motor.maxMotorTorque = motor_power;
                        motor.motorSpeed = -motor_speed;
                        wheel_joint[unit_unit].motor = motor;
                        wheel_joint[unit_unit].useMotor = true;
                    }
                    else
                    {
                        // 후륜구동
                        if (!wheel_script[unit_unit].front_front)
                        {
                            JointMotor2D motor = wheel_joint[unit_unit].motor;
                            motor.maxMotorTorque = motor_power;
                            motor.motorSpeed = -motor_speed;
                            wheel_joint[unit_unit].motor = motor;
                            wheel_joint[unit_unit].useMotor = true;
                        }
                        // 전륜구동
                        else
                        {
                            // Undriven wheels have their motor off so they roll freely instead of
                            // acting as brakes.
                            wheel_joint[unit_unit].useMotor = false;
                        }
                    }
                }
            }
            else if (transmission_value == 2) // 2단
            {
                pitch_ratio = 4f;
                ParticlesScript.particles_script.ChangeDirection(-1);

                for (unit_unit = 0; unit_unit < wheel_joint.Length; unit_unit++)
                {
                    // 사륜구동
                    if (full_drive)
                    {
                        JointMotor2D motor = wheel_joint[unit_unit].motor;
                        motor.maxMotorTorque = motor_power;
                        motor.motorSpeed = motor_speed;
                        wheel_joint[unit_unit].motor = motor;
                        wheel_joint[unit_unit].useMotor = true;
                    }
                    else
                    {
                        // 후륜구동
                        if (!wheel_script[unit_unit].front_front)
                        {
                            JointMotor2D motor = wheel_joint[unit_unit].motor;
                            motor.maxMotorTorque = motor_power;
                            motor.motorSpeed = motor_speed;
                            wheel_joint[unit_unit].motor = motor;
                            wheel_joint[unit_unit].useMotor = true;
                        }
                        // 전륜구동
                        else
                        {
                            wheel_joint[unit_unit].useMotor = false;
                        }
                    }
                }
            }
            else if (transmission_value == 3) // 3단
            {
                pitch_ratio = 6f;
                ParticlesScript.particles_script.ChangeDirection(-1);

                for (unit_unit = 0; unit_unit < wheel_joint.Length; unit_unit++)
                {
                    // 사륜구동
                    if (full_drive)
                    {
                        JointMotor2D motor = wheel_joint[unit_unit].motor;
                        // Gear 3 trades torque for speed: 60 percent torque at 1.5 times
                        // motor_speed, with a wider pitch range (ratio 6).
                        motor.maxMotorTorque = motor_power * 0.6f;
                        motor.motorSpeed = (motor_speed * 1.5f);
                        wheel_joint[unit_unit].motor = motor;
                        wheel_joint[unit_unit].useMotor = true;
                    }
                    else
                    {
                        // 후륜구동
                        if (!wheel_script[unit_unit].front_front)
                        {
                            JointMotor2D motor = wheel_joint[unit_unit].motor;
                            motor.maxMotorTorque = motor_power * 0.6f;
                            motor.motorSpeed = (motor_speed * 1.5f);
                            wheel_joint[unit_unit].motor = motor;
                            wheel_joint[unit_unit].useMotor = true;
                        }
                        // 전륜구동
                        else
                        {
                            wheel_joint[unit_unit].useMotor = false;
                        }
                    }
                }
            }

            // Smoke only plays when variable_bouquet[120] is below 10, matching the same check in
            // Brake and Loose.
            if (SingletonScript.variable_bouquet[120] < 10)
            {
                smoke_particles.Play();
            }

            // 움직임
            is_move = true;
        }
    }

    /// <summary>
    /// 운송수단 정지
    /// </summary>
    public void Brake()
    {
        // Every wheel, driven or not, gets a zero-speed motor with per-wheel torque so the joints
        // resist turning.
        for (unit_unit = 0; unit_unit < wheel_joint.Length; unit_unit++)
        {
            JointMotor2D motor = wheel_joint[unit_unit].motor;
            motor.maxMotorTorque = motor_power;
            motor.motorSpeed = 0f;
            wheel_joint[unit_unit].motor = motor;
            wheel_joint[unit_unit].useMotor = true;
        }

        if (SingletonScript.variable_bouquet[120] < 10)
        {
            smoke_particles.Stop();
        }

        // 정지
        is_move = false;
    }

    /// <summary>
    /// 운송수단 관성
    /// </summary>
    public void Loose()
    {
        // Turning the motors off lets all wheels spin freely, unlike Brake, which holds them.
        for (unit_unit = 0; unit_unit < wheel_joint.Length; unit_unit++)
        {
            wheel_joint[unit_unit].useMotor = false;
        }

        if (SingletonScript.variable_bouquet[120] < 10)
        {
            smoke_particles.Stop();
        }

        // 정지
        is_move = false;
    }
}
