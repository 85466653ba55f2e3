/*
 * On entry this state loads the scene named by m_strLevelToLoad. When pages are added, it shows
 * the changing-variables page and registers itself as that page's callback.
 */
using UnityEngine;
using LORROTEC;

public class CNGUIChangingVariablesState : CNGUIPageState, INGUIChangingVariablesStateCallBack
{

    public override void OnEnter()
    {
        base.OnEnter();
		
        // Unlike the other page states, no prefab is created. The scene load runs after
        // base.OnEnter has completed setup.
        Application.LoadLevel(m_strLevelToLoad);
        
    }


    public override void OnExit()
    {
        base.OnExit();

    }


    public override void AddAllPagesToUIManagerList()
    {
        base.AddAllPagesToUIManagerList();
        if (GameUIManager != null)
        {

            GameUIManager.ShowChangingVariablesPage();
            CChangingVariables l_hangingVariables = (CChangingVariables)GameUIManager.GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.ChangingVariables);
            l_hangingVariables.m_INGUIChangingVariablesStateCallBack = this;
        }
    }
}
