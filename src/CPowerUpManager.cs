/*
 * Runs the power-ups of a match. PowerUpInitForMatchStart builds the type list from four defaults
 * plus owned store items, clones the matching templates into a pool, sizes the bank and lays out a
 * per-ball schedule, and it must run before the per-ball calls. On each ball,
 * PowerUpForCurrentBall expires active power-ups and, on a scheduled ball with room, picks one
 * from the pool by weight to show. TriggerCurrentPowerUp moves the shown one to the active list
 * and reports store consumption once. Expired power-ups wait in a first-in-first-out bank before
 * returning to the pool, and ResetAllLists ends and tears down the instances.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LORROTEC;

public class CPowerUpManager : CSuperstarGameManager 
{
	/// <summary>
	/// Only one behaviour exists, and ConsumePowerUP switches on it.
	/// </summary>
	public enum eConsumtionBehaviour
	{
		OnePerSessionOnHitOnly =0,
	}
	
	/// <summary>
	/// The numbers must line up with the store's m_WackyballType values, because
	/// GetBuyPowerupsFromStore casts one to the other through int. None means no power-up on this
	/// ball.
	/// </summary>
	public enum ePowerUpType
	{
		AccuracyBooster =0,
		BallPredictor,
		Trap2Target,
		TimingBooster,
		SlowMotion,
		Magnet,
		Splitter,
		PowerBooster,
		CoinMultiplier,
		None,
	}
	/// <summary>
	/// These are prefab templates: each entry of aLst clones every template whose type matches it.
	/// </summary>
	public List<CPowerUps> m_lstOfPowerUps;
    /// <summary>
    /// Pool of cloned instances that can still be offered. An instance leaves it when triggered and
    /// comes back after expiry, either directly or through the bank.
    /// </summary>
    public List<CPowerUps> m_lstOfPowerupsForBall;
    public CPowerUps m_PowerupForCurrentBall;
    /// <summary>
    /// Triggered instances that are still counting balls; while there are m_MaxActivePowerUps of
    /// them, nothing new is offered.
    /// </summary>
    public List<CPowerUps> m_lstOfActivePowerupsForBall;
    public List<CPowerUps> m_lstOfPowerUpInBank;
	/// <summary>
	/// Bank capacity, set at match start to half the pool size, so 7 instances give 3.
	/// </summary>
	public int m_MaxElementInBank;
	public int m_MaxActivePowerUps = 2;
	/// <summary>
	/// Length of the per-ball schedule, and also the base for how many balls get a power-up.
	/// </summary>
	public int m_MaxBallsInSession = 30;
	public int m_iPermentModifierValue;
	
	public eConsumtionBehaviour m_ConsumptionBehaviour;
	public CStoreManager m_StoreManager;
	/// <summary>
	/// Types to instantiate at match start: the defaults first, then the owned store types.
	/// </summary>
	List<ePowerUpType> aLst;
	/// <summary>
	/// One flag per ball in the schedule; true means a power-up may be offered on that ball.
	/// </summary>
	bool[] m_ArrayForPowerUpExistance;
	/// <summary>
	/// Balls played so far; it is 1 for the first ball once PowerUpForCurrentBall has run.
	/// </summary>
	int m_CurrentBall;
	
	/// <summary>
	/// Fetches the store manager if it is not set yet, then appends the type of each owned store
	/// power-up (m_iOwned of 1 or more) to aLst. An owned type that is also a default ends up
	/// listed twice.
	/// </summary>
	public void GetBuyPowerupsFromStore()
	{
	
		if(m_StoreManager == null)
		{
			m_StoreManager = CGameManager.GetInstance<CStoreManager>();
		}
		
		foreach(CCustmizeObject l_CustomizeObject in m_StoreManager.Store.m_lstOfStorePowerUps)
		{
			if(l_CustomizeObject != null && l_CustomizeObject.m_iOwned >=1)
			{	
				if(aLst == null)
				{
					aLst = new List<ePowerUpType>();
				}
				int l_index = (int)l_CustomizeObject.m_WackyballType;
				aLst.Add((ePowerUpType)l_index);
			}
		}
	}
	
	/// <summary>
	/// Finds each owned store item of the given type and hands its id and object to the game FSM as
	/// the consume callback and the equipped item. It relies on m_StoreManager having been set by
	/// GetBuyPowerupsFromStore.
	/// </summary>
	public void ConsumePowerUp(ePowerUpType a_type)
	{
		foreach(CCustmizeObject l_CustomizeObject in m_StoreManager.Store.m_lstOfStorePowerUps)
		{
			if(l_CustomizeObject != null && l_CustomizeObject.m_iOwned >=1)
			{
				int l_index = (int)l_CustomizeObject.m_WackyballType;
				if(l_index == (int)a_type)
				{
					SuperstarGameFSM.SetConsumeCallback (l_CustomizeObject.m_iID);
					SuperstarGameFSM.SetEquippedItemProperty(l_CustomizeObject);
				}
				
			}
		}
	}
	
	public void PowerUpInitForMatchStart()
	{	
		if(aLst == null)
		{
			aLst = new List<ePowerUpType>();
		}
		aLst.Clear();
		aLst.Add(ePowerUpType.Trap2Target);
		aLst.Add(ePowerUpType.AccuracyBooster);
		aLst.Add(ePowerUpType.BallPredictor);
		aLst.Add(ePowerUpType.CoinMultiplier);
		// Entries from this index on come from the store.
		int l_iDefaultCount = aLst.Count;
		 
		GetBuyPowerupsFromStore();
		if(m_lstOfPowerupsForBall == null)
		{
			m_lstOfPowerupsForBall = new List<CPowerUps>();
		}
		
		m_lstOfPowerupsForBall.Clear();
		// Each clone is parented under this manager and given the current game mode as its
		// listener before it is used.
		for(int i = 0; i < aLst.Count; i++)
		{
			foreach(CPowerUps l_PowerUps in m_lstOfPowerUps)
			{
				if(l_PowerUps.m_PowerUpType == aLst[i])
				{
					CPowerUps l_PowerUpInstance = UnityEngine.Object.Instantiate(l_PowerUps) as CPowerUps;
					l_PowerUpInstance.transform.parent= transform;
					m_lstOfPowerupsForBall.Add(l_PowerUpInstance);
					l_PowerUpInstance.m_PowerUpListener = SuperstarGameFSM.GetCurrentGameMode();
					// The instances of the owned store items (after the defaults) are used up on trigger.
					l_PowerUpInstance.m_bIsStorePowerup = i >= l_iDefaultCount;
				}
			}
		}
		
		
		m_MaxElementInBank = m_lstOfPowerupsForBall.Count/2;
		
		m_lstOfPowerUpInBank = new List<CPowerUps>();
		
		
		// The schedule must be built after the pool is filled, because it sums the pool's
		// probabilities.
		SetDeliveryIndexForPowerUp ();
			
		if(m_lstOfActivePowerupsForBall == null)
		{
			m_lstOfActivePowerupsForBall = new List<CPowerUps>();
		}
		
		m_lstOfActivePowerupsForBall.Clear();		
		
		m_CurrentBall = 0;
		
		m_iPermentModifierValue = CGameData.m_iPermentModifierValue;
	}
	
	/// <summary>
	/// Expiry runs before the offer, so slots freed on this ball count toward the
	/// m_MaxActivePowerUps check.
	/// </summary>
	public void PowerUpForCurrentBall()
	{
		m_CurrentBall++;
		UpdatePowerUpUsage();
		
		ePowerUpType l_type = ePowerUpType.None;
		// The schedule covers m_MaxBallsInSession balls and starts over after them.
		if(m_ArrayForPowerUpExistance.Length > 0 && m_ArrayForPowerUpExistance[(m_CurrentBall - 1) % m_ArrayForPowerUpExistance.Length])
		{
			l_type = GetPowerUpToShowForBall();
		}
		// Shows the first pool instance of the picked type. An unscheduled ball, or no pick,
		// leaves nothing to trigger.
		if(l_type != ePowerUpType.None)
		{
			foreach(CPowerUps l_powerUp in m_lstOfPowerupsForBall)
			{
				if(l_powerUp.m_PowerUpType == l_type)
				{
					ShowPowerUp(l_powerUp);
					break;
				}
			}
		}
		else
		{
			m_PowerupForCurrentBall = null;
		}
	}
	
	void ShowPowerUp(CPowerUps aPowerUp)
	{
		aPowerUp.ShowPowerUp();
		m_PowerupForCurrentBall = aPowerUp;
	}
	
	/// <summary>
	/// Counts one more ball on every active power-up. Those past their limit are vaulted, told they
	/// ended, and removed only afterwards, because removing inside the foreach would throw.
	/// </summary>
	void UpdatePowerUpUsage()
	{
		List<CPowerUps> lst = new List<CPowerUps>();
		foreach(CPowerUps l_powerUp in m_lstOfActivePowerupsForBall)
		{
			if(l_powerUp.CheckIfPowerUpUsedUp())
			{
				lst.Add(l_powerUp);
				TransferToVault(l_powerUp);
				l_powerUp.Ended();
			}
		}
		
		foreach(CPowerUps l_powerUp in lst)
		{
			m_lstOfActivePowerupsForBall.Remove(l_powerUp);
		}
	}
	
	/// <summary>
	/// Power-ups flagged m_bNotPutInBank, and every power-up when the bank has no capacity, go
	/// straight back to the pool. Otherwise a full bank first returns its oldest entry to the pool:
	/// with capacity 2 holding A and B, banking C sends A back and leaves B and C.
	/// </summary>
	void TransferToVault(CPowerUps aPowerUp)
	{
		if(aPowerUp.m_bNotPutInBank || m_MaxElementInBank <=0)
		{
			m_lstOfPowerupsForBall.Add(aPowerUp);
		}
		else
		{
			if(m_MaxElementInBank <= m_lstOfPowerUpInBank.Count)
			{
				m_lstOfPowerupsForBall.Add(m_lstOfPowerUpInBank[0]);
				m_lstOfPowerUpInBank.RemoveAt(0);
			}
			m_lstOfPowerUpInBank.Add(aPowerUp);
		}
	}
	
	/// <summary>
	/// Resets the ball counter of the first pool instance of the type and moves it to the active
	/// list.
	/// </summary>
	void TransferPowerUpToActiveList(ePowerUpType ePowerUpType)
	{
		int i = 0;
		
		i = 0;
		for(; i < m_lstOfPowerupsForBall.Count; i++)
		{
			if(m_lstOfPowerupsForBall[i].m_PowerUpType == ePowerUpType)
			{
				m_lstOfPowerupsForBall[i].m_BallsLasted =0;
				m_lstOfActivePowerupsForBall.Add(m_lstOfPowerupsForBall[i]);				
				break;
			}
		}
		
		m_lstOfPowerupsForBall.RemoveAt(i);
	}
	
	/// <summary>
	/// Needs a shown power-up, so m_PowerupForCurrentBall must not be null. It moves that power-up
	/// to the active list, fires its effect, records store consumption and then clears the current
	/// slot.
	/// </summary>
	public ePowerUpType TriggerCurrentPowerUp()
	{
		ePowerUpType l_ePowerUpType = m_PowerupForCurrentBall.m_PowerUpType;
		TransferPowerUpToActiveList(l_ePowerUpType);
		m_PowerupForCurrentBall.PowerUpTriggered ();	
		
		ConsumePowerUP( m_PowerupForCurrentBall);
		m_PowerupForCurrentBall = null;
		return l_ePowerUpType;
	}
	
	/// <summary>
	/// Ends each active power-up without removing it from any list.
	/// </summary>
	public void PowerUpMatchEnd()
	{
		foreach(CPowerUps l_powerUp in m_lstOfActivePowerupsForBall)
		{
			l_powerUp.Ended();			
		}
	}
	
	/// <summary>
	/// Reads the summed pool probabilities as percent per ball: four power-ups at 10 give 40, so
	/// ceil(30 × 0.40) = 12 balls get a flag. The balls are split into consecutive windows, each
	/// running from the previous end to floor(start + 2.5), and one random ball is flagged in each,
	/// so the windows here are [0,2), [2,4) and so on.
	/// </summary>
	void SetDeliveryIndexForPowerUp()
	{
		
		float l_fTotalProbability = 0f;
		foreach(CPowerUps l_powerUp in m_lstOfPowerupsForBall)
		{
			l_fTotalProbability += (l_powerUp.m_Probability);
		}
		
		int l_iNoOfPowerUpsInSession =Mathf.CeilToInt( m_MaxBallsInSession*(l_fTotalProbability/100));
		
		m_ArrayForPowerUpExistance = new bool[m_MaxBallsInSession]; 
		for(int i=0; i< m_ArrayForPowerUpExistance.Length; i ++)
		{
			
			m_ArrayForPowerUpExistance[i] = false;
		}
		
		
		
		float l_fDivideBy = m_MaxBallsInSession / (float)l_iNoOfPowerUpsInSession;
		int l_Index =0;
		int l_nextIndex =0;
		int l_assignedBall = 0;
		for(int i=0; i<l_iNoOfPowerUpsInSession; i++)
		{
								
			l_nextIndex = Mathf.FloorToInt(l_Index +  l_fDivideBy);
			
			l_assignedBall = CGame.s_random.Next(l_Index  ,l_nextIndex);
			m_ArrayForPowerUpExistance[l_assignedBall] = true;
			
			l_Index = l_nextIndex;
		}
	}
	
	/// <summary>
	/// Offers nothing while m_MaxActivePowerUps power-ups are active. Otherwise it draws an integer
	/// below the rounded-up weight total and returns the first pool entry whose running total
	/// reaches it. With weights 10, 10, 10, a draw of 15 stops at the second entry, whose running
	/// total is 20.
	/// </summary>
	ePowerUpType GetPowerUpToShowForBall()
	{
		if(m_lstOfActivePowerupsForBall.Count <m_MaxActivePowerUps)
		{
         	float l_fTotalProbability = 0f;
			foreach(CPowerUps l_powerUp in m_lstOfPowerupsForBall)
			{
				l_fTotalProbability += (l_powerUp.m_Probability);
			}
			
			int l_Probability = CGame.s_random.Next(Mathf.CeilToInt(l_fTotalProbability));
			
			l_fTotalProbability = 0f;
			foreach(CPowerUps l_powerUp in m_lstOfPowerupsForBall)
			{
				l_fTotalProbability += (l_powerUp.m_Probability);
				if(l_fTotalProbability >= l_Probability)
				{
					return l_powerUp.m_PowerUpType;
				}
			}
			
		}
	
	
		return ePowerUpType.None;
	}
	
	/// <summary>
	/// Only store power-ups are counted. Under OnePerSessionOnHitOnly the store callback fires on
	/// an instance's first trigger, and later triggers just raise the count.
	/// </summary>
	void ConsumePowerUP(CPowerUps aPowerUp)
	{
		if(aPowerUp.m_bIsStorePowerup)
		{
			switch(m_ConsumptionBehaviour)
			{
				case eConsumtionBehaviour.OnePerSessionOnHitOnly:
					aPowerUp.m_ConsumeCount ++;
					if(aPowerUp.m_ConsumeCount == 1)
					{
						ConsumePowerUp(aPowerUp.m_PowerUpType);//stores call back with the callback type
					}
					break;
			}
		}
	}
	
	/// <summary>
	/// Hands back the live active list rather than a copy, or null when that list is empty.
	/// </summary>
	public List<CPowerUps> ReturnValuesForIngameHud ()
	{
		if(m_lstOfActivePowerupsForBall.Count>0)
		{
			return m_lstOfActivePowerupsForBall;
		}
		return null;
	}
    
	/// <summary>
	/// Ends the active power-ups and empties that list, clears the type list and the current slot,
	/// then ends and destroys every pooled and banked instance.
	/// </summary>
	internal void ResetAllLists ()
	{
		foreach(CPowerUps l_powerUp in m_lstOfActivePowerupsForBall)
		{
			l_powerUp.Ended();
		}
		//REMOVE ALL POWERUPS AND RESET PROBLY
		if(m_lstOfActivePowerupsForBall != null)
		{
			// imax is read once and index 0 is removed on each pass, so every entry is visited
			// even though the list shrinks.
			for(int i=0,imax =m_lstOfActivePowerupsForBall.Count; i < imax; i++)
			{
				m_lstOfActivePowerupsForBall[0].Ended();
				m_lstOfActivePowerupsForBall.RemoveAt(0);
			}
		}
		m_lstOfActivePowerupsForBall.Clear();
		aLst.Clear();
		m_PowerupForCurrentBall = null;
		
		if(m_lstOfPowerupsForBall != null)
		{
			for(int i=0, imax = m_lstOfPowerupsForBall.Count; i<imax;i++)
			{
				m_lstOfPowerupsForBall[0].Ended();
				
				if(m_lstOfPowerupsForBall[0].gameObject != null)
				{
					GameObject.Destroy(m_lstOfPowerupsForBall[0].gameObject);	
				}
				m_lstOfPowerupsForBall.RemoveAt(0);
			}
		}
		
		if(m_lstOfPowerUpInBank != null)
		{
			for(int i=0,imax = m_lstOfPowerUpInBank.Count; i < imax; i++)
			{
				m_lstOfPowerUpInBank[0].Ended();
				
				if(m_lstOfPowerUpInBank[0].gameObject != null)
				{
					GameObject.Destroy(m_lstOfPowerUpInBank[0].gameObject);	
				}
				m_lstOfPowerUpInBank.RemoveAt(0);
			}
		}
	}
}
