/*
 * Mirrors project settings as compile-time constants: sorting layer IDs, input axis names, scene
 * build indices, layer indices with matching bit masks, and tag strings. As consts, their values
 * are copied into calling code at compile time. They must be edited here whenever the settings
 * change, or name lookups and layer tests will not match the project.
 */
namespace UnityConstants {
	#region sorting_layers
	/// <summary>
	/// Only the Default sorting layer is listed, with ID zero.
	/// </summary>
	public static class SortingLayers {
		public const int Default = 0;
	}
	#endregion
	#region axes
	/// <summary>
	/// Axis names as passed to Input.GetAxis or Input.GetButton. Spelling and spaces must match the
	/// Input Manager entries exactly; for example, Mouse_X holds the name with a space.
	/// </summary>
	public static class Axes {
		public const string Horizontal = "Horizontal";
		public const string Vertical = "Vertical";
		public const string Fire1 = "Fire1";
		public const string Fire2 = "Fire2";
		public const string Fire3 = "Fire3";
		public const string Jump = "Jump";
		public const string Mouse_X = "Mouse X";
		public const string Mouse_Y = "Mouse Y";
		public const string Mouse_ScrollWheel = "Mouse ScrollWheel";
		public const string Submit = "Submit";
		public const string Cancel = "Cancel";
	}
	#endregion
	#region scenes
	/// <summary>
	/// Scene build indices in build settings order, with start first.
	/// </summary>
	public static class Scenes {
		public const int start = 0;
		public const int empty = 1;
	}
	#endregion
	#region layers
	/// <summary>
	/// Layer indices range from 0 to 31. Numbers without a constant, such as 3, 6, 7 and 17 to 19,
	/// have no entry here.
	/// </summary>
	public static class Layers {
		public const int Default = 0;
		public const int TransparentFX = 1;
		public const int Ignore_Raycast = 2;
		public const int Water = 4;
		public const int UI = 5;
		public const int MouseHitTest = 8;
		public const int ShopPlayer = 9;
		public const int MouseIgnore = 10;
		public const int Winter = 11;
		public const int X_mas = 12;
		public const int Halloween = 13;
		public const int Base = 14;
		public const int Terrain = 15;
		public const int NoDynamicLight = 16;
		public const int NGUI = 20;
		public const int Panorama = 21;
		public const int barierka = 24;
		public const int spray_logo = 25;
		public const int trees = 26;
		public const int bar_DES = 27;
		public const int walki_in_bar = 28;
		public const int bilbords_flags = 29;
		public const int stadiony_front = 30;
		public const int CombatText = 31;

		/// <summary>
		/// Each mask sets the single bit at its layer's index, for use in layer mask arguments such
		/// as raycast masks. Combine several with |; for example, TerrainMask | BaseMask is 0xC000.
		/// </summary>
		public const int DefaultMask = 1 << 0;
		public const int TransparentFXMask = 1 << 1;
		public const int Ignore_RaycastMask = 1 << 2;
		public const int WaterMask = 1 << 4;
		public const int UIMask = 1 << 5;
		public const int MouseHitTestMask = 1 << 8;
		public const int ShopPlayerMask = 1 << 9;
		public const int MouseIgnoreMask = 1 << 10;
		public const int WinterMask = 1 << 11;
		public const int X_masMask = 1 << 12;
		public const int HalloweenMask = 1 << 13;
		public const int BaseMask = 1 << 14;
		public const int TerrainMask = 1 << 15;
		public const int NoDynamicLightMask = 1 << 16;
		public const int NGUIMask = 1 << 20;
		public const int PanoramaMask = 1 << 21;
		public const int barierkaMask = 1 << 24;
		public const int spray_logoMask = 1 << 25;
		public const int treesMask = 1 << 26;
		public const int bar_DESMask = 1 << 27;
		public const int walki_in_barMask = 1 << 28;
		public const int bilbords_flagsMask = 1 << 29;
		public const int stadiony_frontMask = 1 << 30;
		/// <summary>
		/// Bit 31 is the sign bit of int, so this mask equals int.MinValue, a negative number. It
		/// still selects layer 31 when used as a mask.
		/// </summary>
		public const int CombatTextMask = 1 << 31;
	}
	#endregion
	#region tags
	/// <summary>
	/// Tag strings for CompareTag and FindGameObjectsWithTag. Each must match a tag defined in the
	/// project, including case, as in UnWalkAble.
	/// </summary>
	public static class Tags {
		public const string Untagged = "Untagged";
		public const string Respawn = "Respawn";
		public const string Finish = "Finish";
		public const string EditorOnly = "EditorOnly";
		public const string MainCamera = "MainCamera";
		public const string Player = "Player";
		public const string GameController = "GameController";
		public const string Terrain = "Terrain";
		public const string Buildings = "Buildings";
		public const string CordPoints = "CordPoints";
		public const string DestroyObjects = "DestroyObjects";
		public const string DragObjects = "DragObjects";
		public const string GameObjects = "GameObjects";
		public const string SkrzynkaObjects = "SkrzynkaObjects";
		public const string FlagObjects = "FlagObjects";
		public const string Spray = "Spray";
		public const string Ignore = "Ignore";
		public const string DopAtak = "DopAtak";
		public const string DopPancerz = "DopPancerz";
		public const string DopZdrowie = "DopZdrowie";
		public const string Tokeny = "Tokeny";
		public const string TokenyGold = "TokenyGold";
		public const string Crate = "Crate";
		public const string Flag = "Flag";
		public const string Base = "Base";
		public const string iGUI = "iGUI";
		public const string Roads = "Roads";
		public const string Loot = "Loot";
		public const string Buildings2 = "Buildings2";
		public const string RedScreen2 = "RedScreen2";
		public const string Bar = "Bar";
		public const string Fighter = "Fighter";
		public const string WorldEnter = "WorldEnter";
		public const string ThrowObject = "ThrowObject";
		public const string Flara = "Flara";
		public const string Cursor = "Cursor";
		public const string Dach = "Dach";
		public const string Snieg = "Snieg";
		public const string UnWalkAble = "UnWalkAble";
		public const string PhysicsObjects = "PhysicsObjects";
		public const string BallWalls = "BallWalls";
		public const string Triggers = "Triggers";
		public const string NoHighlighting = "NoHighlighting";
		public const string PhysicsUnWalkAble = "PhysicsUnWalkAble";
	}
	#endregion
}
