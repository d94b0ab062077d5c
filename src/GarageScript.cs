/*
 * Drives the garage screen, a sliding carousel that lists vehicles and, after one is entered, the
 * trailers it may use; is_switch tells which list is active and target_target holds the index on
 * screen. Next redraws the buttons, prices and panels for that index. NextSwitch acts on it by
 * entering trailers, opening a purchase, loading the prize scene or saving a trailer, and
 * BackSwitch returns to vehicles or opens the map. Ownership and selections live in
 * SingletonScript arrays: the highest bought vehicle, trailer flags, ten part slots per vehicle,
 * driver flags, and the current vehicle, trailer and driver in variable_bouquet[120..122]. The
 * confirm methods charge through CheckCash and then refresh the view.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GarageScript : MonoBehaviour {

    public Image fuel_image;
    public Image button_back;
    public Image button_next;
    public Image category_image;

    public Sprite[] category_sprite;
    public Sprite fuel_sprite;
    public Sprite battery_sprite;
    public Sprite select_sprite;
    public Sprite unselect_sprite;
    public Sprite map_sprite;
    public Sprite back_sprite;
    public Sprite next_sprite;
    public Sprite get_sprite;
    public Sprite lock_sprite;
    public Sprite full_sprite;

    public Text fuel_text;
    public Text target_price;
    public Text target_confirm_price;
    public Text upgrade_confirm_price;

    public GameObject transport_set;
    public GameObject trailer_set;
    public GameObject specific_panel;
    public GameObject target_confirm_panel;
    public GameObject driver_panel;
    public GameObject driver_confirm_panel;
    public GameObject upgrade_panel;
    public GameObject upgrade_confirm_panel;

    public Image[] driver_select;
    public Image[] upgrade_select;

    public GameObject[] driver_price;
    public Text[] upgrade_price;

    /// <summary>
    /// One UpgradeScript per vehicle. Its Length is also the index of one extra slot after the last
    /// vehicle, which NextSwitch uses to load ScenePrize.
    /// </summary>
    public UpgradeScript[] upgrade_script;

    /// <summary>
    /// Transform of whichever set is on screen, transport_set or trailer_set; Update slides it
    /// toward new_position.
    /// </summary>
    private Transform target_transform;
    private Vector3 new_position;

    /// <summary>
    /// The index on screen: a vehicle while is_switch is false, or a trailer from 0 to 14 while it
    /// is true.
    /// </summary>
    private int target_target;
    /// <summary>
    /// Pending purchase, either an upgrade part or a driver. ChangeUpgrade or ChangeDriver sets it,
    /// and the matching confirm method reads it.
    /// </summary>
    private int dummy_unit;
    private int unit_unit;
    private bool is_switch;
    /// <summary>
    /// Last CheckF result, so CashChange redraws only when that result flips.
    /// </summary>
    private bool is_status;

    public void Awake () {
        is_switch = false;

        //가이드
        if (SingletonScript.guide_value[0] == 1) {
            // The garage guide plays once, because its flag is cleared right after it is shown.
            GuideScript.Instance.Guide ("guide_garage");
            SingletonScript.guide_value[0] = 0;
        }

    }

    // Use this for initialization
    void Start () {
        target_target = SingletonScript.variable_bouquet[120];
        target_transform = this.transport_set.transform;
        // Slots are 20 units apart, so for vehicle 3 the set moves to x = -60. The position is
        // snapped here rather than eased, so the screen opens on the selected vehicle.
        new_position = new Vector3 (-20 * target_target, 0, 0);
        target_transform.position = new_position;
        //락 해제 이벤트 전달
        is_status = SingletonScript.CheckF ();
        // CashChange is a static event; OnDestroy removes this handler again.
        SingletonScript.CashChange += CashChange;
        Next (0); // 기본세팅
    }

    //락 해제 여부 확인
    public void CashChange (int unit_0, int unit_1, int unit_2) {
        // The three amounts are ignored; only a change in the CheckF result triggers a redraw.
        if (is_status != SingletonScript.CheckF ()) {
            is_status = SingletonScript.CheckF ();
            Next (0);
        }
    }

    private void Update () {
        // Covers 10% of the remaining distance each frame, an easing slide that never overshoots.
        target_transform.position = Vector3.Lerp (this.target_transform.position, new_position, 0.1f);
    }

    public void Next (int next_next) {
        UnderlyingScript.Instance.ClosePanel ();
        if (!is_switch) {
            // The clamp includes upgrade_script.Length, so one slot past the last vehicle can be
            // reached.
            target_target = Mathf.Clamp (target_target + next_next, 0, upgrade_script.Length);
            new_position = new Vector3 (-20 * target_target, 0, 0);
            //true = FULL, false = UNFULL
            if ((target_target < 6) || SingletonScript.CheckF ()) {
                // variable_wardrobe[155] is the highest owned vehicle. Vehicles are bought one
                // after another, because the buy confirmation only opens for the slot right after
                // it.
                if (target_target <= SingletonScript.variable_wardrobe[155]) {
                    if (target_target < upgrade_script.Length) {
                        specific_panel.SetActive (true);
                        // Fuel is shown as a percentage of 240 units, so 120 units reads 50 %.
                        // Vehicles 10 and up get the battery icon, matching the price split at 10
                        // in the fuel panel.
                        fuel_text.text = Mathf.Round ((SingletonScript.variable_bouquet[130 + target_target]) / 2.4f) + " %";
                        if (target_target < 10) {
                            fuel_image.sprite = this.fuel_sprite;
                        } else {
                            fuel_image.sprite = this.battery_sprite;
                        }
                    } else {
                        specific_panel.SetActive (false);
                    }
                    button_next.sprite = next_sprite;
                    target_price.gameObject.SetActive (false);
                } else if (target_target == SingletonScript.variable_wardrobe[155] + 1) {
                    specific_panel.SetActive (false);
                    target_price.gameObject.SetActive (true);
                    target_price.text = ((12000 + (target_target * 12000)) + " $");
                    button_next.sprite = get_sprite;
                } else if (target_target > (SingletonScript.variable_wardrobe[155] + 1)) {
                    button_next.sprite = lock_sprite;
                    target_price.text = ((12000 + (target_target * 12000)) + " $");
                }
            } else {
                target_price.gameObject.SetActive (true);
                specific_panel.SetActive (false);
                target_price.text = ((12000 + (target_target * 12000)) + " $");
                button_next.sprite = full_sprite;
            }
        } else {
            // Trailers form five groups of three, where group = index / 3. Group 0 (0 to 2) is
            // treated as owned and has no price.
            target_target = Mathf.Clamp (target_target + next_next, 0, 14);
            new_position = new Vector3 (-20 * target_target, 0, 0);
            // In each group, the next button is shown only when the current vehicle's
            // trailer_index equals that group, with next_sprite if owned and get_sprite if not;
            // trailers of other groups hide it.
            if (target_target < 3) {
                if (upgrade_script[SingletonScript.variable_bouquet[120]].trailer_index == 0) {
                    button_next.gameObject.SetActive (true);
                    button_next.sprite = next_sprite;
                } else {
                    button_next.gameObject.SetActive (false);
                }
                target_price.gameObject.SetActive (false);
            } else if (target_target < 6) {
                // The ownership flag for group 1 sits at 167 + index, which is 170 to 172. Later
                // groups use 169, 171 and 173 + index, all of the form 165 + 2 × group + index.
                if (SingletonScript.variable_wardrobe[167 + target_target] > 0) {
                    if (upgrade_script[SingletonScript.variable_bouquet[120]].trailer_index == 1) {
                        button_next.gameObject.SetActive (true);
                        button_next.sprite = next_sprite;
                    } else {
                        button_next.gameObject.SetActive (false);
                    }
                    target_price.gameObject.SetActive (false);
                } else {
                    if (upgrade_script[SingletonScript.variable_bouquet[120]].trailer_index == 1) {
                        button_next.gameObject.SetActive (true);
                        button_next.sprite = get_sprite;
                    } else {
                        button_next.gameObject.SetActive (false);
                    }
                    target_price.gameObject.SetActive (true);
                    // Group prices rise by 4000 per group (6000, 10000, 14000, 18000), which is
                    // 2000 + 4000 × group.
                    target_price.text = "6000 $";
                }
            } else if (target_target < 9) {
                if (SingletonScript.variable_wardrobe[169 + target_target] > 0) {
                    if (upgrade_script[SingletonScript.variable_bouquet[120]].trailer_index == 2) {
                        button_next.gameObject.SetActive (true);
                        button_next.sprite = next_sprite;
                    } else {
                        button_next.gameObject.SetActive (false);
                    }
                    target_price.gameObject.SetActive (false);
                } else {
                    if (upgrade_script[SingletonScript.variable_bouquet[120]].trailer_index == 2) {
                        button_next.gameObject.SetActive (true);
                        button_next.sprite = get_sprite;
                    } else {
                        button_next.gameObject.SetActive (false);
                    }
                    target_price.gameObject.SetActive (true);
                    target_price.text = "10000 $";
                }
            } else if (target_target < 12) {
                if (SingletonScript.variable_wardrobe[171 + target_target] > 0) {
                    if (upgrade_script[SingletonScript.variable_bouquet[120]].trailer_index == 3) {
                        button_next.gameObject.SetActive (true);
                        button_next.sprite = next_sprite;
                    } else {
                        button_next.gameObject.SetActive (false);
                    }
                    target_price.gameObject.SetActive (false);
                } else {
                    if (upgrade_script[SingletonScript.variable_bouquet[120]].trailer_index == 3) {
                        button_next.gameObject.SetActive (true);
                        button_next.sprite = get_sprite;
                    } else {
                        button_next.gameObject.SetActive (false);
                    }
                    target_price.gameObject.SetActive (true);
                    target_price.text = "14000 $";
                }
            } else {
                if (SingletonScript.variable_wardrobe[173 + target_target] > 0) {
                    if (upgrade_script[SingletonScript.variable_bouquet[120]].trailer_index == 4) {
                        button_next.gameObject.SetActive (true);
                        button_next.sprite = next_sprite;
                    } else {
                        button_next.gameObject.SetActive (false);
                    }
                    target_price.gameObject.SetActive (false);
                } else {
                    if (upgrade_script[SingletonScript.variable_bouquet[120]].trailer_index == 4) {
                        button_next.gameObject.SetActive (true);
                        button_next.sprite = get_sprite;
                    } else {
                        button_next.gameObject.SetActive (false);
                    }
                    target_price.gameObject.SetActive (true);
                    target_price.text = "18000 $";
                }
            }

            // The category is index modulo 3, so trailer 7 gives category 1.
            // SingletonScript.trailer_index is set on every trailer redraw, so it follows the
            // trailer on screen rather than the saved one in variable_bouquet[121].
            if ((target_target == 0) || (target_target == 3) || (target_target == 6) || (target_target == 9) || (target_target == 12)) {
                category_image.sprite = category_sprite[0];
                SingletonScript.trailer_index = 0;
            } else if ((target_target == 1) || (target_target == 4) || (target_target == 7) || (target_target == 10) || (target_target == 13)) {
                category_image.sprite = category_sprite[1];
                SingletonScript.trailer_index = 1;
            } else if ((target_target == 2) || (target_target == 5) || (target_target == 8) || (target_target == 11) || (target_target == 14)) {
                category_image.sprite = category_sprite[2];
                SingletonScript.trailer_index = 2;
            }
        }
    }

    public void NextSwitch () {
        if (!is_switch) {
            if ((target_target < 6) || SingletonScript.CheckF ()) {
                if (target_target <= SingletonScript.variable_wardrobe[155]) {
                    if (target_target < upgrade_script.Length) {
                        // The vehicle is saved to variable_bouquet[120] before Next(0), because
                        // the trailer checks read its trailer_index. is_switch is set first so
                        // that Next(0) takes the trailer branch.
                        is_switch = true;
                        button_back.sprite = back_sprite;
                        SingletonScript.variable_bouquet[120] = target_target;
                        trailer_set.SetActive (true);
                        // The carousel switches to trailer_set and snaps to the saved trailer.
                        target_transform = this.trailer_set.transform;
                        target_target = SingletonScript.variable_bouquet[121];
                        new_position = new Vector3 ((-20 * target_target), 0, 0);
                        target_transform.position = new_position;
                        category_image.gameObject.SetActive (true);

                        transport_set.SetActive (false);
                        specific_panel.SetActive (false);
                        Next (0);
                    } else {
                        // The extra slot after the last vehicle leaves for ScenePrize. It first
                        // shows the loading panel, hides common_canvas and sets the camera size to
                        // 5.
                        UnderlyingScript.Instance.loading_panel.SetActive (true);
                        SingletonScript.variable_bouquet[120] = target_target;
                        UnderlyingScript.Instance.ClosePanel ();
                        UnderlyingScript.Instance.common_canvas.SetActive (false);
                        Camera.main.orthographicSize = 5;
                        SceneManager.LoadScene ("ScenePrize");
                    }
                } else if (target_target == SingletonScript.variable_wardrobe[155] + 1) {
                    target_confirm_panel.SetActive (true);
                    target_confirm_price.text = "-" + ((12000 + (target_target * 12000)) + " $");
                } else if (target_target > (SingletonScript.variable_wardrobe[155] + 1)) {
                    // Pressing a locked slot pulls the view back to the next buyable vehicle. For
                    // example, with vehicles up to 2 owned, slot 5 slides back to 3 at 48000 $.
                    target_target = SingletonScript.variable_wardrobe[155] + 1;
                    new_position = new Vector3 (-20 * target_target, 0, 0);
                    target_price.text = ((12000 + (target_target * 12000)) + " $");
                    specific_panel.SetActive (false);
                    button_next.sprite = get_sprite;
                }
            } else {
                UnderlyingScript.Instance.store_panel.SetActive (true);
            }
        } else {
            // In trailer mode, an owned trailer is saved as the selection and
            // UnderlyingScript.Preparation is called. An unowned trailer opens the confirm panel
            // with its group's price.
            if (target_target < 3) {
                SingletonScript.variable_bouquet[121] = target_target;
                UnderlyingScript.Instance.Preparation ();
            } else if (target_target < 6) {
                if (SingletonScript.variable_wardrobe[167 + target_target] > 0) {
                    SingletonScript.variable_bouquet[121] = target_target;
                    UnderlyingScript.Instance.Preparation ();
                } else {
                    target_confirm_panel.SetActive (true);
                    target_confirm_price.text = "-6000 $";
                }
            } else if (target_target < 9) {
                if (SingletonScript.variable_wardrobe[169 + target_target] > 0) {
                    SingletonScript.variable_bouquet[121] = target_target;
                    UnderlyingScript.Instance.Preparation ();
                } else {
                    target_confirm_panel.SetActive (true);
                    target_confirm_price.text = "-10000 $";
                }
            } else if (target_target < 12) {
                if (SingletonScript.variable_wardrobe[171 + target_target] > 0) {
                    SingletonScript.variable_bouquet[121] = target_target;
                    UnderlyingScript.Instance.Preparation ();
                } else {
                    target_confirm_panel.SetActive (true);
                    target_confirm_price.text = "-14000 $";
                }
            } else {
                if (SingletonScript.variable_wardrobe[173 + target_target] > 0) {
                    SingletonScript.variable_bouquet[121] = target_target;
                    UnderlyingScript.Instance.Preparation ();
                } else {
                    target_confirm_panel.SetActive (true);
                    target_confirm_price.text = "-18000 $";
                }
            }
        }
    }

    public void BackSwitch () {
        if (!is_switch) {
            // In vehicle mode the back button opens the map.
            UnderlyingScript.Instance.map_canvas.SetActive (true);
            UnderlyingScript.Instance.ClosePanel ();
        } else {
            is_switch = false;
            button_back.sprite = map_sprite;
            // The next button may have been hidden for a trailer of another group, so it is shown
            // again.
            button_next.gameObject.SetActive (true);
            // The trailer on screen is saved only when it is owned and fits this vehicle's group.
            if (upgrade_script[SingletonScript.variable_bouquet[120]].trailer_index == target_target / 3 && (target_target < 3 || SingletonScript.variable_wardrobe[165 + 2 * (target_target / 3) + target_target] > 0)) {
                SingletonScript.variable_bouquet[121] = target_target;
            }
            // Returns to transport_set at the saved vehicle. is_switch is already false, so
            // Next(0) redraws the vehicle view.
            transport_set.SetActive (true);
            target_transform = this.transport_set.transform;
            target_target = SingletonScript.variable_bouquet[120];
            new_position = new Vector3 (-20 * target_target, 0, 0);
            target_transform.position = new_position;
            trailer_set.SetActive (false);
            category_image.gameObject.SetActive (false);

            Next (0);
        }
    }

    public void ConfirmBuyTransport () {
        if (!is_switch) {
            // A bought vehicle becomes the highest owned one, which unlocks the following slot for
            // purchase.
            if (SingletonScript.CheckCash (12000 + (target_target * 12000))) {
                target_confirm_panel.SetActive (false);
                SingletonScript.variable_wardrobe[155] = target_target;

                Next (0);
            } else {
                target_confirm_panel.SetActive (false);
                UnderlyingScript.Instance.warning_cash.SetActive (true);
            }
        } else {
            // In trailer mode, buying closes the confirm panel, and Next(0) refreshes the buttons.
            // Group 0 is never offered for sale, so target_target is at least 3 here.
            if (target_target < 6) {
                if (SingletonScript.CheckCash (6000)) {
                    target_confirm_panel.SetActive (false);
                    // Flags use the same index scheme as Next, and a value of 1 marks the trailer
                    // as owned.
                    SingletonScript.variable_wardrobe[167 + target_target] = 1;
                    Next (0);
                } else {
                    // On failure the confirm panel closes as well and the cash warning appears.
                    target_confirm_panel.SetActive (false);
                    UnderlyingScript.Instance.warning_cash.SetActive (true);
                }
            } else if (target_target < 9) {
                if (SingletonScript.CheckCash (10000)) {
                    target_confirm_panel.SetActive (false);
                    SingletonScript.variable_wardrobe[169 + target_target] = 1;
                    Next (0);
                } else {
                    target_confirm_panel.SetActive (false);
                    UnderlyingScript.Instance.warning_cash.SetActive (true);
                }
            } else if (target_target < 12) {
                if (SingletonScript.CheckCash (14000)) {
                    target_confirm_panel.SetActive (false);
                    SingletonScript.variable_wardrobe[171 + target_target] = 1;
                    Next (0);
                } else {
                    target_confirm_panel.SetActive (false);
                    UnderlyingScript.Instance.warning_cash.SetActive (true);
                }
            } else {
                if (SingletonScript.CheckCash (18000)) {
                    target_confirm_panel.SetActive (false);
                    SingletonScript.variable_wardrobe[173 + target_target] = 1;
                    Next (0);
                } else {
                    target_confirm_panel.SetActive (false);
                    UnderlyingScript.Instance.warning_cash.SetActive (true);
                }
            }
        }
    }

    /// <summary>
    /// Parts of vehicle v live at variable_wardrobe[10 × v + part], where 0 means not owned, 1
    /// owned and off, and 2 owned and on. Each vehicle has ten slots, so more than ten parts would
    /// run into the next vehicle's slots.
    /// </summary>
    public void PreparationUpgrade () {
        UnderlyingScript.Instance.ClosePanel ();
        upgrade_panel.SetActive (true);
        unit_unit = 0;
        while (unit_unit < upgrade_price.Length) {
            if (SingletonScript.variable_wardrobe[10 * target_target + unit_unit] > 0) {
                if (SingletonScript.variable_wardrobe[10 * target_target + unit_unit] > 1) {
                    upgrade_price[unit_unit].gameObject.SetActive (false);
                    upgrade_select[unit_unit].gameObject.SetActive (true);
                    upgrade_select[unit_unit].sprite = select_sprite;
                } else {
                    upgrade_price[unit_unit].gameObject.SetActive (false);
                    upgrade_select[unit_unit].gameObject.SetActive (true);
                    upgrade_select[unit_unit].sprite = unselect_sprite;
                }
            } else {
                upgrade_price[unit_unit].gameObject.SetActive (true);
                // Part price is 800 + 100 × part + 300 × vehicle; for example, part 3 on vehicle 2
                // costs 1700 $.
                upgrade_price[unit_unit].text = (800 + (unit_unit * 100) + (target_target * 300)).ToString () + " $";
                upgrade_select[unit_unit].gameObject.SetActive (false);
            }
            unit_unit += 1;
        }
    }

    /// <summary>
    /// Owned parts toggle between 2 and 1. For parts 2, 3, 4 and 7, the matching Consideration
    /// method on the vehicle's UpgradeScript is called after the value is written; other parts only
    /// change the stored value.
    /// </summary>
    public void ChangeUpgrade (int part_num) {
        if (SingletonScript.variable_wardrobe[(10 * target_target) + part_num] > 0) {
            if (SingletonScript.variable_wardrobe[(10 * target_target) + part_num] > 1) {
                SingletonScript.variable_wardrobe[(10 * target_target) + part_num] = 1;
                if (part_num == 2) {
                    upgrade_script[target_target].ConsiderationSpring ();
                } else if (part_num == 3) {
                    upgrade_script[target_target].ConsiderationWheel ();
                } else if (part_num == 4) {
                    upgrade_script[target_target].ConsiderationColor ();
                } else if (part_num == 7) {
                    upgrade_script[target_target].ConsiderationUpgrade ();
                }
                upgrade_select[part_num].sprite = unselect_sprite;
            } else {
                SingletonScript.variable_wardrobe[(10 * target_target) + part_num] = 2;
                if (part_num == 2) {
                    upgrade_script[target_target].ConsiderationSpring ();
                } else if (part_num == 3) {
                    upgrade_script[target_target].ConsiderationWheel ();
                } else if (part_num == 4) {
                    upgrade_script[target_target].ConsiderationColor ();
                } else if (part_num == 7) {
                    upgrade_script[target_target].ConsiderationUpgrade ();
                }
                upgrade_select[part_num].sprite = select_sprite;
            }
        } else {
            // For an unowned part, the confirm panel shows the price and the part waits in
            // dummy_unit for ConfirmBuyUpgrade.
            upgrade_confirm_panel.SetActive (true);
            upgrade_confirm_price.text = "-" + (800 + (part_num * 100) + (target_target * 300)) + " $";
            dummy_unit = part_num;
        }
    }

    public void ConfirmBuyUpgrade () {
        if (SingletonScript.CheckCash (800 + (dummy_unit * 100) + (target_target * 300))) {
            // A bought part starts switched on (2).
            SingletonScript.variable_wardrobe[(10 * target_target) + dummy_unit] = 2;
            upgrade_price[dummy_unit].gameObject.SetActive (false);
            upgrade_select[dummy_unit].gameObject.SetActive (true);
            upgrade_select[dummy_unit].sprite = select_sprite;
            if (dummy_unit == 2) {
                upgrade_script[target_target].ConsiderationSpring ();
            } else if (dummy_unit == 3) {
                upgrade_script[target_target].ConsiderationWheel ();
            } else if (dummy_unit == 4) {
                upgrade_script[target_target].ConsiderationColor ();
            } else if (dummy_unit == 7) {
                upgrade_script[target_target].ConsiderationUpgrade ();
            }
        } else {
            UnderlyingScript.Instance.warning_cash.SetActive (true);
        }
        // The confirm panel closes whether or not the purchase went through.
        upgrade_confirm_panel.SetActive (false);
    }

    /// <summary>
    /// Driver 0 is the default and has no price entry, so driver_price is indexed driver - 1.
    /// Ownership of driver d is at variable_wardrobe[189 + d], and the selection is
    /// variable_bouquet[122]. When CheckF is false, the panel opens without these entries being
    /// redrawn.
    /// </summary>
    public void PreparationDriver () {
        UnderlyingScript.Instance.ClosePanel ();
        driver_panel.SetActive (true);
        if (SingletonScript.CheckF ()) {
            if (SingletonScript.variable_bouquet[122] == 0) {
                driver_select[0].sprite = select_sprite;
            } else {
                driver_select[0].sprite = unselect_sprite;
            }
            unit_unit = 1;
            while (unit_unit < driver_select.Length) {
                if (SingletonScript.variable_wardrobe[189 + unit_unit] > 0) {
                    driver_price[unit_unit - 1].SetActive (false);
                    if (SingletonScript.variable_bouquet[122] == unit_unit) {
                        driver_select[unit_unit].sprite = select_sprite;
                    } else {
                        driver_select[unit_unit].sprite = unselect_sprite;
                    }
                } else {
                    driver_price[unit_unit - 1].SetActive (true);
                    driver_select[unit_unit].gameObject.SetActive (false);
                }
                unit_unit += 1;
            }
        }
    }

    public void ChangeDriver (int driver_num) {
        // Drivers above 0 need CheckF; without it the driver panel closes and the store opens.
        // Driver 0 can always be selected.
        if (driver_num > 0) {
            if (SingletonScript.CheckF ()) {
                if (SingletonScript.variable_wardrobe[189 + driver_num] > 0) {
                    // The old selection is unselected using the stored index before
                    // variable_bouquet[122] is overwritten.
                    driver_select[SingletonScript.variable_bouquet[122]].sprite = unselect_sprite;
                    driver_select[driver_num].sprite = select_sprite;
                    SingletonScript.variable_bouquet[122] = driver_num;
                } else {
                    driver_confirm_panel.SetActive (true);
                    dummy_unit = driver_num;
                }
            } else {
                driver_panel.SetActive (false);
                UnderlyingScript.Instance.store_panel.SetActive (true);
            }
        } else {
            driver_select[SingletonScript.variable_bouquet[122]].sprite = unselect_sprite;
            driver_select[0].sprite = select_sprite;
            SingletonScript.variable_bouquet[122] = 0;
        }
    }

    public void ConfirmDriver () {
        // Every driver costs 12000, and a bought driver becomes the selected one at once. The
        // confirm panel closes in both outcomes.
        if (SingletonScript.CheckCash (12000)) {
            SingletonScript.variable_wardrobe[189 + dummy_unit] = 1;
            driver_select[SingletonScript.variable_bouquet[122]].sprite = unselect_sprite;
            driver_select[dummy_unit].gameObject.SetActive (true);
            driver_select[dummy_unit].sprite = select_sprite;
            driver_price[dummy_unit - 1].gameObject.SetActive (false);
            SingletonScript.variable_bouquet[122] = dummy_unit;
        } else {
            UnderlyingScript.Instance.warning_cash.SetActive (true);
        }
        driver_confirm_panel.SetActive (false);
    }

    /// <summary>
    /// SingletonScript.CashChange is static, so without removing the handler it would keep calling
    /// CashChange on this destroyed garage.
    /// </summary>
    private void OnDestroy () {
        SingletonScript.CashChange -= CashChange;
    }
}
