/*
 * Store screen that shows the player's cash and coin balances and lets the player drag to rotate a
 * character held by CStoreManager. OnStart looks up the store manager and fills both labels from
 * the user data, and the Set methods let other code overwrite those labels later. Once
 * CharacterPanelClicked turns rotation on, each game update passes that frame's mouse movement to
 * the manager until the click is released.
 */
using LORROTEC;
using UnityEngine;

public class CStorePage : CNguiPage
{
    public INGUIStoreStateCallBack m_INGUIStoreStateCallBack;

    public CStoreManager m_storeManager;

    public UILabel m_CashLabel;
    public UILabel m_CoinLabel;
    bool m_bCharacterRotationActive = false;
    
    protected override void OnStart(){
        base.OnStart();

        m_storeManager = LORROTEC.CGameManager.GetInstance<CStoreManager>();
        // Without a store manager the balance labels are left as they are, and only a log line
        // records the problem.
        if (m_storeManager != null){
            CUserData l_UserData = CGameFSM.GameFSM.GetUserData();
            m_CashLabel.text = l_UserData.Cash.ToString();
            m_CoinLabel.text = l_UserData.Coins.ToString();           
        }
        else{
            CLog.Add("StoreManager is NULL");
        }
        
    }

    public void SetHardCurrency(string a_hardCurrency)
    {
        m_CashLabel.text = a_hardCurrency;
    }

    public void SetSoftCurrency(string a_softCurrency)
    {
        m_CoinLabel.text = a_softCurrency;
    }

    public void OnBackButtonClick(){
        if (m_INGUIStoreStateCallBack != null){
            m_INGUIStoreStateCallBack.OnBackButtonClick();
        }
    }

    public void OnAddCashBtnClicked() {
    }

    public void OnAddCoinBtnClicked(){
    }

    protected override void OnGameUpdate(float a_fDeltaTime){
        base.OnGameUpdate(a_fDeltaTime);
        if (m_bCharacterRotationActive){
            // Releasing the click ends rotation in that frame without rotating again.
            if (CGameInputManager.GetInputManagerInstance().IsClickNewlyReleasedWithoutUseUp()){
                m_bCharacterRotationActive = false;
            }
            else if (m_storeManager != null){
                m_storeManager.RotateCharacter(CGameInputManager.GetInputManagerInstance().CurrentFrameMouseChange());
            }
        }
    }
    void CharacterPanelClicked(){
        m_bCharacterRotationActive = true;

    }
	
}
