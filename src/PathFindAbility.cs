using UnityEngine;

/// <summary>
/// Gives the world direction on the ground plane toward the target, zero once within reach.
/// </summary>
public class PathFindAbility : Ability
{
    public Transform target;

    public float reachDistance = 2f;

    public Vector3 moveDirection;

    public bool TargetReached { get; private set; }

    private void Update()
    {
        if (this.target == null)
        {
            this.moveDirection = Vector3.zero;
            return;
        }
        Vector3 position = this.animal.transform.position;
        Vector3 toTarget = this.target.position.XZ(position) - position;
        this.TargetReached = toTarget.magnitude <= this.reachDistance;
        this.moveDirection = this.TargetReached ? Vector3.zero : toTarget.normalized;
    }
}
