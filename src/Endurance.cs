/*
 * Holds a value that never goes below zero and starts at maxValue on Awake.
 */
using UnityEngine;

public class Endurance : Ability
{
    public float maxValue = 100f;

    private float value;

    public float Value
    {
        get { return this.value; }
        set { this.value = Mathf.Max(0f, value); }
    }

    private void Awake()
    {
        this.Value = this.maxValue;
    }
}
