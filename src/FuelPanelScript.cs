/*
 * Runs a refuelling panel for the vehicle chosen in SingletonScript.variable_bouquet[120], whose
 * fuel is stored at variable_bouquet[130 + vehicle]. IsPreparation opens the panel for one station
 * and draws a gauge and the cost of filling up to 240 units. ChangeAmount then moves the pending
 * amount in steps of four. AddFuel charges for fuel and adds it only while
 * SingletonScript.crossway_index equals this panel's station; otherwise it opens panel_move, and
 * ConfirmMove moves there and tries the purchase again.
 */
using UnityEngine;
using UnityEngine.UI;

public class FuelPanelScript : MonoBehaviour {
    public GameObject button_add;
    public GameObject panel_move;
    public Text price_text;

    public RectTransform arrow_image;
    public RectTransform add_image;

    public MapScript map_script;
    /// <summary>
    /// Station this panel was opened for; AddFuel compares it with SingletonScript.crossway_index
    /// to choose between buying and asking to move.
    /// </summary>
    private int station_index;
    /// <summary>
    /// Pending amount to buy, kept between 0 and the room left below 240.
    /// </summary>
    private int add_fuel;

    public void IsPreparation (int index_index) {
        gameObject.SetActive (true);
        station_index = index_index;
        Preparation ();
    }

    private void Preparation () {
        if (SingletonScript.crossway_index > -1) {
            button_add.SetActive (true);
            // The arrow angle is 120 minus the current fuel, and the fill covers add_fuel/360 of a
            // circle, so a full 240-unit tank spans 240 degrees. For example, fuel 100 gives a 20
            // degree angle and add_fuel 140.
            arrow_image.localRotation = Quaternion.Euler (0f, 0f, 120 - SingletonScript.variable_bouquet[130 + SingletonScript.variable_bouquet[120]]);
            add_image.localRotation = Quaternion.Euler (0f, 0f, 120 - SingletonScript.variable_bouquet[130 + SingletonScript.variable_bouquet[120]]);
            add_fuel = 240 - SingletonScript.variable_bouquet[130 + SingletonScript.variable_bouquet[120]];
            add_image.GetComponent<Image> ().fillAmount = add_fuel / 360f;
            // The unit price is vehicle+1 below index 10 and vehicle-8 from 10 up. Vehicles 2 and
            // 11 both pay 3 per unit, so 140 units show -420 $.
            if (SingletonScript.variable_bouquet[120] < 10) {
                price_text.text = "-" + add_fuel * (SingletonScript.variable_bouquet[120] + 1) + " $";
            } else {
                price_text.text = "-" + add_fuel * (SingletonScript.variable_bouquet[120] - 8) + " $";
            }
        } else {
            // With no crossway chosen (index -1), the gauge is reset, the price reads zero and the
            // add button is hidden.
            button_add.SetActive (false);
            arrow_image.localRotation = Quaternion.Euler (0f, 0f, 0f);
            add_image.localRotation = Quaternion.Euler (0f, 0f, 0f);
            add_image.GetComponent<Image> ().fillAmount = 1f;
            price_text.text = "0 $";
        }
    }

    public void ChangeAmount (int change_fuel) {
        if (SingletonScript.crossway_index > -1) {
            // Each step of change_fuel moves four units, clamped to 0 and the room left; for
            // example, 140 with -1 becomes 136.
            add_fuel = Mathf.Clamp (add_fuel + change_fuel * 4, 0, 240 - SingletonScript.variable_bouquet[130 + SingletonScript.variable_bouquet[120]]);
            add_image.GetComponent<Image> ().fillAmount = add_fuel / 360f;
            if (SingletonScript.variable_bouquet[120] < 10) {
                price_text.text = "-" + add_fuel * (SingletonScript.variable_bouquet[120] + 1) + " $";
            } else {
                price_text.text = "-" + add_fuel * (SingletonScript.variable_bouquet[120] - 8) + " $";
            }
        }
    }

    public void AddFuel () {
        // When nothing is pending, such as on a full tank, the button does nothing.
        if (add_fuel > 0) {
            if (SingletonScript.variable_bouquet[120] < 10) {
                if (SingletonScript.crossway_index == station_index) {
                    // CheckCash decides whether the cost can be paid. On success the fuel is added
                    // and the gauge redrawn, and add_fuel becomes the room left, which is 0 after
                    // a complete fill.
                    if (SingletonScript.CheckCash (add_fuel * (SingletonScript.variable_bouquet[120] + 1))) {
                        SingletonScript.variable_bouquet[130 + SingletonScript.variable_bouquet[120]] += add_fuel;
                        arrow_image.localRotation = Quaternion.Euler (0f, 0f, 120 - SingletonScript.variable_bouquet[130 + SingletonScript.variable_bouquet[120]]);
                        add_image.localRotation = Quaternion.Euler (0f, 0f, 120 - SingletonScript.variable_bouquet[130 + SingletonScript.variable_bouquet[120]]);
                        add_fuel = 240 - SingletonScript.variable_bouquet[130 + SingletonScript.variable_bouquet[120]];
                        add_image.GetComponent<Image> ().fillAmount = add_fuel / 360f;
                        price_text.text = "-" + add_fuel * (SingletonScript.variable_bouquet[120] + 1) + " $";
                    } else {
                        UnderlyingScript.Instance.warning_cash.SetActive (true);
                    }
                } else {
                    // 이동경고창
                    panel_move.SetActive (true);
                }
            } else {
                // Same purchase as above, using the vehicle-8 multiplier for vehicles 10 and up.
                if (SingletonScript.crossway_index == station_index) {
                    if (SingletonScript.CheckCash (add_fuel * (SingletonScript.variable_bouquet[120] - 8))) {
                        SingletonScript.variable_bouquet[130 + SingletonScript.variable_bouquet[120]] += add_fuel;
                        arrow_image.localRotation = Quaternion.Euler (0f, 0f, 120 - SingletonScript.variable_bouquet[130 + SingletonScript.variable_bouquet[120]]);
                        add_image.localRotation = Quaternion.Euler (0f, 0f, 120 - SingletonScript.variable_bouquet[130 + SingletonScript.variable_bouquet[120]]);
                        add_fuel = 240 - SingletonScript.variable_bouquet[130 + SingletonScript.variable_bouquet[120]];
                        add_image.GetComponent<Image> ().fillAmount = add_fuel / 360f;
                        price_text.text = "-" + add_fuel * (SingletonScript.variable_bouquet[120] - 8) + " $";
                    } else {
                        UnderlyingScript.Instance.warning_cash.SetActive (true);
                    }
                } else {
                    panel_move.SetActive (true);
                }
            }
        }
    }

    /// <summary>
    /// crossway_index must be set to this station before AddFuel runs again; otherwise AddFuel
    /// would reopen panel_move instead of buying. When CheckCount refuses, only warning_count is
    /// shown and nothing moves.
    /// </summary>
    public void ConfirmMove () {
        if (SingletonScript.CheckCount ()) {
            SingletonScript.crossway_index = station_index;
            UnderlyingScript.Instance.switch_button.SetActive (false);
            map_script.PreparationCrossway ();
            panel_move.SetActive (false);
            AddFuel ();
        } else {
            UnderlyingScript.Instance.warning_count.SetActive (true);
        }
    }
}
