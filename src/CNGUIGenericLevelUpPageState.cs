/*
 * Shows a level-up page loaded directly from Resources rather than through CreatePrefab. OnEnter
 * instantiates the page handler under the UI panel, and AddAllPagesToUIManagerList makes this
 * state the page's callback. OK only hides the page. OnExit destroys the instance and clears the
 * field, so a second exit does nothing.
 */
using UnityEngine;

public class CNGUIGenericLevelUpPageState : CNGUIPageState, INGUIGenericLevelUpStateCallBack
{
    private GameObject m_genericlevelupScreen;

    public CNGUIGenericLevelUpPageState()
    {
    }

    public override void OnEnter()
    {
        base.OnEnter();

        m_genericlevelupScreen = (GameObject)GameObject.Instantiate(Resources.Load("PageHandlers/NGUIPHGenericLevelUp"));

        // Setting transform.parent keeps the world scale, so the local scale is reset to 1
        // afterwards.
        m_genericlevelupScreen.transform.parent = GameUIManager.m_UiPanelTransform;
        m_genericlevelupScreen.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
    }

    public override void OnExit()
    {
        if (m_genericlevelupScreen != null)
        {
            GameObject.Destroy(m_genericlevelupScreen);
            m_genericlevelupScreen = null;
        }

        base.OnExit();
    }

    public override void AddAllPagesToUIManagerList()
    {
        base.AddAllPagesToUIManagerList();
        if (GameUIManager != null)
        {
            //Must Add in sequence wise
            CGenericLevelUpPage temp = (CGenericLevelUpPage)GameUIManager.GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.GenericLevelUp);
            temp.m_INGUIGenericLevelUpStateCallBack = this;
        }
    }

    public void OnOkButtonClicked()
    {
        SoundManager.PlayDefaultMenuButtonSound();
        GameUIManager.HideGenericLevelUPPage();
    }
}
