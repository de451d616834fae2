using LANRIDOR;
using UnityEngine;

public class WaterKillPlayer : MonoBehaviour
{
    /// <summary>
    /// Runs every physics step during contact. The player loses 1 health per step, and the water
    /// death fires at 1 or below. Other animals with Health take 10000.
    /// </summary>
    private void OnCollisionStay(Collision other)
    {
        Animal component = other.transform.GetComponent<Animal>();
        if (component != null)
        {
            Health abillityFromAnimal = component.GetAbility<Health>();
            if (component == Player.Instance)
            {
                // No null check on this branch, so the player must have a Health ability.
                abillityFromAnimal.ApplyDamage(1f, true);
                if (abillityFromAnimal.Value <= 1f)
                {
                    GameManager.Instance.DieCauseOfWater();
                }
            }
            else if (abillityFromAnimal != null)
            {
                abillityFromAnimal.ApplyDamage(10000f, true);
            }
        }
    }
}
