using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of every animal ability. It is active while no deactivator object holds it.
/// </summary>
public class Ability : MonoBehaviour
{
    public Animal animal;

    public bool active;

    public List<GameObject> deactivators = new List<GameObject>();

    protected virtual void Start()
    {
        this.UpdateState();
    }

    protected virtual void UpdateState()
    {
        this.active = this.deactivators.Count == 0;
    }

    /// <summary>
    /// Called by AbilityDelayedDeactivator when its object is destroyed.
    /// </summary>
    public void RemoveDeactivator(GameObject deactivator)
    {
        this.deactivators.Remove(deactivator);
        this.UpdateState();
    }

    public T GetAbility<T>() where T : Ability
    {
        return this.animal.GetAbility<T>();
    }
}
