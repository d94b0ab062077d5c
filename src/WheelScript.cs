/*
 * Marks a wheel as front or rear for TransportScript's drive setup and, while it touches
 * something, emits a particle at the contact point whenever it spins faster than it moves.
 */
using UnityEngine;

public class WheelScript : MonoBehaviour
{
    /// <summary>
    /// TransportScript reads this: wheels with it set go undriven unless full drive is on.
    /// </summary>
    public bool front_front;

    private Rigidbody2D wheel;

    private int particles_index;

    private void Awake()
    {
        wheel = GetComponent<Rigidbody2D>();
    }

    private void OnEnable()
    {
        // Global index 0, 2 and 3 map to particle slots 0, 1 and 2; any other value, including 1,
        // maps to slot 3. Read on each enable.
        if (SingletonScript.particles_index == 0)
        {
            particles_index = 0;
        }
        else if (SingletonScript.particles_index == 2)
        {
            particles_index = 1;
        }
        else if (SingletonScript.particles_index == 3)
        {
            particles_index = 2;
        }
        else
        {
            particles_index = 3;
        }
    }

    private void OnCollisionStay2D(Collision2D collision)
    {
        // Angular velocity divided by 200 is compared with horizontal speed. Example: 1000 gives
        // 5, so at under 5 units of horizontal speed one particle is emitted at the first contact
        // point on each step the contact lasts.
        if (Mathf.Abs(wheel.angularVelocity) / 200f > Mathf.Abs(wheel.velocity.x))
        {
            ParticlesScript.particles_script.particles_transform[particles_index].position = collision.contacts[0].point;
            ParticlesScript.particles_script.particles_system[particles_index].Emit(1);
        }
    }
}
