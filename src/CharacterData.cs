/*
 * Character asset: name, animation clips and health, which defaults to 100.
 */
using System.Collections.Generic;
using UnityEngine;

public class CharacterData : ScriptableObject
{
	public string Name;
	public List<AnimationClip> animationClips;
	public int Health = 100;
}
