/*
 * Loadout screen that logs each button press and forwards it to the loadout state callback.
 */
using UnityEngine;
using LORROTEC;

// Loadout State
public class CLoadoutPage : CNguiPage
{
    // Loadout Page	
    public INGUILoadoutStateCallBack m_INGUILoadoutStateCallBack;
	
	public void OnLast20SecButtonClicked()
	{
        CLog.Warn("Last 20 Sec Clicked");
		// There is no null check here, unlike the other pages, so the callback must be assigned
		// before any button is pressed.
		m_INGUILoadoutStateCallBack.OnLast20SecButtonClicked();
	}
	public void OnPowerAddButtonClicked()
	{
        CLog.Warn("Power Add Clicked");
		m_INGUILoadoutStateCallBack.OnPowerAddButtonClicked();
	}
	public void OnAccuracyAddButtonClicked()
	{
        CLog.Warn("Accuracy Add Clicked");
		m_INGUILoadoutStateCallBack.OnAccuracyAddButtonClicked();
	}
	public void OnContinueButtonClicked()
	{
        CLog.Warn("Continue Clicked");
        m_INGUILoadoutStateCallBack.OnContinueButtonClicked();
	}
}
