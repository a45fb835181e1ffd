using UnityEngine;

/// <summary>
/// A category button of the passive-items menu: shows the category's translated name, and its
/// Selected mark while that category is the one listed.
/// </summary>
public class uiPassiveCategory : uiItem<uiPassiveCategory>
{
	public UILabel uilNazwa;
	public Transform Selected;
	[HideInInspector] public ItemCategory Category;
	private bool _isSelected;

	public bool isSelected {
		get { return _isSelected; }
		set {
			_isSelected = value;
			if(Selected != null) Selected.SetActive(value);
		}
	}

	public void Set(ItemCategory category)
	{
		Category = category;
		if(uilNazwa) uilNazwa.text = TranslateIT(category.ToString());
	}
}
