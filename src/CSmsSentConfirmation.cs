/*
 * Notice that an SMS was sent; its close button asks GameUIManager to hide it.
 */
using LORROTEC;
using UnityEngine;

public class CSmsSentConfirmation : CNguiPage
{
    void Start()
    {
    
    }

    void Update()
    {
        
    }

    public void OnCloseButtonClicked() {
        CLog.Add("OnCloseButtonClicked");
        GameUIManager.HideSmsSentConfirmation();
    }
}
