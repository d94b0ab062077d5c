/*
 * Mirrors a set of particle effects horizontally by writing a direction value into the x scale of
 * each of their transforms, reachable through a static instance.
 */
using UnityEngine;

public class ParticlesScript : MonoBehaviour
{
    public static ParticlesScript particles_script;
    public ParticleSystem[] particles_system;
    public Transform[] particles_transform;
    private Vector3 scale_scale;
    private int unit_unit;

    private void Awake()
    {
        // --- Singleton -------------------
        particles_script = this;

        // Only x is ever changed afterwards, so y and z stay at 1.
        scale_scale = new Vector3(1.0f, 1.0f, 1.0f);
    }
    public void ChangeDirection(int direction_direction)
    {
        // --- Changing the direction ------
        scale_scale.x = direction_direction;

        // The bound comes from particles_system while particles_transform is indexed, so
        // particles_transform needs at least as many entries. A direction of -1 mirrors each
        // effect and 1 restores it.
        for (unit_unit = 0; unit_unit < particles_system.Length; unit_unit++)
        {
            particles_transform[unit_unit].localScale = scale_scale;
        }
    }
}
