/// <summary>
/// Three log group identifiers, numbered implicitly zero, one and two.
/// </summary>
public enum E_LogGroup { 
	Ralbenor, 
	Brareto, 
	RalbenorDebug
}
