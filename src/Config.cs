/// <summary>
/// Holds one constant: the base server address, ending in a slash, for passive item images.
/// </summary>
public static class Config {
	public const string PassiveItems_serverUrl = "https://www.game.example/img/passiveitems/";
}
