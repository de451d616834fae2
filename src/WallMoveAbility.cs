/*
 * Lets an animal crawl over walls by turning it toward surfaces found by raycasts, with gravity
 * off while the ability is active. Update reads input into moveDirection and tests for ground
 * below. Move drains endurance and aligns the body through LerpRotate to the surface ahead, below,
 * or found by a widening sweep. LerpRotate also shows a fall button on steep surfaces. FallOff
 * starts a coroutine that turns gravity on until the landing raycast hits; StopFall then ends the
 * fall and turns gravity off. The falling flag, shared by all of these, stops surface alignment
 * while it is set.
 */
using System.Collections;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class WallMoveAbility : MoveAbility
{
    public float raycastLength = 1f;

    public float animalRadius = 0.01f;

    public LayerMask raycastMask;

    public float enduranceDecrease = 1f;

    public GameObject buttonFall;

    public float fallOffButtonShowAngle = 45f;

    public LayerMask raycastLandingMask;

    public float raycastLengthForLandOn = 0.5f;

    [SerializeField]
    private bool falling;

    [SerializeField]
    private bool isGrounded;

    private Coroutine fallCoroutine;

    private Endurance endurance;

    protected override void Start()
    {
        base.Start();
        this.endurance = base.GetAbility<Endurance>();
    }

    protected override void UpdateState()
    {
        base.UpdateState();
        // Gravity is off exactly while the ability is active, so the body stays on walls.
        this.animal.rb.useGravity = !this.active;
    }

    protected override void Update()
    {
        base.Update();
        Vector3 input = new Vector3(CrossPlatformInputManager.GetAxis("Horizontal"), CrossPlatformInputManager.GetAxis("Vertical"), CrossPlatformInputManager.GetAxis("Height"));
        // Only x and y come from input; z keeps its previous value and the Height axis does not
        // reach moveDirection.
        this.moveDirection = new Vector3(input.x, input.y, this.moveDirection.z);
        // Cast from 0.2 units above the position along the animal's local down, for
        // raycastLengthForLandOn (0.5 by default).
        Ray ray = new Ray(this.animal.transform.position + Vector3.up * 0.2f, -this.animal.transform.up);
        RaycastHit raycastHit;
        this.isGrounded = Physics.Raycast(ray, out raycastHit, this.raycastLengthForLandOn, this.raycastLandingMask);
        Debug.DrawRay(this.animal.transform.position + Vector3.up * 0.2f, -this.animal.transform.up * this.raycastLengthForLandOn);
        // Landing during a fall ends it.
        if (this.falling && this.isGrounded)
        {
            this.StopFall();
        }
    }

    protected override void Move()
    {
        base.Move();
        if (this.falling)
        {
            // While falling, no endurance is drained and no reorientation happens.
            return;
        }
        if (this.endurance != null)
        {
            // Drain per call is enduranceDecrease × refreshTime; with 1 and 0.1 that is 0.1.
            this.endurance.Value -= this.enduranceDecrease * this.refreshTime;
        }
        Ray downRay = new Ray(base.transform.position, base.transform.up * -1f);
        RaycastHit downHit;
        bool hitBelow = Physics.Raycast(downRay, out downHit, this.raycastLength, this.raycastMask);
        // Negative y input probes behind the body instead of ahead.
        float sign = (this.moveDirection.y < 0f) ? -1f : 1f;
        Ray aheadRay = new Ray(base.transform.position, base.transform.forward * sign);
        RaycastHit aheadHit;
        bool hitAhead = Physics.Raycast(aheadRay, out aheadHit, this.raycastLength, this.raycastMask, QueryTriggerInteraction.Ignore);
        // Priority is ahead, then below, then the sweep, so a wall in front wins and the body
        // turns up it.
        if (hitAhead)
        {
            this.LerpRotate(aheadHit);
        }
        else if (hitBelow)
        {
            this.LerpRotate(downHit);
        }
        else
        {
            this.SideRaycasts((this.moveDirection.y >= 0f) ? 1f : -1f);
        }
    }

    private void SideRaycasts(float direction)
    {
        RaycastHit raycastHit = default(RaycastHit);
        Ray ray = new Ray(base.transform.position, base.transform.up * -1f);
        // The probe grows from raycastLength toward 1 in steps of 4 × animalRadius; with the
        // defaults 1 and 0.01 the loop never runs, and control goes straight to the sphere cast.
        for (float length = this.raycastLength; length < 1f; length += this.animalRadius * 4f)
        {
            if (raycastHit.collider != null)
            {
                break;
            }
            // While nothing is hit, the ray bends in 0.2 steps from straight down toward backward
            // along forward (for direction 1); the bent direction carries over into the next
            // length.
            for (float down = 1f; !Physics.Raycast(ray, out raycastHit, length, this.raycastMask) && down >= 0f; down -= 0.2f)
            {
                Debug.DrawRay(ray.origin, ray.direction);
                ray.direction = base.transform.up * -down + base.transform.forward * (-direction * (1f - down));
            }
        }
        if (raycastHit.collider != null)
        {
            this.LerpRotate(raycastHit);
        }
        else if (Physics.SphereCast(ray, 5f, out raycastHit, 5f, this.raycastMask))
        {
            // Reached when the sweep finds nothing: a sphere cast of radius 5 and range 5 along
            // the last ray direction.
            this.LerpRotate(raycastHit);
        }
    }

    private void LerpRotate(RaycastHit raycastHit)
    {
        // Blend factors scale with frame time: at 60 fps, up moves about 13% toward the normal
        // (8/60) and forward about 20% (12/60); Lerp clamps values above 1.
        Vector3 upwards = Vector3.Lerp(this.animal.transform.up, raycastHit.normal, Time.deltaTime * 8f);
        // Cross(right, normal) gives a forward that lies in the surface plane.
        Vector3 forward = Vector3.Lerp(base.transform.forward, Vector3.Cross(base.transform.right, raycastHit.normal), Time.deltaTime * 12f);
        this.animal.transform.LookAt(this.animal.transform.position + forward, upwards);
        // When the hit is farther than animalRadius, the body is eased toward the surface along
        // its local down.
        if (raycastHit.distance > this.animalRadius)
        {
            this.animal.transform.position = Vector3.Lerp(this.animal.transform.position, this.animal.transform.position - this.animal.transform.up * this.animalRadius, Time.deltaTime * 30f);
        }
        if (this.buttonFall != null)
        {
            float angle = Vector3.Angle(raycastHit.normal, Vector3.up);
            // Surfaces steeper than fallOffButtonShowAngle (45 by default) show the button and
            // hold gravity off; flatter ones hide it and turn gravity on when not grounded.
            if (angle > this.fallOffButtonShowAngle)
            {
                this.animal.rb.useGravity = false;
                this.buttonFall.SetActive(true);
            }
            else
            {
                if (!this.isGrounded)
                {
                    this.animal.rb.useGravity = true;
                }
                this.buttonFall.SetActive(false);
            }
        }
    }

    public void FallOff()
    {
        // The guard keeps a second fall coroutine from starting.
        if (!this.falling)
        {
            this.fallCoroutine = base.StartCoroutine(this.FallCoroutine());
        }
    }

    private void StopFall()
    {
        this.falling = false;
        if (this.fallCoroutine != null)
        {
            base.StopCoroutine(this.fallCoroutine);
        }
        this.animal.rb.useGravity = false;
    }

    private IEnumerator FallCoroutine()
    {
        this.buttonFall.SetActive(false);
        this.falling = true;
        // Lifts the body 0.1 along its up before gravity takes over.
        this.animal.transform.Translate(Vector3.up * 0.1f);
        this.animal.transform.eulerAngles = this.animal.transform.eulerAngles.Y();
        this.animal.rb.useGravity = true;
        // Loops until StopFall, called from Update on landing, clears falling.
        while (this.falling)
        {
            this.animal.transform.eulerAngles = this.animal.transform.eulerAngles.YZ();
            yield return 0;
        }
        this.StopFall();
    }
}
