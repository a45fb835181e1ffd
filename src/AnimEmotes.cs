/*
 * Holds an emote's name, animation clips, an own-only visibility flag and Tokeny.
 */
using System.Collections.Generic;
using UnityEngine;

public class AnimEmotes : ScriptableObject
{
	public string Name;
	public List<AnimationClip> Clips;
	public bool CanSeeOnlyWhenOwn = true;
	public int Tokeny = 10000;
}
