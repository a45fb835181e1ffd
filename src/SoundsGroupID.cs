/// <summary>
/// Sound group identifiers; None comes first, so the default value is zero.
/// </summary>
public enum SoundsGroupID {
	None,
	UI,
	SFX,
	Enviro
}
