using System;
using UnityEngine;

[Serializable]
public class Customizable
{
    public int price;

    public bool bought;

    /// <summary>
    /// Shown while this entry is worn.
    /// </summary>
    public GameObject item;
}
