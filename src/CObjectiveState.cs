/*
 * Match state whose only addition is removing the objective page from the UI manager after the
 * base exit runs.
 */
using UnityEngine;
using LORROTEC;

public class CObjectiveState : CMatchState
{    
    public CObjectiveState()
        : base()
    { 
    }

    public override void OnEnter()
    {
        base.OnEnter();
    }

    public override void SetupUI()
    {
        base.SetupUI();
    }

    public override void OnExit()
    {
        base.OnExit();
        m_GameUIManager.RemoveObjectivePage();
    }

}
