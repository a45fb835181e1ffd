using System;
using UnityEngine;

/// <summary>
/// Base of the cards a window lists: the card's icon, and onClick, which hands the card itself on
/// when NGUI sends OnClick to it.
/// </summary>
public class uiItem<T> : MonoBehaviourExt where T : uiItem<T>
{
	public UITexture Icon;
	public event Action<T> onClick;

	void OnClick()
	{
		if (onClick != null)
			onClick((T)this);
	}
}
