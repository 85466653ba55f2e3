/*
 * Shows the level-up popup with the new level, and counts the coin and cash labels up from 0 to
 * the awarded amounts over one second. OK and re-challenge presses are forwarded to the level-up
 * state callback when one is set.
 */
using UnityEngine;



// Level Up
public class CLevelUpPage : CNguiPage
{
    //--PAGE SPECIFIC--//
    public INGUILevelUpStateCallBack m_INGUILevelUpStateCallBack;

    public UILabel LevelNumTxt;
	public UILabel CoinsTxt;
	public UILabel CashTxt;
    
    public void		ShowLevel( int a_level , int a_coins, int a_cash)
	{
		LevelNumTxt.text = "Level " + a_level;
		// coin +cash animation
		ShowAnimationForCoinsCash(a_coins , a_cash);
		
		// The labels are set to "0" after the tweens start, so they read zero until the first
		// update arrives.
		CoinsTxt.text = "0";
		CashTxt.text = "0";		
	}
	
	private void ShowAnimationForCoinsCash(int a_coins , int a_cash)
	{
	    // iTween calls "UpdateCoins" and "UpdateCash" by name on this object, so those method
	    // names must match these strings.
	    iTween.ValueTo(this.gameObject, iTween.Hash("from", 0, "to", a_coins, "time", 1, "easetype", iTween.EaseType.linear, "onupdate", "UpdateCoins"));
		iTween.ValueTo(this.gameObject, iTween.Hash("from", 0, "to", a_cash, "time", 1, "easetype", iTween.EaseType.linear, "onupdate", "UpdateCash"));
	}

	void UpdateCoins(int a_coins )
	{
	
		CoinsTxt.text = a_coins.ToString();
		
	}

	void UpdateCash(int a_cash)
	{
	
		CashTxt.text = a_cash.ToString();
		
	
	}
	
    public void OnOkButtonClicked()
    {
        if ( m_INGUILevelUpStateCallBack != null )
        {
            m_INGUILevelUpStateCallBack.OnOkButtonClicked();
        }
    }  

	public void OnReChallengeButtonClicked ()
	{
		if (m_INGUILevelUpStateCallBack != null)
		{
			m_INGUILevelUpStateCallBack.OnReChallengeButtonClicked ();
		}
	}
}
