/*
 * Shows the score popup after a shot and schedules its removal. ShowScore fills the score, coin,
 * combo and power-up elements. A coroutine then waits, pushes the shot's total to the in-game HUD
 * through the callback, animates the elements to zero and removes the panel after a further delay.
 * Separately, a timer started in OnStart calls SetNormalStateAfterRunShown once after
 * m_fTimeToShowScore seconds.
 */
using UnityEngine;
using System.Collections;

public class CScorePage : CNguiPage {

	//Data starts here
	public INGUIScoreStateCallBack m_INGUIScoreStateCallBack;
	public UILabel m_ShotFeedback;
	public UIPanel m_numPanel;
	
	private bool m_bEnabled;
	private float m_fTime;
	
	public CScoreElement m_ScoreElements;
	public CScoreElementCoin m_ScoreCoins;
	public CScoreElementCombo m_ScoreCombo;
	public CPowerUpFeedback m_PowerUpFeedback;

	/// <summary>
	/// This is the default timer threshold; ShowScore raises it to m_TimeToShow, and the timer puts
	/// it back after firing.
	/// </summary>
	private float m_fDefaultTimeToShowScore = 0.7f;
	private float m_fTimeToShowScore = 0.7f;
	
	public float m_TimeToShow = 1.4f;
	public float m_delayforingamehudupdate = 1.2f;
	public float m_DelayForScorePageRemove = 0.5f;
	
	

	
	//Data ends here
	#region Methods
	private void Awake()
	{
		m_ScoreCombo.gameObject.SetActiveRecursively(false);
		m_ShotFeedback.gameObject.SetActiveRecursively(false);
	}
	
	protected override void OnStart()
	{
		base.OnStart();
		m_bEnabled = true;
		m_fTime = 0.0f;
	}//end:OnStart
	
	protected override void OnLateGameUpdate(float a_fDeltaTime)
	{
		base.OnLateGameUpdate(a_fDeltaTime);
		if(m_bEnabled)
		{
			m_fTime += Time.deltaTime;
			// Fires only once: the flag is cleared, so later frames do nothing until OnStart runs
			// again.
			if(m_fTime > m_fTimeToShowScore)
			{
				m_fTime = 0.0f;
				GameUIManager.SetNormalStateAfterRunShown();				
				m_fTimeToShowScore = m_fDefaultTimeToShowScore;
				m_bEnabled = false;
			}
		}
	}//end:OnLateGameUpdate
	
	internal void DisableScoreElements()
	{
		m_numPanel.gameObject.SetActiveRecursively(false);
		// Stops the pending HUD update and panel removal that ShowScore started.
		StopAllCoroutines();
	}
	internal float GetTimeToShowScore(CScoreCalculation.eScoreType a_Type)
	{
		return m_TimeToShow;
	}
	#endregion
	//Methods starts here
	internal void ShowScore(int aNormal, int aBonus, string aString, int aComboCount, CScoreCalculation.eScoreType aType, int aComboScore, int aCoins, CPowerUpManager.ePowerUpType aPowerUpType, int aPerfectBonus)
	{
		m_fTimeToShowScore = GetTimeToShowScore(aType);
		string lNormalString = aString;
		string lBonusString = string.Empty;
		// Six, Four and Target put the text only in the bonus slot, and Trap and Miss put it in
		// both slots. Other types leave it only in the normal slot.
		switch(aType)
		{
			case CScoreCalculation.eScoreType.Six:
			case CScoreCalculation.eScoreType.Four:
			case CScoreCalculation.eScoreType.Target:
				lBonusString = aString;
				lNormalString = string.Empty;
				break;
			case CScoreCalculation.eScoreType.Trap:
			case CScoreCalculation.eScoreType.Miss:
				lBonusString = aString;
				lNormalString = aString;
				break;
		}
		m_ScoreElements.ShowScore(aNormal,lNormalString, aBonus, lBonusString, aPerfectBonus);
		m_ScoreCoins.ShowCoins(aCoins);
		if(aType == CScoreCalculation.eScoreType.Target)
		{
			m_ScoreCombo.ShowCombo(aComboScore, CComboType.Target);
		}
		if(aType == CScoreCalculation.eScoreType.Six)
		{
			m_ScoreCombo.ShowCombo(aComboScore, CComboType.Six);
		}
		m_PowerUpFeedback.ShowPowerUpFeedback(aPowerUpType);

		// A shot with no normal or bonus points also shows the text as shot feedback.
		if (aNormal == 0 && aBonus == 0)
		{
			m_ShotFeedback.text = aString;
			NGUITools.SetActiveSelf(m_ShotFeedback.gameObject, true);
		}
		// The total adds every score part, so 6 normal, 4 bonus, 10 combo and 2 perfect bonus pass
		// 22. With the default delays, the HUD updates after 1.2 s and the panel goes 0.5 s later.
		StartCoroutine(UpdateValues(aNormal + aBonus + aComboScore + aPerfectBonus,aCoins));
	}
	IEnumerator UpdateValues(int aScore, int aCoins)
	{
		yield return new WaitForSeconds(m_delayforingamehudupdate);
		UpdateValuesOnInGameHud(aScore,aCoins);
		m_ScoreElements.AnimateToZero();
		m_ScoreCoins.AnimateToZero();
		StartCoroutine(RemoveScorePage());
	}
	IEnumerator RemoveScorePage()
	{
		yield return new WaitForSeconds(m_DelayForScorePageRemove);
		GameUIManager.RemoveScorePanel();
	}
	private void UpdateValuesOnInGameHud(int aScore, int aCoins)
	{
		m_INGUIScoreStateCallBack.UpdateValuesOnInGameHud(aScore,aCoins);
	}
}
