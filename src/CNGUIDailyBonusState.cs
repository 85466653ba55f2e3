/*
 * Shows the daily bonus page. The prefab is built on entry and destroyed on exit, and this state
 * registers as the page's callback when the page is found. Back only hides the page and does not
 * change state.
 */
using UnityEngine;
using LORROTEC;

public class CNGUIDailyBonusState : CNGUIPageState , INGUIDailyBonusStateCallBack {
	GameObject m_dailybonusScreen;
	public override void OnEnter() {
		base.OnEnter();
		
		CreatePrefab(ENGUIPHScreen.NGUIPHDailyBonus);
	}


    public override void GameUpdate(float a_fDeltaTime)
    {
        base.GameUpdate(a_fDeltaTime);
    }

	public override void OnExit(){
		DestroyPrefab();
		base.OnExit();
	}

    public override void AddAllPagesToUIManagerList()
    {
        base.AddAllPagesToUIManagerList();
        if (GameUIManager != null)
        {
            
            GameUIManager.ShowDailyBonusPage();
            CDailyBonusPage l_dailyBonusPage = (CDailyBonusPage)GameUIManager.GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.DailyBonus);
			// Unlike the other page states, a missing page is tolerated here.
			if(l_dailyBonusPage != null){
	            l_dailyBonusPage.m_INGUIDailyBonusStateCallBack = this;
			}
        }
    }

    public void OnBackButtonClicked()
    {
        SoundManager.PlayDefaultMenuButtonSound();
        GameUIManager.HideDailyBonusPage();
    }

    public override void DeviceBackButtonPressed()
    {
        base.DeviceBackButtonPressed();

        if (GameUIManager.GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.ErrorPopUp))
        {
            SuperstarGameFSM.ErrorPopupOk();
        }
        else
        {
            // The result is ignored and OnBackButtonClicked is never called here. The daily bonus
            // page is not one of the pages CloseAdditiveScene checks, so with nothing additive
            // open the press only logs.
            CloseAdditiveScene();
        }
    }

}
