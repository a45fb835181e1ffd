/// <summary>
/// Item categories with spaced values; None is zero and Other is fifty.
/// </summary>
public enum ItemCategory {
  None = 0,
  Offensive = 10,
  Defensive = 20,
  Skill = 30,
  Other = 50
}
