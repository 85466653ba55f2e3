/*
 * Keeps a fixed pool of HUD slots in step with the active power-ups. Each SetValuesForHud call
 * first takes one life from every active slot and hides those that run out, then gives each
 * power-up type not already on screen the first free slot. A slot's remaining life is shown by
 * turning its die to that number, and slots slide in and out through their position tweens. A null
 * list hides every active slot, and when no slot is free, the remaining power-ups are not shown
 * that call.
 */
#region Using Directives
using System.Collections.Generic;
using UnityEngine;
#endregion

public class CPowerUpHud : MonoBehaviour
{
	public List<CPowerUpHudElement>		m_lstOfElements;
	
	public float							m_HeightToHide;
	public float							m_HeightToShow;
	
	public List<CPowerUpImagesHud> 			m_ImageString;
	
	
	internal void SetInititalValues()
	{
		foreach(CPowerUpHudElement aElement in m_lstOfElements)
		{
			Vector3 aPos = aElement.m_PowerUpParent.transform.localPosition;
			// Slots start at the hidden height and inactive, so the first SetValuesForHud treats
			// all of them as free.
			aElement.m_PowerUpParent.transform.localPosition = new Vector3(aPos.x, m_HeightToHide, aPos.z);
			aElement.m_Active = false;
		}
	}
	
	internal void SetValuesForHud(List<CPowerUps> aLst)
	{
		if(aLst == null)
		{
			HideAllPowerUps();	
			return;
		}
		
		//Update the active dices and turn off
		foreach(CPowerUpHudElement aElement in m_lstOfElements)
		{
			if(aElement.m_Active == true)
			{
				// UpdateLife decrements before testing, e.g. life 3 becomes 2 and stays shown,
				// while life 1 becomes 0 and frees the slot in this same call.
				if ( aElement.UpdateLife() == false) //Used up the life quota
				{
					DeactivateElement(aElement);
				}
			}
		}
		
		//Check for new powerups
		bool bAleardyExists = false;
		// Two entries of the same type need only one slot: once the first activates a slot, the
		// second finds that active match and is skipped.
		foreach(CPowerUps aPwrElement in aLst)
		{
			bAleardyExists = false;
			foreach(CPowerUpHudElement aElement in m_lstOfElements)
			{
				if(aElement.m_Active == true && aElement.m_ePowerUpType == aPwrElement.m_PowerUpType)
				{
					// already being shown! hence ignore
					bAleardyExists = true;
					break;
				}
			}
			
			if(bAleardyExists) 
			{
				continue;
			}
			//Activate a new on on screen
				
			foreach(CPowerUpHudElement aElement in m_lstOfElements)
			{
				if(aElement.m_Active == false)
				{
					ActivateElement(aElement, aPwrElement);
					break;
				}
			}
		}
	}
	
	void ActivateElement(CPowerUpHudElement aElement, CPowerUps aPowerUp)
	{
		// The slot is left inactive for this type, so it stays free and the type is checked again
		// on every call.
		if(aPowerUp.m_PowerUpType == CPowerUpManager.ePowerUpType.CoinMultiplier)
			return;
		
		aElement.m_Active = true;
		aElement.m_iLife = aPowerUp.m_MaxBallsItLasts;
		aElement.m_ePowerUpType = aPowerUp.m_PowerUpType;
		
		aElement.m_Image.spriteName = GetSpriteName(aPowerUp.m_PowerUpType);
		aElement.m_Image.MakePixelPerfect();
		ShowPowerUp(aElement);
		aElement.SetRotation();
	}
	
	string GetSpriteName(CPowerUpManager.ePowerUpType ePowerUpType)
	{
		foreach(CPowerUpImagesHud powerType in m_ImageString)
		{
			if(powerType.mType == ePowerUpType)
			{
				return powerType.mString;
			}
		}
		// With no matching entry the first image is used, so m_ImageString must hold at least one
		// entry or this indexing throws.
		return m_ImageString[0].mString;

	}
	
	void DeactivateElement(CPowerUpHudElement aElement)
	{
		aElement.m_Active = false;
		
		HidePowerUp(aElement);
	}
	
	void HideAllPowerUps()
	{
		foreach(CPowerUpHudElement aElement in m_lstOfElements)
		{
			if(aElement.m_Active == true)
			{
				HidePowerUp(aElement);
				aElement.m_Active = false;
			}
		}
	}
	
	public void ShowPowerUp(CPowerUpHudElement aElement)
	{
		aElement.m_posTweener.Play(true);	
	}
	
	public void HidePowerUp(CPowerUpHudElement aElement)
	{
		aElement.m_posTweener.Play(false);
	}
}

[System.Serializable]
public class CPowerUpImagesHud
{
	public CPowerUpManager.ePowerUpType    mType;
	public string   					   mString;
}

[System.Serializable]
public class CPowerUpHudElement
{
	public GameObject			m_PowerUpParent;
	public UISprite				m_Image;
	public bool					m_Active;
	
	public CDiceRoller			m_Dice;
	
	public CPowerUpManager.ePowerUpType				m_ePowerUpType;
	
	public int 					m_iLife;
	
	public TweenPosition		m_posTweener;	
	internal bool UpdateLife()
	{
		// Returns false once life reaches 0 or below; the die is only turned while life remains.
		m_iLife -- ;
		if(m_iLife > 0)
		{
			SetRotation();
			return true;
		}
		return false;
	}
	
	public void SetRotation()
	{
		if(m_Dice != null)
		{
			m_Dice.setRotation(m_iLife);
		}
	}
}
