/// <summary>
/// Time unit choices from Ticks up to Days, in increasing size, numbered from zero.
/// </summary>
public enum TimeTypes {
	Ticks,
	Milliseconds,
	Seconds,
	Minutes,
	Hours,
	Days
}
