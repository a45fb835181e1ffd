/// <summary>
/// Four animation controller identifiers with explicit values from zero through three.
/// </summary>
public enum AnimCtrlID { 
	MaleCtrl = 0, 
	FeMaleCtrl=1, 
	ZombieCtrl=2, 
	OldMan=3 
}
