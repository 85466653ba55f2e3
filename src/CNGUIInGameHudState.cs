/// <summary>
/// Page state with no behaviour beyond its base class.
/// </summary>
public class CNGUIInGameHudState : CNGUIPageState
{
    public CNGUIInGameHudState()
    {
    }
}
