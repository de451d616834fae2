using UnityEngine;

public class Health : Ability
{
    public float maxValue = 100f;

    private float value;

    /// <summary>
    /// Time.realtimeSinceStartup of the last hit.
    /// </summary>
    public float lastDamage;

    public float Value
    {
        get { return this.value; }
        set { this.value = Mathf.Max(0f, value); }
    }

    private void Awake()
    {
        this.Value = this.maxValue;
    }

    /// <summary>
    /// An inactive Health ignores damage unless forced. A kill of an animal that is not on the Ally
    /// side counts once for the mission.
    /// </summary>
    public void ApplyDamage(float damage, bool force)
    {
        if (!this.active && !force)
        {
            return;
        }
        bool alive = this.Value > 0f;
        this.Value -= damage;
        this.lastDamage = Time.realtimeSinceStartup;
        if (alive && this.Value == 0f && this.animal.side != Animal.Side.Ally)
        {
            Mission.Progress(TaskType.Kill, 1);
        }
    }
}
