/*
 * An Animal that moves along paths as an ally: on Start it forces its AllyAbility to start and
 * binds it to the Player, and each frame it feeds the path finder's direction to its MoveAbility.
 */
using UnityEngine;

public class GhostAlly : Animal
{
    private static GhostAlly instance;
    public static GhostAlly Instance
    {
        get
        {
            if (instance == null)
            {
                StartBehavior();
                instance = FindObjectOfType<GhostAlly>();
            }
            return instance;
        }
    }

    MoveAbility moveAbility;
    PathFindAbility pathFindAbility;
    public bool mustLookOnTarget = false;
    Health health;

    new void Awake()
    {
        base.Awake();
    }

    void Start()
    {
        moveAbility = this.GetAbility<MoveAbility>();
        pathFindAbility = this.GetAbility<PathFindAbility>();

        Animal animal = this.GetComponent<Animal>();

        AllyAbility ally = animal.GetAbility<AllyAbility>();
        ally.ForceStart();
        // Binding is skipped when the scene has no Player.
        if (Player.Instance != null)
        {
            ally.SetAlly(Player.Instance);
        }

        health = this.GetAbility<Health>();            
    }

    void CreateMark()
    {
    }

    protected override void Update()
    {
        base.Update();
        
        // The direction is turned from world into local space, and its x and z become the move
        // vector's x and y; straight ahead gives (0, 1).
        Vector3 v = transform.InverseTransformDirection(pathFindAbility.moveDirection);
        moveAbility.moveDirection = new Vector3(v.x, v.z);

        // Facing the target happens only when enabled, once the target is reached and while health
        // is above zero.
        if (mustLookOnTarget && pathFindAbility.TargetReached && health.Value > 0)
        {
            transform.LookAt(pathFindAbility.target.position.XZ(transform.position));
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
    }

    private static void StartBehavior()
    {
    }
}
