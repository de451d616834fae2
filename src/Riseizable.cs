/*
 * Its own type name gives RiseAbillity save keys separate from skins.
 */
using System;

[Serializable]
public class Riseizable : Customizable
{
}
