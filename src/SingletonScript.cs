using UnityEngine;

/// <summary>
/// Global game state shared across scenes in two int arrays indexed by fixed slot numbers.
/// </summary>
public static class SingletonScript
{
    // --- Variable guide ----------------
    public static int[] guide_value = new int[5];

    // --- Variable wardrobe -------------
    //    0 - необработанная куча (сумма вручную + заработок)
    //    1 - количество грузовиков
    //    2 - участок текущего груза
    //  ---------------------------------------------
    //    3-6 - стадии грузовика 0
    //    4-8 - стадии грузовика 1
    //    5-10 - стадии грузовика 2
    //    6-12 - стадии грузовика 3
    //    7-14 - стадии грузовика 4
    //    8-16 - стадии грузовика 5
    //    9-18 - стадии грузовика 6
    //
    //   10-30  - текущий груз 0
    //   11-32  - текущий груз 1
    //   12-34  - текущий груз 2
    //   13-36  - текущий груз 3
    //   14-38  - текущий груз 4
    //   15-40  - текущий груз 5
    //   16-42  - текущий груз 6
    //   17-44  - текущий груз 7
    //   18-46  - текущий груз 8
    //   19-48  - текущий груз 9
    //   20-50  - текущий груз 10
    //   21-52  - текущий груз 11
    //   22-54  - текущий груз 12
    //   23-56  - текущий груз 13
    //   24-58  - текущий груз 14
    //   25-60  - текущий груз 15
    //   26-62  - текущий груз 16
    //   27-64  - текущий груз 17
    //   28-66  - текущий груз 18
    //   29-68  - текущий груз 19
    //
    //   70-150 - навигатор для грузовика 0
    //   71-151 - рабочая сумма для грузовика 0
    //   72-152 - рабочая сумма для грузовика 0
    //   73-153 - рекламный просмотр
    //   74-154 - рабочая сумма для грузовика 0
    //   75-155 - ремонт для грузовика 0
    //   76-156 - валюта x1
    //   77-157 - доверие
    public static int[] variable_wardrobe = new int[200];

    // --- Variable bouquet --------------
    //  100 - навигатор для магазинов
    //  101 - список магазинов
    //  102 - общий список всех покупок
    //  103 - очередь для магазинов
    //  104 - сумма покупок
    //  105 - сумма бесполезных покупок
    //  106 - кнопки закупа
    //  107 - кнопки отправления
    //  110 - текущий магазин
    //  111 - стадия степени обустроенности магазина
    //  112 - состояние в магазине, 1 - нельзя покинуть
    // Закупка партий груза
    //  120 - текущий номер грузовика
    //  121 - номер трейлера
    //  122 - имя водителя
    //  123 - договор
    //  124 - предыдущая итоговая прибыль
    public static int[] variable_bouquet = new int[200];

    // --- Cargo Export --------------
    public static int[] cargo_export;

    // --- Reference ---------------------
    public static Transform trailer_transform;
    public static Transform scene_transform;
    public static TransportScript transport_script;
    public static TrailerScript trailer_script;

    // --- Index -------------------------
    public static int particles_index;
    public static int crossway_index;
    public static int load_area_index;
    public static int trailer_index;
    public static int direction_index = 1;
    public static bool load_area;

    // ---------------------------------------------------------
    // --- EVENTS --------------------------------------------
    // ---------------------------------------------------------
    public delegate void change_cash(int cash, int count, int trust);
    public static event change_cash CashChange;
    public delegate void change_cargo();
    public static event change_cargo CargoChange;

    /// <summary>
    /// Slots 151 and 152 are kept multiplied by the factor in 156; this divides them back for
    /// display. Slot 156 must not be zero.
    /// </summary>
    public static void CashUpdate()
    {
        if (CashChange != null)
        {
            CashChange.Invoke(
                variable_wardrobe[151] / variable_wardrobe[156], 
                variable_wardrobe[152] / variable_wardrobe[156], 
                variable_wardrobe[157]);
        }
    }
    public static void CargoUpdate()
    {
        if (CargoChange != null)
        {
            CargoChange.Invoke();
        }
    }

    /// <summary>
    /// Slot 150 keeps the plain total and 151 the scaled one; with factor 3, adding 10 raises 150
    /// by 10 and 151 by 30.
    /// </summary>
    public static void AddCash(int cash)
    {
        variable_wardrobe[150] += cash;

        variable_wardrobe[151] += cash * variable_wardrobe[156];
        CashUpdate();
    }
    public static void AddCount(int count)
    {
        variable_wardrobe[152] += count * variable_wardrobe[156];
        CashUpdate();
    }
    /// <summary>
    /// Spends only if the scaled balance covers the cost; with factor 3 a cost of 5 needs 151 ≥ 15.
    /// Nothing changes on failure.
    /// </summary>
    public static bool CheckCash(int cash)
    {
        if (variable_wardrobe[151] >= variable_wardrobe[156] * cash)
        {
            variable_wardrobe[151] -= variable_wardrobe[156] * cash;
            CashUpdate();
            return true;
        }
        else
        {
            return false;
        }
    }
    /// <summary>
    /// Uses up one count unit, worth the factor in scaled terms, or fails without change.
    /// </summary>
    public static bool CheckCount()
    {
        if (variable_wardrobe[152] >= variable_wardrobe[156])
        {
            variable_wardrobe[152] -= variable_wardrobe[156];
            CashUpdate();
            return true;
        }
        else
        {
            return false;
        }
    }
    /// <summary>
    /// True only when slot 154 holds exactly 17 times the factor.
    /// </summary>
    public static bool CheckF()
    {
        if (variable_wardrobe[154] == 17 * variable_wardrobe[156])
        {
            return true;
        }
        return false;
    }
}
