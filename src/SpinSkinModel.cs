/*
 * Spins its object around its local Y axis at speed degrees per second of unscaled time, so it
 * keeps turning while the game is paused.
 */
using UnityEngine;

public class SpinSkinModel : MonoBehaviour
{
    [SerializeField]
    private float speed = 1f;

    private void Update()
    {
        base.transform.Rotate(new Vector3(0f, Time.unscaledDeltaTime * this.speed, 0f));
    }
}
