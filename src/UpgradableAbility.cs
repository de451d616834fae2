/*
 * Links a shop entry to one of the player's abilities by type name. In the editor, assigning
 * ability stores its full type name. At runtime, Awake picks the first player ability whose full
 * type name matches exactly.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UpgradableAbility : MonoBehaviour
{
    public string abilityTypeName;

    public Bar bar;

    public Text priceText;

    public Ability ability;

    public GameObject buyButton;

    public int[] levelsPrices;

    private void OnValidate()
    {
        if (this.ability != null)
        {
            this.abilityTypeName = this.ability.GetType().FullName;
        }
    }

    public void Awake()
    {
        // If no type matches, ability keeps its serialized value.
        foreach (Ability ability in Player.Instance.abilities)
        {
            string fullName = ability.GetType().FullName;
            if (string.Equals(fullName, this.abilityTypeName))
            {
                this.ability = ability;
                break;
            }
        }
    }
}
