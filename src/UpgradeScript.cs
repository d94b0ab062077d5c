/*
 * Shows the upgrade state of one vehicle or part on its sprites and transforms, from the wardrobe
 * entries at 10 * target_num plus an offset, where a value above 1 means applied. Offset 2 lowers
 * the spring transforms, offset 3 picks wheel_1 or wheel_0 sprites, offset 4 picks color_1 or
 * color_0 sprites, and offset 7 swaps between upgrade_0 and upgrade_1. Start applies the state
 * once, and the Consideration methods reapply one offset after it changes; these are the same
 * blocks TransportScript reads for offsets 0, 1 and 6.
 */
using UnityEngine;

public class UpgradeScript : MonoBehaviour
{
    /// <summary>
    /// Selects the block of ten wardrobe entries; for example 2 reads entries 22, 23, 24 and 27.
    /// </summary>
    public int target_num;
    public int trailer_index;
    public GameObject upgrade_0;
    public GameObject upgrade_1;
    /// <summary>
    /// Moved relative to their current position, so each call shifts them again.
    /// </summary>
    public Transform[] spiring_transform;
    public float suspension_difference;

    public SpriteRenderer[] wheel_renderer;
    /// <summary>
    /// Each sprite array must have at least as many entries as its renderer array, since both are
    /// read with the same index.
    /// </summary>
    public Sprite[] wheel_0;
    public Sprite[] wheel_1;

    public SpriteRenderer[] part_renderer;
    public Sprite[] color_0;
    public Sprite[] color_1;

    private int unit_unit;

    private void Start()
    {
        // Start only lowers the springs when the flag is set; unupgraded objects keep their scene
        // position.
        if (SingletonScript.variable_wardrobe[10 * target_num + 2] > 1)
        {
            for (unit_unit = 0; unit_unit < spiring_transform.Length; unit_unit++)
            {
                spiring_transform[unit_unit].position = new Vector3(spiring_transform[unit_unit].position.x, spiring_transform[unit_unit].position.y - suspension_difference);
            }
        }

        // Start only swaps sprites for upgraded states and relies on the scene already having the
        // base sprites.
        if (SingletonScript.variable_wardrobe[10 * target_num + 3] > 1)
        {
            for (unit_unit = 0; unit_unit < wheel_renderer.Length; unit_unit++)
            {
                wheel_renderer[unit_unit].sprite = wheel_1[unit_unit];
            }
        }

        if (SingletonScript.variable_wardrobe[10 * target_num + 4] > 1)
        {
            for (unit_unit = 0; unit_unit < part_renderer.Length; unit_unit++)
            {
                part_renderer[unit_unit].sprite = color_1[unit_unit];
            }
        }

        // Unlike the other Start checks, both branches are set here, and a missing upgrade object
        // is skipped.
        if (SingletonScript.variable_wardrobe[10 * target_num + 7] > 1)
        {
            if (upgrade_0 != null)
            {
                upgrade_0.SetActive(false);
            }

            if (upgrade_1 != null)
            {
                upgrade_1.SetActive(true);
            }
        }
        else
        {
            if (upgrade_1 != null)
            {
                upgrade_1.SetActive(false);
            }

            if (upgrade_0 != null)
            {
                upgrade_0.SetActive(true);
            }
        }
    }

    /// <summary>
    /// 차대 높이 고려
    /// </summary>
    public void ConsiderationSpring()
    {
        // Precondition: call once after offset 2 changes; it moves the springs down by
        // suspension_difference when set and up when cleared, so extra calls keep shifting them.
        if (SingletonScript.variable_wardrobe[10 * target_num + 2] > 1)
        {
            for (unit_unit = 0; unit_unit < spiring_transform.Length; unit_unit++)
            {
                spiring_transform[unit_unit].position = new Vector3(spiring_transform[unit_unit].position.x, spiring_transform[unit_unit].position.y - suspension_difference);
            }
        }
        else
        {
            for (unit_unit = 0; unit_unit < spiring_transform.Length; unit_unit++)
            {
                spiring_transform[unit_unit].position = new Vector3(spiring_transform[unit_unit].position.x, spiring_transform[unit_unit].position.y + suspension_difference);
            }
        }
    }

    /// <summary>
    /// 바퀴 크기 고려
    /// </summary>
    public void ConsiderationWheel()
    {
        // Unlike the spring method, this sets absolute sprites, so calling it again is harmless.
        if (SingletonScript.variable_wardrobe[10 * target_num + 3] > 1)
        {
            for (unit_unit = 0; unit_unit < wheel_renderer.Length; unit_unit++)
            {
                wheel_renderer[unit_unit].sprite = wheel_1[unit_unit];
            }
        }
        else
        {
            for (unit_unit = 0; unit_unit < wheel_renderer.Length; unit_unit++)
            {
                wheel_renderer[unit_unit].sprite = wheel_0[unit_unit];
            }
        }
    }

    /// <summary>
    /// 색상 고려
    /// </summary>
    public void ConsiderationColor()
    {
        if (SingletonScript.variable_wardrobe[10 * target_num + 4] > 1)
        {
            for (unit_unit = 0; unit_unit < part_renderer.Length; unit_unit++)
            {
                part_renderer[unit_unit].sprite = color_1[unit_unit];
            }
        }
        else
        {
            for (unit_unit = 0; unit_unit < part_renderer.Length; unit_unit++)
            {
                part_renderer[unit_unit].sprite = color_0[unit_unit];
            }
        }
    }

    public void ConsiderationUpgrade()
    {
        // Repeats the Start logic so the shown object follows offset 7 after a change.
        if (SingletonScript.variable_wardrobe[10 * target_num + 7] > 1)
        {
            if (upgrade_0 != null)
            {
                upgrade_0.SetActive(false);
            }

            if (upgrade_1 != null)
            {
                upgrade_1.SetActive(true);
            }
        }
        else
        {
            if (upgrade_1 != null)
            {
                upgrade_1.SetActive(false);
            }

            if (upgrade_0 != null)
            {
                upgrade_0.SetActive(true);
            }
        }
    }
}
