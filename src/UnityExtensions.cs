/*
 * Extension helpers for Transform and MonoBehaviour: bulk child removal, shortcuts to a
 * GameObject's active flag, and a slash-separated path built up through the hierarchy.
 */
using System.Linq;
using System;
using System.Collections.Generic;
using UnityEngine;

public static class UnityExtensions
{
	public static void DestroyChilds(this Transform aParent, params Transform[] ignore) {
		var ignoreList = new List<Transform>(ignore);
		int ChildCnt = aParent.childCount;
		// Children are collected first because DestroyImmediate removes each one at once, which
		// would shift the indices this loop walks.
		var list = new List<Transform>();
		for (int i = 0; i < ChildCnt; i++) {
			Transform child = aParent.GetChild(i);
			if(ignore != null && ignore.Length > 0) {
				if(ignoreList.Contains(child)) continue;
			}
			list.Add(child);
			
		}
		foreach (var c in list) {
			GameObject.DestroyImmediate(c.gameObject);
		}
	}

	public static bool isActive (this Transform aParent)
	{
		return aParent.gameObject.activeSelf;
	}

	public static void SetActive (this Transform aParent, bool Active = true)
	{
		aParent.gameObject.SetActive(Active);
	}

	public static void SetActive (this MonoBehaviour aParent, bool Active = true)
	{
		aParent.gameObject.SetActive(Active);
	}

	public static string GetPath(this Transform current)
	{
		// Recursion ends at a root, so a root named Canvas with a child Panel gives
		// "/Canvas/Panel".
		if (current.parent == null)
			return "/" + current.name;
		return current.parent.GetPath() + "/" + current.name;
	}
}
