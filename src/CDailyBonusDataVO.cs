/// <summary>
/// One region of the daily bonus wheel: what it gives (type and count), the sprite it shows, the
/// store item id it is recorded under and its weight when the wheel is spun.
/// </summary>
[System.Serializable]
public class CDailyBonusDataVO
{
    /// <summary>
    /// Sprite name of the reward icon.
    /// </summary>
    public string m_SpriteId = string.Empty;

    public int m_Count;

    public CGameData.eDailyBonusType m_BonusType;

    /// <summary>
    /// Store item id sent to the server when the bonus is synced.
    /// </summary>
    public int m_InventoryId;

    /// <summary>
    /// Relative chance of the region when the wheel is spun.
    /// </summary>
    public int m_Percentage;
}
