/*
 * Drives a motorized cargo vehicle that the camera can pick as its target. It registers with the
 * camera in Awake and unregisters in OnDestroy. While the vehicle is targeted, FixedUpdate eases
 * the engine pitch toward the value set by Move, 0.6 when stopped and 1 when moving. The springs
 * go back to their Awake positions whenever the vehicle is enabled or touches or leaves the
 * platform. Platform triggers do the same counter bookkeeping as loose cargo, and destruction
 * outside a load area adds worth_value to variable_wardrobe[158].
 */
using UnityEngine;                                                                 

public class CargoTransportScript : MonoBehaviour
{
    public int cargo_index; //Порядковый номер груза
    public int worth_value; //Общая стоимость платформы

    public float difference_value; //Разница вибраций объекта

    /// <summary>
    /// One ratio per wheel joint; it must be at least as long as wheel_joint, since Move indexes
    /// both with the same counter.
    /// </summary>
    public float[] speed_ratio; //Массив соотношений скоростей
    public Transform[] spring_transform; //Массив позиций колёса
    public HingeJoint2D[] wheel_joint; //Массив суставов колеса
        
    public ParticleSystem smoke_particles; //Частицы дыма

    /// <summary>
    /// Filled once in Awake; InitialSpring copies these values back onto the springs.
    /// </summary>
    private Vector3[] inital_position; //Изначальные позиции массива

    private AudioSource engine_sound;
    private float pitch_value;
    private float pitch_new;

    private int unit_unit; //Единица / личность   

    private bool is_platform; //Есть ли платформа
    private bool is_target; //Является ли объект главной целью


    private void Awake()
    {
        engine_sound = GetComponent<AudioSource>();

        inital_position = new Vector3[spring_transform.Length];
        unit_unit = 0; while (unit_unit < spring_transform.Length)
        {
            inital_position[unit_unit] = spring_transform[unit_unit].localPosition;
            unit_unit++; //  Оператор - унарный инкремент
        }

        // Registration happens once per instance, matched by RemoveTarget in OnDestroy.
        UnderlyingScript.Instance.camera_script.AddTarget(this);
    }


    private void OnEnable() //Включение объекта на сцене
    {
        if (is_target)
        {
            pitch_value = 0.6f;
            engine_sound.pitch = pitch_value;
            engine_sound.Play();
        }

        // Re-enabling always starts with the motors stopped and the springs reset.
        Move(0);

        InitialSpring();
    }

    private void InitialSpring() //Изначальное положение пружин
    {
        unit_unit = 0; while (unit_unit < spring_transform.Length)
        {
            spring_transform[unit_unit].localPosition = inital_position[unit_unit];
            unit_unit++; //  Оператор - унарный инкремент
        }
    }


    public void IsTarget(bool is_bool) //Является ли объект главной целью
    {
        is_target = is_bool;
        if (is_target)
        {
            pitch_value = 0.6f; 
            engine_sound.pitch = pitch_value;
            engine_sound.Play();
        }
        else if (gameObject.activeInHierarchy)
        {
            engine_sound.Stop();
            Move(0);
        }
    }


    private void FixedUpdate()
    {
        if (is_target)
        {
            // A lerp factor of 0.1 per physics step, going from 0.6 toward 1, gives 0.64 and then
            // 0.676.
            pitch_value = Mathf.Lerp(pitch_value, pitch_new, 0.1f);
            engine_sound.pitch = pitch_value;
        }
    }


    public void Move(int speed_value) //Перемещение объекта
    {
        unit_unit = 0; while (unit_unit < wheel_joint.Length)
        {
            JointMotor2D joint_motor = wheel_joint[unit_unit].motor;
            // Example: speed_value 2 with a ratio of 1.5 gives a motor speed of 3.
            joint_motor.motorSpeed = speed_value * speed_ratio[unit_unit];
            wheel_joint[unit_unit].motor = joint_motor;

            unit_unit++; //  Оператор - унарный инкремент
        }

        if (speed_value == 0)
        {
            pitch_new = 0.6f;
            smoke_particles.Stop();
        }
        else
        {
            pitch_new = 1f;
            smoke_particles.Play();
        }
    }   


    private void OnTriggerEnter2D(Collider2D collision) //Столкновение с объектом
    {
        if (collision.tag == "tag_platform") //Если активна соединительная платформа
        {
            // Unlike loose cargo, the vehicle is counted whenever it is in a load area and not
            // already counted, and it is parented to the trailer in any area.
            if (SingletonScript.load_area && !is_platform) //Если используются грузовые платформы
            {
                unit_unit = 0; while (unit_unit < SingletonScript.cargo_export.Length)
                {
                    if (cargo_index == SingletonScript.cargo_export[unit_unit])
                    {
                        SingletonScript.variable_bouquet[SingletonScript.cargo_export[unit_unit]]--; break;
                    }

                    unit_unit++; //  Оператор - унарный инкремент
                }                
                is_platform = true;
            }

            transform.parent = SingletonScript.trailer_transform;
            InitialSpring();
        }
    }

    private void OnTriggerExit2D(Collider2D collision) //Отстыковка от объекта
    {
        if (collision.tag == "tag_platform") //Если соединительная платформа заменена
        {
            // Only a counted entry is given back, once.
            if (is_platform) //Если используются грузовые платформы
            {
                unit_unit = 0; while (unit_unit < SingletonScript.cargo_export.Length)
                {
                    if (cargo_index == SingletonScript.cargo_export[unit_unit])
                    {
                        SingletonScript.variable_bouquet[SingletonScript.cargo_export[unit_unit]]++; break;
                    }

                    unit_unit++; //  Оператор - унарный инкремент
                }                
            }

            // Leaving always returns the vehicle to the scene root and resets the springs, whether
            // or not it is in a load area.
            transform.parent = SingletonScript.scene_transform;
            InitialSpring();
            is_platform = false;
        }
    }


    private void OnDestroy() //Когда объект уничтожен
    {
        // Drops this vehicle from the camera's cycle; if the camera was on a non-truck target, it
        // returns to the truck.
        UnderlyingScript.Instance.camera_script.RemoveTarget(this);

        if (!SingletonScript.load_area)
        {
            // Outside a load area the worth is added to variable_wardrobe[158], rather than taken
            // from [157] as loose cargo does.
            SingletonScript.variable_wardrobe[158] += worth_value;
            SingletonScript.CashUpdate(); 
        }
    }
}
