/*
 * Damages any Animal that stays in contact with this collider, on every physics step of contact.
 * The player loses 1 health per step and triggers GameManager's water death once health is 1 or
 * less. Any other animal with a Health ability takes 10000 damage.
 */
using LANRIDOR;
using UnityEngine;

public class WaterKillPlayer : MonoBehaviour
{
    private void OnCollisionStay(Collision other)
    {
        Animal animal = other.transform.GetComponent<Animal>();
        if (animal != null)
        {
            Health health = animal.GetAbility<Health>();
            if (animal == Player.Instance)
            {
                health.ApplyDamage(1f, true);
                if (health.Value <= 1f)
                {
                    GameManager.Instance.DieCauseOfWater();
                }
            }
            else if (health != null)
            {
                health.ApplyDamage(10000f, true);
            }
        }
    }
}
