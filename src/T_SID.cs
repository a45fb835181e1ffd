/// <summary>
/// Side ids of the world's teams, as the server sends them (0 police, 1 and 2 the two alliances).
/// </summary>
public enum T_SID
{
	T_POLICJA = 0,
	T_SOJ1 = 1,
	T_SOJ2 = 2
}
