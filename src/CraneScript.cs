using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A crane on slider joints with a hinged coupler that grabs cargo by attaching FixedJoint2D to it.
/// </summary>
public class CraneScript : MonoBehaviour
{
    public Transform collider_transform;

    public Sprite fix_sprite; //Спрайт состояния фиксации - фиксирован
    public Sprite unfix_sprite; //Спрайт состояния фиксации - не фиксирован

    public Sprite fix_button_sprite; //Спрайт кнопки фиксации - фиксирован
    public Sprite unfix_button_sprite; //Спрайт кнопки фиксации - не фиксирован

    public Image button_renderer; //Рендер кнопки фиксации

    public SpriteRenderer coupler_renderer; //Спрайт фиксатора

    public Rigidbody2D coupler_rb; //Физическое тело фиксатора

    public HingeJoint2D coupler_hinge; //Шарнир фиксатора

    public SliderJoint2D horizontal_slider; //Горизонтальный слайдер
    public SliderJoint2D vertical_slider; //Вертикальный слайдер

    public AudioSource horizontal_sound; //Звук горизонтального движения
    public AudioSource vertical_sound; //Звук вертикального движения
    public AudioSource hinge_sound; //Звук движения варнира
    public AudioSource coupling_sound; //Звук фиксации


    private bool is_coupling; //Фиксируется ли объект


    private int unit_unit; //Единица / личность

    private List<Collider2D> cargo_list = new List<Collider2D>(); //Список грузов на платформе



    public void Preparation() //Подготовка и настрока материалов
    {
        coupler_renderer.sprite = unfix_sprite;
        button_renderer.sprite = unfix_button_sprite;

        horizontal_slider.transform.localPosition = new Vector3(-1f, 6.35f, 0f);
        vertical_slider.transform.localPosition = new Vector3(-0.42f, 2.9f, 0f);
        // The identity rotation sets the coupler's rotation back.
        coupler_hinge.transform.localRotation = Quaternion.identity;

        gameObject.SetActive(true);

        is_coupling = false; 
    }

    public void Completion() //Заключение
    {
        cargo_list.Clear();
        gameObject.SetActive(false);
    }


    public void OnEnable() //Включение объекта на сцене
    {
        MoveHorizontal(0);
        MoveVertical(0);
        MoveHinge(0);
    }


    public void MoveHorizontal(float horizontal_value) //Перемещение по горизонтальной оси
    {
        JointMotor2D joint_motor = horizontal_slider.motor;
        joint_motor.motorSpeed = horizontal_value * 2.5f;
        horizontal_slider.motor = joint_motor;

        if (horizontal_value == 0) horizontal_sound.Stop();
        else horizontal_sound.Play();
    }

    public void MoveVertical(float vertical_value) //Перемещение по вертикальной оси
    {
        JointMotor2D joint_motor = vertical_slider.motor;
        joint_motor.motorSpeed = vertical_value * 2f;
        vertical_slider.motor = joint_motor;

        if (vertical_value == 0f) vertical_sound.Stop();
        else vertical_sound.Play();
    }

    public void MoveHinge(int hinge_value) //Перемещение фиксатора
    {
        JointMotor2D joint_motor = coupler_hinge.motor;
        joint_motor.motorSpeed = hinge_value * 60;
        coupler_hinge.motor = joint_motor;

        if (hinge_value == 0) hinge_sound.Stop();
        else hinge_sound.Play();
    }


    /// <summary>
    /// Switches between gripping everything under the coupler and letting go of all of it.
    /// </summary>
    public void FixCargo() //Фиксация груза
    {
        if (!is_coupling)
        {
            coupler_renderer.sprite = fix_sprite;
            button_renderer.sprite = fix_button_sprite;

            // Grabs every collider in a 2.2 by 0.9 box turned with the crane arm.
            Collider2D[] collider_array = Physics2D.OverlapBoxAll(collider_transform.position, new Vector2(2.2f, 0.9f), collider_transform.parent.localEulerAngles.z);
            unit_unit = 0; while (unit_unit < collider_array.Length)
            {
                if (collider_array[unit_unit].GetComponent<CargoScript>() != null &&  //Если есть грузовая платформа
                    !collider_array[unit_unit].GetComponent<CargoScript>().is_used)  //Если грузовая платформа не используется
                {
                    // is_used is set before Computation, so the platform trigger ignores the cargo
                    // while it is held.
                    collider_array[unit_unit].GetComponent<CargoScript>().is_used = true;
                    collider_array[unit_unit].GetComponent<CargoScript>().Computation();
                    collider_array[unit_unit].gameObject.AddComponent<FixedJoint2D>();
                    collider_array[unit_unit].GetComponent<FixedJoint2D>().connectedBody = coupler_rb;
                    cargo_list.Add(collider_array[unit_unit]);
                }

                unit_unit++; //  Оператор - унарный инкремент
            }

            is_coupling = true;
        }
        else
        {
            coupler_renderer.sprite = unfix_sprite;
            button_renderer.sprite = unfix_button_sprite;

            unit_unit = 0; while (unit_unit < cargo_list.Count)
            {
                // The object is turned off and on around the joint removal, so its triggers run
                // again when it is let go.
                cargo_list[unit_unit].gameObject.SetActive(false);
                Destroy(cargo_list[unit_unit].GetComponent<FixedJoint2D>());
                cargo_list[unit_unit].GetComponent<CargoScript>().is_used = false;
                cargo_list[unit_unit].gameObject.SetActive(true);

                unit_unit++; //  Оператор - унарный инкремент
            }
            cargo_list.Clear();
            is_coupling = false;
        }
		coupling_sound.Play();
    }	
}
