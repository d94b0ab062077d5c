using UnityEngine;

/// <summary>
/// The loader; like the crane it stops when control leaves it and is put away on a scene change.
/// </summary>
public class LoaderScript : MonoBehaviour
{
    public HingeJoint2D[] wheel_joint;
    public AudioSource engine_sound;

    private int unit_unit;

    public void OnEnable()
    {
        unit_unit = 0; while (unit_unit < wheel_joint.Length)
        {
            JointMotor2D joint_motor = wheel_joint[unit_unit].motor;
            joint_motor.motorSpeed = 0f;
            wheel_joint[unit_unit].motor = joint_motor;
            unit_unit++;
        }

        engine_sound.Stop();
    }

    public void Completion()
    {
        gameObject.SetActive(false);
    }
}
