/*
 * Turns the driver's panel input into commands for the truck and, when the tow is fixed, for the
 * tow vehicle. The gear slider value (0 brakes, 1 plays the reverse sound, 2 and 3 drive forward)
 * and the gas and brake flags are combined in Total, which each input handler calls so the
 * vehicles always follow the latest state. FixedUpdate turns the speed and fuel needles and counts
 * down the tow wait, then completes the tow. Preparation picks two or three gears and the fuel or
 * battery icon from SingletonScript values keyed by variable_bouquet[120], and SwitchTarget clears
 * input when the camera changes target.
 */
using UnityEngine;
using UnityEngine.UI;

public class ControlScript : MonoBehaviour
{
    public Slider transmission_slider; //Ползунок переключения передачи

    public GameObject tow_call_panel; //Панель вызова буксира
    public GameObject tow_timer_panel; //Панель ожидания буксира

    public RectTransform arrow_fuel; //Стрелочная приборы датчика топлива
    public RectTransform arrow_speed; //Стрелочная приборы датчика скорости

    public AudioSource brake_sound; //Звук тормоза
    public AudioSource reverse_sound; //Звук заднего хода

    public Sprite transmission_sprite_1; //Спрайт переключения передачи - 1
    public Sprite transmission_sprite_2; //Спрайт переключения передачи - 2
    public Sprite fuel_sprite; //Спрайт датчика топлива
    public Sprite battery_sprite; //Спрайт датчика заряда батареи

    public Image transmission_image; //Рендер переключения передачи
    public Image icon_image; //Иконка датчика топлива - заряда батареи

    public Image tow_time_image;
    public Text tow_price;


    private AudioSource transmission_sound; //Звук переключения передачи

    private bool gas_gas; //Нажата ли педаль газа
    private bool brake_brake; //Нажата ли педаль тормоза

    private float tow_time_value;
    private int transmission_value;


    private void Awake() //Инициализируемый скрипт
    {
        transmission_sound = GetComponent<AudioSource>();
    }

    private void OnEnable() //Включение объекта на сцене
    {
        // A tow that has already been called keeps its timer panel shown across re-enabling.
        if (!UnderlyingScript.Instance.tow_script.tow_call)
        {
            tow_timer_panel.SetActive(false);
        }
        tow_call_panel.SetActive(false);

        gas_gas = false; brake_brake = false;
        Total();
    }

    public void Preparation() //Подготовка и настрока материалов
    {    
        // The index is variable_bouquet[120] * 10 + 5, so a value of 2 reads
        // variable_wardrobe[25]. More than 1 there allows a third gear.
        if (SingletonScript.variable_wardrobe[SingletonScript.variable_bouquet[120] * 10 + 5] > 1)
        {
            transmission_image.sprite = transmission_sprite_2;
            transmission_slider.maxValue = 3;
        }
        else
        {
            transmission_image.sprite = transmission_sprite_1;
            transmission_slider.maxValue = 2;
        }


        // Values below 10 show the fuel icon; 10 and up show the battery icon.
        if (SingletonScript.variable_bouquet[120] < 10)
            icon_image.sprite = fuel_sprite;
        else icon_image.sprite = battery_sprite;


        gas_gas = false; brake_brake = false;
        transmission_slider.value = 0;
    }


    public void SwitchTarget() //Переключение цели объекта
    {
        gas_gas = false; brake_brake = false;
        transmission_slider.value = 0;
    }

    private void FixedUpdate() //Обновление физики объекта
    {
        // The needle angle is 120 minus 24 per speed unit: speed 5 points at 0 degrees and speed
        // 10 at -120.
        arrow_speed.localRotation = Quaternion.Euler(0f, 0f, 120f - SingletonScript.transport_script.speed_value * 24f);
        // The fuel reading comes from index 130 + variable_bouquet[120], so each value there has
        // its own gauge value.
        arrow_fuel.localRotation = Quaternion.Euler(0f, 0f, 120 - SingletonScript.variable_bouquet[130 + SingletonScript.variable_bouquet[120]]);

        if (UnderlyingScript.Instance.tow_script.tow_call && UnderlyingScript.Instance.tow_script.tow_fix)
        {
            // Counts down once per physics step from the 1000 set in TowCall; the fill shows the
            // fraction left, so 500 gives 0.5.
            if (tow_time_value > 0)
            {
                tow_time_value--;
                tow_time_image.fillAmount = tow_time_value / 1000f;
            }
            else
            {
                UnderlyingScript.Instance.tow_script.Completion();
                tow_timer_panel.SetActive(false);
            }
        }
    }



    public void Transmission() //Переключение передачи объекта
    {
        transmission_value = (int)transmission_slider.value;
        // While the panel is hidden, slider changes only update transmission_value.
        if (gameObject.activeSelf)
        {
            if (transmission_value == 0)
            {
                SingletonScript.transport_script.Brake();
                // The reverse sound is used only when variable_bouquet[120] is above 1.
                if (SingletonScript.variable_bouquet[120] > 1) if (reverse_sound.isPlaying) reverse_sound.Stop();
            }
            else if (transmission_value == 1)
            {
                if (SingletonScript.variable_bouquet[120] > 1) reverse_sound.Play();
            }
            else if (SingletonScript.variable_bouquet[120] > 1) if (reverse_sound.isPlaying) reverse_sound.Stop();

            Total();

            transmission_sound.Play(); 
        }        
    }
    
    public void Gas(bool flag_flag) //Нажимание кнопки газа
    {
        gas_gas = flag_flag;
        Total();
    }
    
    public void Brake(bool flag_flag) //Нажимание кнопки тормоза
    {
        brake_brake = flag_flag;
        Total();

        // Releasing the brake plays the brake sound, only when variable_bouquet[120] is above 3.
        if(SingletonScript.variable_bouquet[120] > 3) if (!brake_brake) brake_sound.Play();
    }



    public void Total()
    {      
        // Four gas and brake cases. Gas alone drives at the current gear, and any brake press
        // brakes. With neither pressed, gear 0 brakes, while any other gear lets the vehicle roll
        // free through Loose.
        if (gas_gas && !brake_brake)
        {
            SingletonScript.transport_script.Move(transmission_value);
            if (UnderlyingScript.Instance.tow_script.tow_fix)
            {
                // Tow motor values per gear: 1 gives -300 and 1, 2 gives 400 and 1.2, 3 gives 800
                // and 1.6. Gear 0 sends the tow nothing.
                if (transmission_value == 1)
                    UnderlyingScript.Instance.tow_script.Move(-300, 1f);
                else if (transmission_value == 2)
                    UnderlyingScript.Instance.tow_script.Move(400, 1.2f);
                else if (transmission_value == 3)
                    UnderlyingScript.Instance.tow_script.Move(800, 1.6f);
            }
        }
        else if (!gas_gas && brake_brake)
        {
            SingletonScript.transport_script.Brake();
            if (UnderlyingScript.Instance.tow_script.tow_fix)
            {
                UnderlyingScript.Instance.tow_script.Move(0, 0.6f);
            }
        }
        else if (gas_gas && brake_brake)
        {
            SingletonScript.transport_script.Brake();
            if (UnderlyingScript.Instance.tow_script.tow_fix)
            {
                UnderlyingScript.Instance.tow_script.Move(0, 0.6f);
            }
        }
        else if (!gas_gas && !brake_brake)
        {
            if (transmission_value == 0)
            {
                SingletonScript.transport_script.Brake();
                if (UnderlyingScript.Instance.tow_script.tow_fix)
                {
                    UnderlyingScript.Instance.tow_script.Move(0, 0.6f);
                }
            }
            else
            {
                SingletonScript.transport_script.Loose();
                if (UnderlyingScript.Instance.tow_script.tow_fix)
                {
                    UnderlyingScript.Instance.tow_script.Loose();
                }
            }
        }
    } 



    public void LoadUnload(int load_value) //Загрузка или разгрузка объекта
    {
        SingletonScript.trailer_script.LoadUnload(load_value);
    }

    public void Look() //Осмотр объекта
    {
        SingletonScript.trailer_script.Look();
    }



    public void TowCallPanel()
    {
        if (!tow_timer_panel.activeSelf)
        {
            tow_call_panel.SetActive(true);
            // Example: a variable_bouquet[120] of 2 shows "180 $".
            tow_price.text = 100 + SingletonScript.variable_bouquet[120] * 40 + " $";
        }
    }

    public void TowCall()
    {
        tow_call_panel.SetActive(false);
        // Uses the same price as TowCallPanel; when CheckCash returns false, the cash warning
        // appears instead.
        if (SingletonScript.CheckCash(100 + SingletonScript.variable_bouquet[120] * 40))
        {
            UnderlyingScript.Instance.tow_script.Preparation();
            tow_timer_panel.SetActive(true);
            // Starts the 1000-step countdown that FixedUpdate runs while the tow is both called
            // and fixed.
            tow_time_value = 1000f;
            tow_time_image.fillAmount = 1f;
        }
        else UnderlyingScript.Instance.warning_cash.SetActive(true);
    }
}
