/// <summary>
/// Item rarity tiers valued in steps of ten; None is zero.
/// </summary>
public enum ItemRarity {
  None = 0,
  Common = 10,
  Rare = 20,
  Legendary = 30
}
