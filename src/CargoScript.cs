/*
 * Tracks a loose piece of cargo against the trailer platform and the shared counters in
 * SingletonScript. Inside a load area, touching the platform lowers the variable_bouquet counter
 * for its cargo_index, when that index is listed in cargo_export, and parents the cargo to the
 * trailer; leaving gives the count back. Outside a load area, leaving the platform or being
 * destroyed takes twice worth_value from variable_wardrobe[157] and refreshes the cash display.
 * Computation gives the count back when the crane picks the cargo up.
 */
using UnityEngine;

public class CargoScript : MonoBehaviour
{
    public int cargo_index; //Порядковый номер груза
    public int worth_value; //Общая стоимость платформы


    /// <summary>
    /// is_used marks cargo held by the crane; is_platform marks cargo counted as on the platform,
    /// so each decrement is matched by one increment.
    /// </summary>
    public bool is_used;
    public bool is_platform;

    private int unit_unit; //Единица / личность


    private void OnTriggerEnter2D(Collider2D collision) //Столкновение с объектом
    {
        if (collision.tag == "tag_platform" && SingletonScript.load_area && !is_used && !is_platform) //Если используются грузовые платформы
        {
            // Only the first matching cargo_export entry changes. An index that is not listed
            // changes no counter, but the cargo is still parented.
            unit_unit = 0; while (unit_unit < SingletonScript.cargo_export.Length)
            {
                if (cargo_index == SingletonScript.cargo_export[unit_unit])
                {
                    SingletonScript.variable_bouquet[SingletonScript.cargo_export[unit_unit]]--; break;
                }

                unit_unit++; //  Оператор - унарный инкремент
                }

            transform.parent = SingletonScript.trailer_transform;
            is_platform = true;
        }
    }

    private void OnTriggerExit2D(Collider2D collision) //Отстыковка от объекта
    {
        if (collision.tag == "tag_platform") //Если платформа заменена
        {
            if (!SingletonScript.load_area) //Если используются грузовые платформы
            {
                gameObject.layer = 9;
                transform.parent = SingletonScript.scene_transform;
                // Example: worth_value 20 with a value of 80 gives 40; a value of 45 gives 10, the
                // lower bound of the 10 to 100 clamp.
                SingletonScript.variable_wardrobe[157] = Mathf.Clamp(SingletonScript.variable_wardrobe[157] - worth_value * 2, 10, 100);
                SingletonScript.CashUpdate();
            }
            else if (!is_used && is_platform) 
            {
                unit_unit = 0; while (unit_unit < SingletonScript.cargo_export.Length)
                {
                    if (cargo_index == SingletonScript.cargo_export[unit_unit])
                    {
                        SingletonScript.variable_bouquet[SingletonScript.cargo_export[unit_unit]]++; break;
                    }

                    unit_unit++; //  Оператор - унарный инкремент
                }

                transform.parent = SingletonScript.scene_transform;
                is_platform = false;
            }
        }
    }


    public void Computation() //Вычисление объекта
    {
        if (is_platform)
        {
            unit_unit = 0; while (unit_unit < SingletonScript.cargo_export.Length)
            {
                if (cargo_index == SingletonScript.cargo_export[unit_unit])
                {
                    SingletonScript.variable_bouquet[SingletonScript.cargo_export[unit_unit]]++; break;
                }

                unit_unit++; //  Оператор - унарный инкремент
            }
            is_platform = false;
        }        
    }


    private void OnDestroy() //Когда объект уничтожен
    {
        if (!SingletonScript.load_area)
        {
            SingletonScript.variable_wardrobe[157] = Mathf.Clamp(SingletonScript.variable_wardrobe[157] - worth_value * 2, 10, 100);
            SingletonScript.CashUpdate(); 
        }
    }
}
