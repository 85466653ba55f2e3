/*
 * Shows the error popup as its own state. Entry builds the prefab and exit destroys it. When pages
 * are added, the popup is shown additively and this state becomes its callback.
 */
using LORROTEC;
using UnityEngine;


public class CNGUIErrorPopupState : CNGUIPageState, INGUIErrorPopupStateCallBack
{
	
	GameObject m_errorpopupScreen;
    public override void OnEnter()
    {
        base.OnEnter();

		CreatePrefab(ENGUIPHScreen.NGUIPHErrorPopUp);
    }


    public override void OnExit()
    {
        DestroyPrefab();
        base.OnExit();

    }

    public override void AddAllPagesToUIManagerList()
    {
        base.AddAllPagesToUIManagerList();
        if (GameUIManager != null)
        {
            // This uses the additive show, so the popup appears over the pages already open. The
            // cast assumes it is then found in the active list.
            GameUIManager.ShowAdditiveErrorPopupPage();
            CErrorPopupPage l_ErrorPopupPage = (CErrorPopupPage)GameUIManager.GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.ErrorPopUp);
            l_ErrorPopupPage.m_INGUIErrorPopupStateCallBack = this;
			CLog.Add("m here ..................................................................");
        }
    }

}
