/*
 * Dresses the transport from saved progress before it is shown, then hands it over to the shared
 * scene and loads the trailer scene. Awake swaps wheel, frame, upgrade and driver visuals from the
 * SingletonScript arrays. Start then publishes transport_script, moves the transport under
 * UnderlyingScript's basis transform, activates it and loads "Trailer_" plus the trailer number.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PreparationTransport : MonoBehaviour
{
    public Transform transport_transform;
    public TransportScript transport_script;

    public SpriteRenderer[] wheel_renderer;
    public SpriteRenderer[] frame_renderer;
    public SpriteRenderer[] driver_renderer;
    public Sprite[] wheel_sprite;
    public Sprite[] frame_sprite;
    public Sprite[] driver_sprite_1;
    public Sprite[] driver_sprite_2;
    public Sprite[] driver_sprite_3;
    public Sprite[] driver_sprite_4;
    public Sprite[] driver_sprite_5;
    public GameObject upgrade_1;
    public GameObject upgrade_2;
    public Transform[] part_transform;
    /// <summary>
    /// Target local positions, matched by index to part_transform and applied only when upgrade_1
    /// is removed.
    /// </summary>
    public Vector3[] new_position;
    public PhysicsMaterial2D physics_material;
    private int unit_unit;

    /// <summary>
    /// Truck stages sit at 10 * truck number + k in variable_wardrobe. For truck 2, for example,
    /// the checks read slots 23, 24 and 27, and a stage above 1 switches to the upgraded look.
    /// </summary>
    private void Awake()
    {
        // --- Configuration of rendered images --------------------------------------------------------------------
        if (SingletonScript.variable_wardrobe[10 * SingletonScript.variable_bouquet[120] + 3] > 1)
        {
            for (unit_unit = 0; unit_unit < wheel_renderer.Length; unit_unit++)
            {
                wheel_renderer[unit_unit].sprite = wheel_sprite[unit_unit];
                // Upgraded wheels also swap the physics material on their CircleCollider2D, not
                // just the sprite.
                wheel_renderer[unit_unit].GetComponent<CircleCollider2D>().sharedMaterial = physics_material;
            }
        }
        if (SingletonScript.variable_wardrobe[10 * SingletonScript.variable_bouquet[120] + 4] > 1)
        {
            for (unit_unit = 0; unit_unit < frame_renderer.Length; unit_unit++)
            {
                frame_renderer[unit_unit].sprite = frame_sprite[unit_unit];
            }
        }
        // Exactly one of the two upgrade objects is destroyed. A stage above 1 removes upgrade_1
        // and shifts part_transform to new_position; otherwise upgrade_2 is removed.
        if (SingletonScript.variable_wardrobe[10 * SingletonScript.variable_bouquet[120] + 7] > 1)
        {
            if (upgrade_1 != null)
            {
                Destroy(upgrade_1);

                for (unit_unit = 0; unit_unit < part_transform.Length; unit_unit++)
                {
                    part_transform[unit_unit].localPosition = new_position[unit_unit];
                }
            }
        }
        else
        {
            if (upgrade_2 != null)
            {
                Destroy(upgrade_2);
            }
        }

        // --- Driver of truck -------------------------------------------------------------------------------------
        if (SingletonScript.variable_bouquet[122] == 1)
        {
            // Driver values 1 to 5 pick a sprite set; any other value keeps the sprites set in the
            // scene. Each set needs at least as many entries as driver_renderer.
            for (unit_unit = 0; unit_unit < driver_renderer.Length; unit_unit++)
            {
                driver_renderer[unit_unit].sprite = driver_sprite_1[unit_unit];
            }
        }
        else if (SingletonScript.variable_bouquet[122] == 2)
        {
            for (unit_unit = 0; unit_unit < driver_renderer.Length; unit_unit++)
            {
                driver_renderer[unit_unit].sprite = driver_sprite_2[unit_unit];
            }
        }
        else if (SingletonScript.variable_bouquet[122] == 3)
        {
            for (unit_unit = 0; unit_unit < driver_renderer.Length; unit_unit++)
            {
                driver_renderer[unit_unit].sprite = driver_sprite_3[unit_unit];
            }
        }
        else if (SingletonScript.variable_bouquet[122] == 4)
        {
            for (unit_unit = 0; unit_unit < driver_renderer.Length; unit_unit++)
            {
                driver_renderer[unit_unit].sprite = driver_sprite_4[unit_unit];
            }
        }
        else if (SingletonScript.variable_bouquet[122] == 5)
        {
            for (unit_unit = 0; unit_unit < driver_renderer.Length; unit_unit++)
            {
                driver_renderer[unit_unit].sprite = driver_sprite_5[unit_unit];
            }
        }
    }
    /// <summary>
    /// Runs after Awake, so the visuals are already set. transport_script must be published before
    /// the trailer scene loads, because TrailerScript.Awake reads it to place and hinge the
    /// trailer. For trailer number 2 the scene is "Trailer_2".
    /// </summary>
    private void Start()
    {
        SingletonScript.transport_script = transport_script;
        // --- Parentage -------------------------
        transport_transform.parent = UnderlyingScript.Instance.basis_transform;

        // --- Make active to run Start() --------
        transport_transform.gameObject.SetActive(true);

        // --- LoadScene ------------------------
        SceneManager.LoadScene("Trailer_" + SingletonScript.variable_bouquet[121]);
    }
}
