/// <summary>
/// One in-app offer as the server's GetCash call lists it; every value arrives as text.
/// </summary>
public class CServerInAppResponseData
{
    /// <summary>
    /// Product id of the offer, e.g. "90001".
    /// </summary>
    public string id;

    /// <summary>
    /// Diamond balls the offer gives.
    /// </summary>
    public string cash;

    /// <summary>
    /// Bonus of the offer, in percent.
    /// </summary>
    public string free_cash;

    /// <summary>
    /// Price in US dollars.
    /// </summary>
    public string usd;

    public string coins;

    public string ct;

    public string ItemName;
}
