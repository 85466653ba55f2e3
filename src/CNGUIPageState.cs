/*
 * Base for the menu page states. It keeps one page handler prefab per state, instantiated from
 * Resources by screen name and destroyed on demand. Subclasses call CreatePrefab from OnEnter and
 * DestroyPrefab from OnExit.
 */
using UnityEngine;
using LORROTEC;


public class CNGUIPageState : CMatchState
{
    public CNGUIPageState()
    { }

    /// <summary>
    /// Holds the instance from the last CreatePrefab call; null before that and after
    /// DestroyPrefab.
    /// </summary>
    public GameObject m_PageHandler;

    // listing all screen names for loading clone prefabs with resource manager
    public enum ENGUIPHScreen
    {
        NGUIPHSplashScreen,
        NGUIPHLoading,
        NGUIPHRecommendationEngineAd,
        NGUIPHDailyBonus,
        NGUIPHMainMenu,
        NGUIPHBuyConfirmation,
        NGUIPHLeaderBoard,
        NGUIPHLevelUp,
        NGUIPHLoadout,
        NGUIPHChallengeInbox,
        NGUIPHErrorPopUp,
        NGUIPHFriendSelection,
        NGUIPHWinLoose,
        NGUIPHTarget,
        NGUIPHStore,
        NGUIPHScore,
        NGUIPHSettings,
        NGUIPHSinglePlayerResultPane,
        NGUIPHProfileCard,
        NGUIPHPauseMenu,
        NGUIPHObjective,
        NGUIPHMatchMaking,
        NGUIPHNotEnoughMoney,
        NGUIPHNetworkOnOff,
        BackgroundScreen,
        NGUIPHSendChallenge,
        NGUIPHSinglePlayerObjectiveScreen,
        NGUIPHCredits,
        NGUIPHFacebookScreen,
        NGUIPHSplashLoader,
        NGUIPHTermsConditionScreen,
        SuperStarScene
    }

    public override void checkForOpponentEquipItem(COpponentStoreData a_opponentStoreData)
    {
        base.checkForOpponentEquipItem(a_opponentStoreData);
    }



    public void CreatePrefab(ENGUIPHScreen a_screenName)
    {

        // Enum member names double as prefab names, so NGUIPHObjective loads
        // PageHandlers/NGUIPHObjective; renaming a member changes which prefab is loaded.
        string prefabPath = "PageHandlers/" + a_screenName.ToString();

        m_PageHandler = (GameObject)GameObject.Instantiate(Resources.Load(prefabPath));

        if (m_PageHandler != null)
        {
            // Assigning parent keeps the world transform, so the local scale is reset to 1
            // afterwards to fit the UI panel.
            m_PageHandler.transform.parent = GameUIManager.m_UiPanelTransform;
            m_PageHandler.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        }
        else
        {
            CLog.Add("Screen Creation by prefab is NULL" + prefabPath);
        }

    }

    public void DestroyPrefab()
    {
        if (m_PageHandler != null)
        {
            GameObject.Destroy(m_PageHandler);
            // Nulling the field makes a second call a no-op.
            m_PageHandler = null;
        }
    }
}
