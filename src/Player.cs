/*
 * Moves the player's Animal from input: each frame it reads the Horizontal and Vertical axes from
 * the cross-platform input manager and passes them to its MoveAbility as the move direction.
 */
using UnityEngine;

public class Player : Animal
{
    private static Player instance;
    public static Player Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<Player>();
            }
            return instance;
        }
    }

    MoveAbility moveAbility;

    [SerializeField]
    Vector2 joystick;

    new void Awake()
    {
        // A second Player logs a message and leaves the first as Instance, so lookups keep
        // pointing at the original.
        if (instance != null && instance != this)
        {
            Debug.Log("There is more than one player in scene!");
        }
        else
        {
            instance = this;
        }
        base.Awake();
    }

    void Start()
    {
        moveAbility = this.GetAbility<MoveAbility>();
    }

    protected override void Update()
    {
        base.Update();

        joystick = new Vector2(UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis("Horizontal"), UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis("Vertical"));
        moveAbility.moveDirection = joystick;
    }
}
