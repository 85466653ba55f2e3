/*
 * Spawns a tip screen on load and hands it to the game UI manager. Awake first picks and
 * instantiates a prefab from Resources, based on the state machine's tip screen type. It then
 * registers that prefab's CTipScreenPage with CGameUIManager, shows the TipScreen page type and
 * pushes it to z = -400. Finally it removes the page from the manager and destroys the spawned
 * objects. The two page-list methods lazily cast the state machine's current state to CMatchState
 * and forward the call to it.
 */
using UnityEngine;
using LORROTEC;

public class CNGUITipScreenPageHandler : MonoBehaviour {
    public enum ETipScreenType {
        MainMenu = 0,
        InGame,
        Tutorial
    }
    
    private CGameUIManager m_GameUIManager;
    private CMatchState m_PageState;
    private CTipScreenPage npage=null;
    string prefabname;
    private GameObject m_TipScreenPrefab = null;
    
    void Awake(){
    	// Must run before AddPage, since it is what fills npage and m_TipScreenPrefab.
    	SetTipScreenPage();
        if (m_GameUIManager == null) {
            m_GameUIManager = CGameManager.GetInstance<CGameUIManager>();
        }

        if (m_GameUIManager != null) {
            m_GameUIManager.AddPage(npage);
        }
        m_GameUIManager.ShowNGUIPageByType(CNguiPage.ENguiPageType.TipScreen);
        m_GameUIManager.GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.TipScreen).transform.localPosition = new Vector3(0,0,-400);
        if (m_GameUIManager != null) {
            m_GameUIManager.RemovePage(npage);
        }
        DestroyAllExtras();
    }
    private void DestroyAllExtras()
	{
		DestroyImmediate(npage.gameObject);
		DestroyImmediate(m_TipScreenPrefab.gameObject);		
		npage  = null;
		m_TipScreenPrefab = null;
	}
    void OnDestroy()
    {
    	npage  = null;
        m_TipScreenPrefab = null;
    }
    
    void AllPagsAdded() {
        if (m_PageState == null) {
            m_PageState = (CMatchState)CGameFSM.GameFSM.CurrentState;
        }
        m_PageState.AddAllPagesToUIManagerList();
    }

    void AllAdditivePagsAdded(CNguiPage.ENguiPageType a_nguiPageType) {
        if (m_PageState == null) {
            m_PageState = (CMatchState)CGameFSM.GameFSM.CurrentState;
        }
        LORROTEC.CLog.Add("m_PageState for Additive : " + m_PageState);
        m_PageState.AddAllAdditivePagesToUIManagerList(a_nguiPageType);
    }
	//This method defines which tip screen is to be displayed
	public void SetTipScreenPage(){
	
		if (CGameFSM.GameFSM.m_TipScreenType == ETipScreenType.InGame || CGameFSM.GameFSM.m_TipScreenType == ETipScreenType.MainMenu) {
			// The integer overload of Random.Range excludes the upper bound, so the suffix runs
			// from 0 to 8; for example, rnd = 4 loads PageHandlers/TipScreen4.
			int rnd = Random.Range(0,9);	//At runtime it will display one of the 9 TipScreen Prefabs.
	        prefabname = "PageHandlers/TipScreen" + rnd;
	    	LoadPrefab();
	    }	
		else if (CGameFSM.GameFSM.m_TipScreenType == ETipScreenType.Tutorial) //In Tutorial
		{
			prefabname = "PageHandlers/TutorialTipScreen";
			LoadPrefab();
		}
	}
	public void LoadPrefab(){
		// Resources.Load takes a path relative to a Resources folder, and npage is read from the
		// root object of the new instance.
		m_TipScreenPrefab = (GameObject)Instantiate(Resources.Load(prefabname));
		npage = m_TipScreenPrefab.GetComponent<CTipScreenPage>();
	}
}
