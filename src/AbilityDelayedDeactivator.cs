/*
 * On destruction, tells the assigned parent Ability to remove this game object.
 */
using UnityEngine;

public class AbilityDelayedDeactivator : MonoBehaviour
{
    public Ability parent;

    private void OnDestroy()
    {
        this.parent.RemoveDeactivator(base.gameObject);
    }
}
