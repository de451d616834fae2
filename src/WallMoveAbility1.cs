/*
 * Makes an animal crawl over surfaces, with gravity off while the ability is active. Each Move
 * drains endurance and turns the body toward a surface found ahead, below, or by a widening sweep
 * of bent raycasts. Update copies all three input axes into moveDirection every frame. LerpRotate
 * shows a fall button on surfaces steeper than fallOffButtonShowAngle. FallOff runs a coroutine
 * that turns gravity on and corrects the body's angles each frame while falling is set. Any
 * ongoing collision contact clears falling, stops that coroutine and turns gravity off again.
 */
using System.Collections;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class WallMoveAbility1 : MoveAbility
{
    public float raycastLength = 1f;

    public float animalRadius = 0.01f;

    public LayerMask raycastMask;

    public float enduranceDecrease = 1f;

    public GameObject buttonFall;

    public float fallOffButtonShowAngle = 45f;

    private bool falling;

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
        // The Height axis becomes moveDirection.z.
        this.moveDirection = new Vector3(CrossPlatformInputManager.GetAxis("Horizontal"), CrossPlatformInputManager.GetAxis("Vertical"), CrossPlatformInputManager.GetAxis("Height"));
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
        // Priority is ahead, then below, then the sweep, so a wall in front wins.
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
        // defaults 1 and 0.01 the loop never runs.
        for (float length = this.raycastLength; length < 1f; length += this.animalRadius * 4f)
        {
            if (raycastHit.collider != null)
            {
                break;
            }
            // While nothing is hit, the ray bends in 0.2 steps from straight down toward backward
            // along forward; the bent direction carries into the next length.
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
        else if (Physics.SphereCast(ray, 100f, out raycastHit, 100f, this.raycastMask))
        {
            // Reached when the sweep finds nothing: a sphere cast of radius 100 and range 100
            // along the last ray direction.
            this.LerpRotate(raycastHit);
        }
    }

    private void LerpRotate(RaycastHit raycastHit)
    {
        // At 60 fps, up moves about 13% toward the normal (8/60) and forward about 20% (12/60);
        // Lerp clamps values above 1.
        Vector3 upwards = Vector3.Lerp(this.animal.transform.up, raycastHit.normal, Time.deltaTime * 8f);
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
            // Only the button changes here; gravity stays as UpdateState or the fall logic set it.
            if (angle > this.fallOffButtonShowAngle)
            {
                this.buttonFall.SetActive(true);
            }
            else
            {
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

    private void OnCollisionStay(Collision col)
    {
        // Runs on every physics step with any contact, falling or not, so gravity is forced off
        // whenever the body touches something.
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
        // Loops until a collision clears falling, which also stops this coroutine.
        while (this.falling)
        {
            this.animal.transform.eulerAngles = this.animal.transform.eulerAngles.YZ();
            yield return 0;
        }
        this.animal.rb.useGravity = false;
    }
}
