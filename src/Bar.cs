using UnityEngine;

/// <summary>
/// The level bar of an upgradable ability.
/// </summary>
public class Bar : MonoBehaviour
{
}
