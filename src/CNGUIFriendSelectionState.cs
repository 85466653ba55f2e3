/*
 * Runs the opponent picker for a custom challenge. After the prefab is built,
 * AddAllPagesToUIManagerList shows the friend list page, registers this state as its callback and
 * asks the game FSM for the rival list. The three tab handlers refresh the list from different
 * sources. OnRecordSelected turns an index in the chosen list into opponent data, stores it on the
 * game FSM, requests that opponent's store data and moves on to the objective state. The Facebook
 * tab first goes through an internet check, whose callback picks a guest sign-in, a Facebook login
 * or init, or the Facebook screen state.
 */
using System.Collections.Generic;
using LORROTEC;
using UnityEngine;

public class CNGUIFriendSelectionState : CNGUIPageState, INGUIFriendSelectionStateCallBack
{
    private GameObject m_friendselectionScreen;

    public CNGUIFriendSelectionState()
    {
    }

    public override void OnEnter()
    {
        base.OnEnter();

        CreatePrefab(ENGUIPHScreen.NGUIPHFriendSelection);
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
            //Must Add in sequence wise
            GameUIManager.ShowFriendSelectionPage();            
            CFriendSelectionPage temp = (CFriendSelectionPage)GameUIManager.GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.FriendsList);
            temp.m_INGUIFriendSelectionStateCallBack = this;

            CLog.Add("calling RivalList...");
            // Tab colours are set before the rival list request, so the page opens on the rival
            // list.
            temp.OnChangeTabColor();
            SuperstarGameFSM.GetRivalList();
        }
    }

    public void OnBackButtonClicked()
    {
        SoundManager.BackButtonSound();
        GameUIManager.HideFriendSelectionPage();
        // Going back still sets the challenge mode to Create and requests the world player for the
        // opponent already stored on the game FSM, then opens the objective state.
        CGameFSM.GameFSM.m_currentChallengeMode = CGameFSM.CurrentChallengeMode.Create;
        CGameFSM.GameFSM.GetWorldPlayer(CGameFSM.GameFSM.GetOpponentData().iID);
        TransitionTo(CGameState.StateEvents.NGUIObjective);
    }

    public override void DeviceBackButtonPressed()
    {
        base.DeviceBackButtonPressed();

        if (GameUIManager.GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.ErrorPopUp))
        {
            SuperstarGameFSM.ErrorPopupOk();
            return;
        }

        if (CloseAdditiveScene())
            return;

        // Back is ignored while the page reports it is loading; a missing page is logged and
        // treated as a plain back press.
        CFriendSelectionPage temp = (CFriendSelectionPage)GameUIManager.GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.FriendsList);
        if(temp != null)
        {            
            if (temp.m_loading)
                return;
            else
                OnBackButtonClicked();
        }
        else
        {
            CLog.Add("Friend list page is null!");
            OnBackButtonClicked();
        }
    }

    /// <summary>
    /// a_recordID must be a valid index in the list that matches a_friendtype, or the list indexer
    /// throws. For HitOutFriends four fields are copied into a new COpponentData; for world and
    /// Facebook friends the list's own entry is used. Any other type keeps the newly constructed
    /// COpponentData.
    /// </summary>
    public void OnRecordSelected(int a_recordID, CGameFSM.ECustomFriendstype a_friendtype)
    {
        CLog.Add("CNGUIFriendSelectionState :: OnPlayButtonClicked ........................................... " + a_recordID + " -- " + a_friendtype);
        SoundManager.PlayDefaultSecondaryMenuButtonSound();
        CGameUIManager temp = CGameManager.GetInstance<CGameUIManager>();
        COpponentData opponentData = new COpponentData();
        if (a_friendtype == CGameFSM.ECustomFriendstype.HitOutFriends)
        {
            List<CRivalFriendsData> rivalFriendsList = CGameFSM.GameFSM.GetRivalFriendsList();
            CRivalFriendsData rfd = rivalFriendsList[a_recordID];
            opponentData.iID = rfd.iId;
            opponentData.strFBId = rfd.strFBId;
            opponentData.strName = rfd.strName;
            opponentData.iXP = rfd.iXp;
        }
        else if (a_friendtype == CGameFSM.ECustomFriendstype.WorldFriends)
        {
            List<COpponentData> worldList = CGameFSM.GameFSM.GetWorldBulkList();
            opponentData = worldList[a_recordID];
        }
        else if (a_friendtype == CGameFSM.ECustomFriendstype.FbFriends)
        {
            List<COpponentData> fbFriend = CGameFSM.GameFSM.GetFacebookFriendsList();
            opponentData = fbFriend[a_recordID];
        }

        CLog.Add("Rival :: ID: " + opponentData.iID + ", Name: " + opponentData.strName);

        // The opponent is stored before the store-data request for its iID and before the
        // transition.
        CGameFSM.GameFSM.SetOpponentData(opponentData);

        CGameFSM.GameFSM.m_currentChallengeMode = CGameFSM.CurrentChallengeMode.Create;
        CGameFSM.GameFSM.GetOpponentStoreData(opponentData.iID);
        temp.HideFriendSelectionPage();
        TransitionTo(CGameState.StateEvents.NGUIObjective);
    }

    public void OnHitOutFriendsClick()
    {
        SoundManager.PlayDefaultMenuButtonSound();
        SuperstarGameFSM.GetRivalList();
    }

    public void OnFbFriendsClick()
    {
        SoundManager.PlayDefaultMenuButtonSound();
        CheckInternetAvailability();
    }

    public void OnWorldFriendsClick()
    {
        SoundManager.PlayDefaultMenuButtonSound();
        SuperstarGameFSM.GetWorldBulk(20);
    }

    public override void IsInternetAvailableCallBack(bool a_isInternetAvailable)
    {
        base.IsInternetAvailableCallBack(a_isInternetAvailable);

        // A UserID of 0 is handled before the internet result:
        // m_callBackToFacebookLoginCustomMatchPage is set and SetGuestUser is called, even with no
        // connection.
        if (SuperstarGameFSM.UserID == 0)
        {
            SuperstarGameFSM.m_callBackToFacebookLoginCustomMatchPage = true;
            SuperstarGameFSM.SetGuestUser();
        }
        else
        {
            if (a_isInternetAvailable)
            {
                // When that PlayerPrefs key exists, the CustomMatch category is set and Facebook
                // login or init runs from here. Without it, the category becomes FbFriendSelection
                // and the Facebook screen state is opened instead.
                if (PlayerPrefs.HasKey("20DiamondBallsDileKa"))
                {
                    SuperstarGameFSM.SetCurrentFacebookCategoryToLoad(CFBManager.EFacebookCategory.CustomMatch);
                    if (!PlayerPrefs.HasKey("FacebookAccessToken"))
                    {
                        SuperstarGameFSM.m_fbManager.FBLogin();
                    }
                    else
                    {
                        SuperstarGameFSM.m_fbManager.FBInit();
                    }
                }
                else
                {
                    SuperstarGameFSM.SetCurrentFacebookCategoryToLoad(CFBManager.EFacebookCategory.FbFriendSelection);
                    GameUIManager.HideFriendSelectionPage();
                    TransitionTo (CGameState.StateEvents.NGUIFacebookScreen);
                }
            }
            else
            {
                // With no connection the error popup is shown and the page stays open.
                SuperstarGameFSM.ShowErrorPopup(true);
            }
        }
    }
}
