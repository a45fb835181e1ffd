// Stand-in for UIGrid (NGUI): lays its active children out in cells.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public enum Arrangement
	{
		Horizontal,
		Vertical,
	}

	public Arrangement arrangement = Arrangement.Horizontal;
	/// <summary>
	/// Cells per line; 0 puts every child on one line.
	/// </summary>
	public int maxPerLine;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	/// <summary>
	/// Sort the children by name (when onCustomSort is not set).
	/// </summary>
	public bool sorting;
	public bool repositionNow;

	public Comparison<Transform> onCustomSort;
	public Action onReposition;

	void Update()
	{
		if (repositionNow)
		{
			repositionNow = false;
			Reposition();
		}
	}

	/// <summary>
	/// The active children, in the order Reposition places them.
	/// </summary>
	public List<Transform> GetChildList()
	{
		List<Transform> list = new List<Transform>();
		Transform t = transform;
		for (int i = 0; i < t.childCount; i++)
		{
			Transform child = t.GetChild(i);
			if (child.gameObject.activeSelf)
			{
				list.Add(child);
			}
		}
		if (onCustomSort != null)
		{
			Sort(list, onCustomSort);
		}
		else if (sorting)
		{
			Sort(list, (a, b) => string.CompareOrdinal(a.name, b.name));
		}
		return list;
	}

	public Transform GetChild(int index)
	{
		List<Transform> list = GetChildList();
		return index >= 0 && index < list.Count ? list[index] : null;
	}

	public void Reposition()
	{
		List<Transform> list = GetChildList();
		for (int i = 0; i < list.Count; i++)
		{
			int along = maxPerLine > 0 ? i % maxPerLine : i;
			int line = maxPerLine > 0 ? i / maxPerLine : 0;
			int x = arrangement == Arrangement.Horizontal ? along : line;
			int y = arrangement == Arrangement.Horizontal ? line : along;
			Transform t = list[i];
			t.localPosition = new Vector3(cellWidth * x, cellHeight * -y, t.localPosition.z);
		}
		if (onReposition != null)
		{
			onReposition();
		}
	}

	// A stable sort, so children that compare equal keep their hierarchy order.
	static void Sort(List<Transform> list, Comparison<Transform> comparison)
	{
		List<KeyValuePair<int, Transform>> keyed = new List<KeyValuePair<int, Transform>>();
		for (int i = 0; i < list.Count; i++)
		{
			keyed.Add(new KeyValuePair<int, Transform>(i, list[i]));
		}
		keyed.Sort((a, b) =>
		{
			int c = comparison(a.Value, b.Value);
			return c != 0 ? c : a.Key.CompareTo(b.Key);
		});
		for (int i = 0; i < keyed.Count; i++)
		{
			list[i] = keyed[i].Value;
		}
	}
}
