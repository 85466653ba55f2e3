/// <summary>
/// Match state for the end of a game; its UI setup runs the base setup and then asks the game FSM
/// to add the game end page.
/// </summary>
public class CNGUIGameEndState : CMatchState
{
    public int m_TotalScore;

    public CNGUIGameEndState()
    {
    }

    public override void OnEnter()
    {
        base.OnEnter();
    }

    public override void SetupUI()
    {
        base.SetupUI();
        SuperstarGameFSM.AddGameEndPage();
    }

    public override void OnExit()
    {
        base.OnExit();
    }
}
