using UnityEngine;

/// <summary>
/// Moves the animal every refreshTime seconds: moveDirection x along its own right, y along its
/// own forward.
/// </summary>
public class MoveAbility : Ability
{
    public Vector3 moveDirection;

    public float speed = 1f;

    public float refreshTime = 0.1f;

    private float timer;

    protected virtual void Update()
    {
        if (!this.active)
        {
            return;
        }
        this.timer += Time.deltaTime;
        while (this.timer >= this.refreshTime)
        {
            this.timer -= this.refreshTime;
            this.Move();
        }
    }

    protected virtual void Move()
    {
        Transform t = this.animal.transform;
        t.position += (t.right * this.moveDirection.x + t.forward * this.moveDirection.y) * (this.speed * this.refreshTime);
    }
}
