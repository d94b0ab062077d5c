/*
 * Keeps the camera following one controllable vehicle and cycles which vehicle that is: the truck,
 * the crane, the loader, each registered cargo vehicle in turn, then back to the truck.
 * target_count holds the choice (0 truck, 1 crane, 2 loader, 3 and up cargo_list[target_count -
 * 3]), and is_cargo marks that a cargo vehicle is being followed. Cargo vehicles join and leave
 * the cycle through AddTarget and RemoveTarget. Switch changes the followed transform, the visible
 * control panel and the target flags together. Update eases the camera toward target_transform
 * plus difference every frame.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CameraScript : MonoBehaviour
{
    /// <summary>
    /// Switch sets this to (0, 0, -10) for each crane, loader or cargo target, and dragging changes
    /// its x and y.
    /// </summary>
    public Vector3 difference; //Разница камеры относительно цели


    public Transform camera_transform; //Позиция камеры
    private Transform target_transform; //Позиция цели

    public ControlScript control_script; //Скрипт управления

    public GameObject transport_control;
    public GameObject crane_control;
    public GameObject loader_control;
    public GameObject cargo_conrtol;

    public Button switch_button;

    private int unit_unit; //Единица / личность

    private int target_count; //Положение цели
    private bool is_cargo;


    private List<CargoTransportScript> cargo_list = new List<CargoTransportScript>(); //Список грузовых платформ

    /// <summary>
    /// Kept between frames because SmoothDamp reads and writes it through ref.
    /// </summary>
    private Vector3 velocity = Vector3.zero; //Скорость камеры


    public void Preparation() //Подготовка и настрока материалов
    {         
        target_transform = SingletonScript.transport_script.transform;
        // Puts the camera straight at x 0 and the truck's inital_position height plus the offset,
        // so Update does not ease in from wherever the camera was left.
        camera_transform.position = new Vector3(0, SingletonScript.transport_script.inital_position, 0f) + difference;

        // Any target left over from before hands control back to the truck.
        if (target_count > 0)
        {
            crane_control.SetActive(false);
            loader_control.SetActive(false);
            cargo_conrtol.SetActive(false);
            transport_control.SetActive(true);

            SingletonScript.transport_script.IsTarget(true);

            target_count = 0;
            is_cargo = false;
        }

        // IsTarget(false) on each cargo vehicle also stops its engine sound and motors if it is
        // active.
        unit_unit = 0; while (unit_unit < cargo_list.Count)
        {
            cargo_list[unit_unit].IsTarget(false);
            unit_unit++; //  Оператор - унарный инкремент
        }
    }


	private void OnEnable() //Включение объекта на сцене
	{
        // The button only helps when there is something besides the truck to switch to.
        if (UnderlyingScript.Instance.crane_script.gameObject.activeSelf || UnderlyingScript.Instance.loader_script.gameObject.activeSelf || cargo_list.Count > 0)
            switch_button.interactable = true;
        else switch_button.interactable = false;
    }

    private void Update() //Обновление физики объекта
    {
        // Smooth time is 0.2 s; target_transform has to be assigned by Preparation or Switch
        // before this runs.
        camera_transform.position = Vector3.SmoothDamp(camera_transform.position, target_transform.position + difference, ref velocity, 0.2f);
    }


    public void AddTarget(CargoTransportScript cargo_cargo) //Добавление новой грузовой платформы
    {
        // A new vehicle always gives a second target, so the button is enabled without the full
        // check.
        cargo_list.Add(cargo_cargo); switch_button.interactable = true;
    }
    
    public void RemoveTarget(CargoTransportScript cargo_cargo) //Удаление грузовой платформы
    {
        if (gameObject.activeInHierarchy) //Если объекта есть в иерархии
        {
            // The reset below runs only for crane, loader or cargo targets, and target_count goes
            // back to 0 before the list shrinks, so it never points at a shifted index.
            target_transform = SingletonScript.transport_script.transform;
            if (target_count > 0) //Если объект - не цель
            {                
                crane_control.SetActive(false);
                loader_control.SetActive(false);
                cargo_conrtol.SetActive(false);
                transport_control.SetActive(true);

                SingletonScript.transport_script.IsTarget(true);
                // A followed cargo vehicle that stays gives up its flag, sound and control.
                if (is_cargo && cargo_list[target_count - 3] != cargo_cargo) cargo_list[target_count - 3].IsTarget(false);

                target_count = 0;
                is_cargo = false;
            }
        }

        cargo_list.Remove(cargo_cargo);
        // Reruns the button check once the vehicle has left the list.
        if (gameObject.activeInHierarchy) OnEnable();
    } 


    public void Move(int speed_value) //Перемещение объекта
    {
        // Valid only while a cargo vehicle is followed (target_count 3 or more); otherwise the
        // index is negative.
        cargo_list[target_count - 3].Move(speed_value);
    }

    public void Switch() //Перключение объекта
    {
        // Each call moves one step, and a branch whose unit is inactive calls Switch again to skip
        // it. Example with the crane inactive, the loader active and two cargo vehicles: from 0, 1
        // skips to 2 (loader); 3 follows cargo_list[0]; 4 hands over to cargo_list[1]; 5 is past
        // the list, so the last branch frees cargo_list[1] and returns to the truck at 0.
        target_count++; if (target_count == 1)
        {            
            if (UnderlyingScript.Instance.crane_script.gameObject.activeSelf)
            {
                target_transform = UnderlyingScript.Instance.crane_script.collider_transform;
                difference = new Vector3(0f,0f,-10f);

                SingletonScript.transport_script.IsTarget(false);

                // LoadUnload(0) and SwitchTarget, which zeroes gas, brake and the gear slider, run
                // on each handover so no input carries over to the new target.
                SingletonScript.trailer_script.LoadUnload(0);

                control_script.SwitchTarget();
                transport_control.SetActive(false);              
                crane_control.SetActive(true);
            }
            else Switch();
        }
        else if (target_count == 2)
        {  
            if (UnderlyingScript.Instance.loader_script.gameObject.activeSelf)
            {
                target_transform = UnderlyingScript.Instance.loader_script.transform;
                difference = new Vector3(0f, 0f, -10f);

                SingletonScript.transport_script.IsTarget(false);

                SingletonScript.trailer_script.LoadUnload(0);
                
                control_script.SwitchTarget();
                transport_control.SetActive(false);
                crane_control.SetActive(false);
                loader_control.SetActive(true);

                // The crane's OnEnable sets its motors to zero and stops their sounds, so the
                // crane halts when control leaves it.
                if (UnderlyingScript.Instance.crane_script.gameObject.activeSelf) UnderlyingScript.Instance.crane_script.OnEnable();
            } 
            else Switch();
        }
        else if (target_count - 3 < cargo_list.Count)
        {         
            // The first cargo step also hides the crane and loader panels and stops those units.
            if (!is_cargo)
            {
                target_transform = cargo_list[target_count - 3].transform;
                difference = new Vector3(0f, 0f, -10f);

                SingletonScript.transport_script.IsTarget(false);

                SingletonScript.trailer_script.LoadUnload(0);

                control_script.SwitchTarget();

                cargo_list[target_count - 3].IsTarget(true);

                loader_control.SetActive(false);
                crane_control.SetActive(false);
                transport_control.SetActive(false);
                cargo_conrtol.SetActive(true);

                if (UnderlyingScript.Instance.crane_script.gameObject.activeSelf) UnderlyingScript.Instance.crane_script.OnEnable();
                if (UnderlyingScript.Instance.loader_script.gameObject.activeSelf) UnderlyingScript.Instance.loader_script.OnEnable();

                is_cargo = true;
            }
            else
            {
                // The previous cargo vehicle sits one index lower, at target_count - 4.
                cargo_list[target_count - 4].IsTarget(false);

                target_transform = cargo_list[target_count - 3].transform;
                difference = new Vector3(0f, 0f, -10f);
                cargo_list[target_count - 3].IsTarget(true);
            }
        }
        else
        {
            target_transform = SingletonScript.transport_script.transform;
            
            SingletonScript.transport_script.IsTarget(true);

            // When coming from a cargo vehicle, that vehicle is freed. Otherwise the cycle came
            // from the crane, the loader or nothing, and any of them still active is stopped
            // through its OnEnable.
            if (is_cargo)
            {
                cargo_list[target_count - 4].IsTarget(false);

                is_cargo = false;
            }
            else
            {
                if (UnderlyingScript.Instance.loader_script.gameObject.activeSelf) UnderlyingScript.Instance.loader_script.OnEnable();
                if (UnderlyingScript.Instance.crane_script.gameObject.activeSelf) UnderlyingScript.Instance.crane_script.OnEnable();
            }

            crane_control.SetActive(false);
            loader_control.SetActive(false);
            cargo_conrtol.SetActive(false);
            transport_control.SetActive(true);         

            target_count = 0;
        }
    }
}
