/*
 * Destroys its own game object as soon as it wakes; UpdateBalancer does nothing.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class BalancerButton : MonoBehaviour
{
	private void Awake()
	{
		UnityEngine.Object.Destroy(base.gameObject);
	}

	public void UpdateBalancer()
	{
	}
}
