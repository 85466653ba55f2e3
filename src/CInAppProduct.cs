using System;

/// <summary>
/// One row of the in-app purchase list, built from a server offer by
/// CInAppManager.AddIntoProductIDList.
/// </summary>
public class CInAppProduct
{
    public string m_strProductId = string.Empty;

    /// <summary>
    /// Diamond balls the product gives.
    /// </summary>
    public string m_strCash = string.Empty;

    public string m_strDescription = string.Empty;

    /// <summary>
    /// Price in US dollars, as the server sends it.
    /// </summary>
    public string m_strPrice = string.Empty;

    public string m_strTitle = string.Empty;

    /// <summary>
    /// Bonus in percent, shown as "n% BONUS".
    /// </summary>
    public string m_strBonus = string.Empty;

    public string ProductId
    {
        get { return m_strProductId; }
    }

    /// <summary>
    /// Button text: the dollar price, e.g. "$0.99".
    /// </summary>
    public string Price
    {
        get { return "$" + m_strPrice; }
    }

    /// <summary>
    /// Diamond balls as a number; 0 when the server sent none or no number.
    /// </summary>
    public int GameCash
    {
        get
        {
            int l_iCash;
            if (int.TryParse(m_strCash, out l_iCash))
            {
                return l_iCash;
            }
            return 0;
        }
    }

    public string Bonus
    {
        get { return m_strBonus; }
    }
}
