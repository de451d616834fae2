/// <summary>
/// Makes the animal's pathfinder follow its ally.
/// </summary>
public class AllyAbility : Ability
{
    /// <summary>
    /// SetAlly needs pathFindAbility, which is only filled by Start or ForceStart.
    /// </summary>
    public Animal ally;

    private PathFindAbility pathFindAbility;

    protected override void Start()
    {
        base.Start();
        this.pathFindAbility = base.GetAbility<PathFindAbility>();
    }

    public void ForceStart()
    {
        // This also reruns the base Start, which sets active again.
        this.Start();
    }

    public void SetAlly(Animal ally)
    {
        this.ally = ally;
        this.pathFindAbility.target = ally.transform;
    }
}
