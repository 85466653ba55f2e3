/*
 * Drives a store screen built on NGUI: a horizontally scrolling row of category buttons (RootGrid
 * inside m_DraggablePanel) and a vertically scrolling grid of item icons for the chosen category
 * (SubGrid inside m_SubDraggablePanel). ShowStoreItems fills the category row from the store
 * manager and selects Powerups. OnGetStoreItem centres a category and reports it through
 * m_INGUINewStoreStateCallBack, and AddSubMenuItems rebuilds the item grid for a category. The
 * left and right buttons step currEnumCount through a fixed category map, while the up and down
 * buttons and checkWalls clamp the item grid's vertical position. A store-tutorial status checked
 * in many methods disables navigation, scroll arrows and most buttons.
 */
using System.Collections.Generic;
using UnityEngine;
using LORROTEC;

public class CNewStorePage : CNguiPage
{
	/// <summary>
	/// Arrows shown and spun only while the character-arrow setting is 1.
	/// </summary>
	public UISprite m_arrow;
	public UISprite m_arrow2;

	/// <summary>
	/// Current spin angle in degrees; OnGameUpdate lowers it and resets it to 0 at -360.
	/// </summary>
	public float m_rotation;
	public int m_CharacterArrowSetting;

	public UILabel m_totalPower;
	public UILabel m_totalAccuracy;
	public UILabel m_totalTiming;
	public UIDraggablePanel m_DraggablePanel;
	public UIDraggablePanel m_SubDraggablePanel;
	public INGUINewStoreStateCallBack m_INGUINewStoreStateCallBack;
	public CStoreMenuItem m_storeMenuItem;
	public CSubMenuItem m_subMenuItem;
	public UIGrid RootGrid;
	public UIGrid SubGrid;
	public List<CStoreMenuItem> m_lstOfChild;
	public List<CSubMenuItem> m_lstOfSubMenu;
	public CStoreManager m_storeManager;
	public UIImageButton m_backbtn;
	public UIImageButton m_up;
	public UIImageButton m_down;
	#region MaxCount
	public int maxCount;
	#endregion
	/// <summary>
	/// Horizontal world-x window used by onRoundRobbinForX; children inside it cause a neighbour to
	/// be moved next to them.
	/// </summary>
	public int m_SelectedItemID;

	public float m_fUpSideBound = 0.6f;
	public float m_fDownSideBound = -0.6f;

	/// <summary>
	/// Splits that window: children in [down, centre] pull their left neighbour, children in
	/// (centre, up] pull their right neighbour.
	/// </summary>
	public float m_fCenterSideBound;
	/// <summary>
	/// World-x window in which onDragFinished looks for the category to snap to.
	/// </summary>
	private float m_rightUpSideBound = 0.8f;
	private float m_rightCenterSideBound = 0.4f;
	public float m_fCellWidth;
	/// <summary>
	/// Gates onRoundRobbinForX; set by OnStart and ShowStorePage, cleared by HideStorePage.
	/// </summary>
	bool m_canupdate;
	public UILabel m_CoinLabel;
	public UILabel m_CashLabel;
	public string _type;

	public GameObject m_rightPanel;
	public GameObject m_centerPanel;

	public CAnimate m_animate;
	public UIImageButton m_left;
	public UIImageButton m_right;
	public UILabel m_catergory;
	public UIAnchor m_rightanchor;

	/// <summary>
	/// Range and cursor for the category index that the left and right buttons step and
	/// showStoreItem wraps.
	/// </summary>
	public int minEnumCount;
	public int maxEnumCount;
	public int currEnumCount;

	public UISprite m_bat;
	public UISprite m_character;
	public UISprite m_coins;
	public UISprite m_Equipped;
	public UISprite m_Headgear;
	public UISprite m_Pants;
	public UISprite m_PowerUp;
	public UISprite m_Shoes;
	public UISprite m_Skin;
	public UISprite m_Torso;

	public UIPanel m_BubblePanel;
	public UIAnchor m_BubbleAnchor;
	public UILabel m_BubbleText;
	public UIImageButton m_DiamondBtn;

	public enum BubbleState
	{
		ShowPowerUp,
		BackButton
	}
	public BubbleState m_eBubbleState;

	private float ox;
	/// <summary>
	/// Top limit for the item grid's local y in checkWalls; it keeps its default of 0 until
	/// AddSubMenuItems first assigns it.
	/// </summary>
	private float oy;
	private bool m_bCharacterRotationActive;
	public List<CStoreIconAtlas> m_lstOfIconAtlas;
	public bool m_showporker;

	public string m_batname = "bat";
	public string m_charactername = "charcater";
	public string m_coinsname = "coines";
	public string m_Equippedname = "eqiped";
	public string m_Headgearname = "headgear";
	public string m_Pantsname = "pants";
	public string m_PowerUpname = "powerup";
	public string m_Shoesname = "shoes";
	public string m_Skinname = "skin";
	public string m_Torsoname = "torso";

	/// <summary>
	/// Sets maxCount, shows the current cash and coin balances, and fixes the category range from 1
	/// to three fewer than the number of EStoreObjectType names.
	/// </summary>
	override protected void OnStart()
	{
		base.OnStart();
		ShowHideArrow();
		maxCount = 9;
		m_canupdate = true;
		m_storeManager = CGameManager.GetInstance<CStoreManager>();
		
		CUserData userdata = CGameFSM.GameFSM.GetUserData();
		m_CashLabel.text = userdata.Cash.ToString();
		m_CoinLabel.text = userdata.Coins.ToString();
		_type = CGameData.Build_type;

		minEnumCount = 1;
		maxEnumCount = System.Enum.GetNames(typeof(CCustmizeObject.EStoreObjectType)).Length - 3;

		SetBubbleState();
		SetTutorialStuff();
		CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.menu_button_swoosh);
	}

	/// <summary>
	/// In the store tutorial the item grid cannot be dragged, and the hint bubble shows only in the
	/// ShowPowerUp state, at a fixed anchor offset. Outside the tutorial, dragging is restored and
	/// the bubble is hidden.
	/// </summary>
	public void SetBubbleState()
	{
		if (CGameData.TutorialStatus == CGameData.eTutorialStatus.StoreTutorial)
		{
			switch(m_eBubbleState)
			{
			case BubbleState.ShowPowerUp:
				m_BubbleAnchor.relativeOffset = new Vector2(0.39f, -0.12f);
				m_BubbleText.text = "Tap on\nSplitter";
				NGUITools.SetActive(m_BubblePanel.gameObject, true);
				break;
				
			case BubbleState.BackButton:
				NGUITools.SetActive(m_BubblePanel.gameObject, false);
				break;
			}
			m_SubDraggablePanel.GetComponent<UIDraggablePanel>().enabled = false;
		}
		else
		{
			m_SubDraggablePanel.GetComponent<UIDraggablePanel>().enabled = true;
			NGUITools.SetActive(m_BubblePanel.gameObject, false);
		}
	}
	
	/// <summary>
	/// Unity calls this every frame, so the wrap-around check runs continuously while m_canupdate
	/// is true.
	/// </summary>
	private void Update()
	{
		onRoundRobbinForX();
	}

	/// <summary>
	/// Re-shows the page and refreshes balances, stat totals, item icon colours and the up/down
	/// arrows, clamping the item grid to its current y.
	/// </summary>
	public void ShowStorePage()
	{
		m_canupdate = true;
		NGUITools.SetActive(gameObject, true);
		NGUITools.SetActive(m_backbtn.gameObject, true);
		ChangeColors();

		CUserData userdata = CGameFSM.GameFSM.GetUserData();
		m_CashLabel.text = userdata.Cash.ToString();
		m_CoinLabel.text = userdata.Coins.ToString();
		ShowUserStats();
		checkWalls(m_SubDraggablePanel.transform.localPosition.y);
		CheckArrows();
		
		SetBubbleState();
	}

	public void CheckArrows()
	{
		CLog.Add("$%$%$%$%$%$%$%$%$%$%$%$%$%$%$%$ CheckArrows " + SubGrid.transform.childCount);
		checkWalls(m_SubDraggablePanel.transform.localPosition.y);
	}

	/// <summary>
	/// GetValueOfAllEquippedItems runs before the three Equipped*Value properties are read, so the
	/// labels show the values present after that call; with no store manager, only a log line is
	/// written. The arrow state is refreshed either way.
	/// </summary>
	public void ShowUserStats()
	{
		CStoreManager tempStorMnager = CGameManager.GetInstance<CStoreManager>();
		if(tempStorMnager !=null)
		{
			tempStorMnager.Store.GetValueOfAllEquippedItems();
			m_totalPower.text = tempStorMnager.EquippedItemPowerValue.ToString();
			m_totalAccuracy.text = tempStorMnager.EquippedItemAccurcyValue.ToString();
			m_totalTiming.text = tempStorMnager.EquippedItemTimingValue.ToString();
			CLog.Add("ShowUserStats : " + tempStorMnager.EquippedItemPowerValue + " :: " + tempStorMnager.EquippedItemTimingValue + " :: " + tempStorMnager.EquippedItemAccurcyValue);
		}
		else
		{
			CLog.Add("StoreManager is null");
		}
		CheckNoOfGrids();
	}

	/// <summary>
	/// Clearing m_canupdate stops onRoundRobbinForX while the page is hidden.
	/// </summary>
	public void HideStorePage()
	{
		m_canupdate = false;
		NGUITools.SetActive(m_BubblePanel.gameObject, false);
		NGUITools.SetActive(gameObject, false);
		NGUITools.SetActive(m_backbtn.gameObject, false);
	}

	public void ShowUpdatedCashCoinsValue(string a_hardCurrency, string a_softCurrency)
	{
		m_CashLabel.text = a_hardCurrency;
		m_CoinLabel.text = a_softCurrency;
	}

	/// <summary>
	/// Makes the category row look endless. This is skipped while the first category (minEnumCount)
	/// is selected. For every child whose world x lies between the down bound and the centre bound,
	/// the previous child (wrapping from index 0 to the last index) is placed one cell width to its
	/// left. A child between the centre bound and the up bound moves the next child (wrapping past
	/// the end to 0) one cell to its right.
	/// </summary>
	public void onRoundRobbinForX()
	{
		if (m_canupdate)
		{
			bool blnReposition = true;

			if (blnReposition)
			{
				if (m_lstOfChild != null)
				{
					if (currEnumCount != minEnumCount)
					{
						for (int i = 0; i < m_lstOfChild.Count; i++)
						{
							CStoreMenuItem tempItem = m_lstOfChild[i];
							GameObject tempgameobject = tempItem.gameObject;
							if (tempgameobject != null)
							{
								float xpos = tempgameobject.transform.position.x;
								
								// Example: with cell width 200 and child 0 at local x 0 inside the
								// window, the last child is moved to local x -200.
								if (xpos >= m_fDownSideBound && xpos <= m_fCenterSideBound)
								{
									int tempCount = i - 1;
									if (tempCount == -1)
									{
										tempCount = m_lstOfChild.Count - 1;
									}
									Vector3 test = m_lstOfChild[tempCount].transform.localPosition;
									test.x = m_lstOfChild[i].transform.localPosition.x - m_fCellWidth;
									m_lstOfChild[tempCount].transform.localPosition = test;
									m_DraggablePanel.UpdateScrollbars(true);
								}
								
								if (xpos > m_fCenterSideBound && xpos <= m_fUpSideBound)
								{
									int tempCount = i + 1;
									
									if (tempCount >= m_lstOfChild.Count)
									{
										tempCount = 0;
									}
									
									Vector3 test = m_lstOfChild[tempCount].transform.localPosition;
									test.x = m_lstOfChild[i].transform.localPosition.x + m_fCellWidth;
									m_lstOfChild[tempCount].transform.localPosition = test;
									m_DraggablePanel.UpdateScrollbars(true);
								}
							}
						}
					}
				}
			}
		}

	}
	
	/// <summary>
	/// Hooks the drag-finished handlers and reads the cell width that onRoundRobbinForX uses. It
	/// then creates one CStoreMenuItem under RootGrid per entry in the store manager's list and
	/// finally selects Powerups.
	/// </summary>
	public void ShowStoreItems()
	{
		ShowUserStats();
		m_DraggablePanel.onDragFinished = onDragFinished;
		m_SubDraggablePanel.onDragFinished = onDragFinishedSub;
		m_fCellWidth = RootGrid.cellWidth;
		
		m_DraggablePanel.ResetPosition();
		m_DraggablePanel.UpdateScrollbars(true);
		m_SubDraggablePanel.disableDragIfFits = true;

		if (m_storeManager != null)
		{
			for (int i = 0; i < m_storeManager.m_lstOfStoreItem.Count; i++)
			{
				int selection;

				// Reorders the manager's list: position i in the row takes the item at index
				// selection. Positions beyond 14 fall back to index 8 and log a warning.
				switch(i)
				{
				case 0:		selection = 8;	break;
				case 1:		selection = 1;	break;
				case 2:		selection = 4;	break;
				case 3:		selection = 0; 	break;
				case 4:		selection = 2; 	break;
				case 5:		selection = 5; 	break;
				case 6:		selection = 3; 	break;
				case 7:		selection = 6; 	break;
				case 8:		selection = 11; break;
				case 9:		selection = 13; break;
				case 10:	selection = 7; 	break;
				case 11:	selection = 9; 	break;
				case 12:	selection = 10; break;
				case 13:	selection = 12; break;
				case 14:	selection = 14; break;
				default:	selection = 8; 
					CLog.Warn("Default icons is shown :");break;
				}

				CStoreItemType m_stroreitem = m_storeManager.m_lstOfStoreItem[selection];

				if (m_stroreitem != null)
				{
					// Each button gets the shared callback, panel and grid, and its m_id is the
					// integer value of its EStoreObjectType.
					CStoreMenuItem m_storemenuitem = NGUITools.AddChild(RootGrid.gameObject, m_storeMenuItem.gameObject).GetComponent<CStoreMenuItem>();
					m_storemenuitem.m_INGUINewStoreStateCallBack = m_INGUINewStoreStateCallBack;
					m_storemenuitem.m_DraggablePanel = m_DraggablePanel;
					m_storemenuitem.m_RootGrid = RootGrid;
					m_storemenuitem.StoreItem = m_stroreitem;
					m_storemenuitem.m_StoreObjectType = m_stroreitem.m_StoreObjectType;
					m_storemenuitem.m_Icon.spriteName = m_stroreitem.m_TextureName;
					m_storemenuitem.m_StoreObjectType = m_stroreitem.m_StoreObjectType;
					m_storemenuitem.m_strCategory = m_stroreitem.m_strCategoryName;
					m_storemenuitem.m_id = (int)m_stroreitem.m_StoreObjectType;
					m_storemenuitem.m_Icon.MakePixelPerfect();
					m_storemenuitem.ShowStoreMenuItem();
					m_lstOfChild.Add(m_storemenuitem);
				}
			}
		}
		m_DraggablePanel.ResetPosition();
		m_DraggablePanel.UpdateScrollbars(true);
		
		// The row starts on the first category, which also pauses the wrap-around in
		// onRoundRobbinForX.
		currEnumCount = minEnumCount;
		CCustmizeObject.EStoreObjectType _powerup = CCustmizeObject.EStoreObjectType.Powerups;
		OnGetStoreItem(_powerup);
	}

	public void AnimateStore()
	{
		m_animate.moveLeft(m_centerPanel.gameObject , 0.4f , 0.3f , iTween.EaseType.easeOutBack ,200f);
		m_animate.moveLeft(m_rightPanel.gameObject , 0.4f , 0.9f , iTween.EaseType.easeInElastic , 0);
	}

	/// <summary>
	/// Drops the buttons' references and empties m_lstOfChild; the button GameObjects themselves
	/// stay in RootGrid.
	/// </summary>
	public void UnReferenceAll()
	{
		foreach (CStoreMenuItem tempItem in m_lstOfChild)
		{
			tempItem.m_DraggablePanel = null;
			tempItem.m_RootGrid = null;
			tempItem.m_Icon.spriteName = null;
			tempItem.StoreItem = null;
		}
		m_lstOfChild.Clear();
	}

	/// <summary>
	/// Uses the first button in m_lstOfChild whose type matches. It shows that button's category
	/// name and springs the row so the button sits at the panel origin. It then reports the type,
	/// item and id to the callback; if no button matches, nothing changes.
	/// </summary>
	public void OnGetStoreItem(CCustmizeObject.EStoreObjectType a_storetype)
	{
		for (int i = 0; i < m_lstOfChild.Count; i++)
		{
			CStoreMenuItem tempItem = m_lstOfChild[i];
			if (tempItem.m_StoreObjectType == a_storetype)
			{
				m_catergory.text = tempItem.m_strCategory;
				// Example: a match at index 3 with cell width 200 gives x 600, so the panel
				// springs to local x -600.
				float xpos = RootGrid.cellWidth * i;
				Vector3 target = new Vector3(xpos, 0f, 0f);
				SpringPanel.Begin(m_DraggablePanel.gameObject, -target, 8f);
				m_INGUINewStoreStateCallBack.OnItemClicked(a_storetype, tempItem.StoreItem, tempItem.m_id);
				break;
			}
		}
	}

	/// <summary>
	/// After a drag on the category row, it takes the first child whose world x is between 0.4 and
	/// 0.8. That child's world position is converted into the panel's local space, and the panel
	/// springs to the negated point, bringing the child to the origin.
	/// </summary>
	public void onDragFinished()
	{
		for (int i = 0; i < m_lstOfChild.Count; i++)
		{
			CStoreMenuItem tempItem = m_lstOfChild[i];
			GameObject tempgameobject = tempItem.gameObject;
			if (tempgameobject != null)
			{
				float xpos = tempgameobject.transform.position.x;
				
				if (xpos >= m_rightCenterSideBound && xpos <= m_rightUpSideBound)
				{
					CLog.Add(tempItem.m_Icon.spriteName + " -- " + xpos + " :: " + m_fDownSideBound);
					
					Vector3 temppos = m_DraggablePanel.transform.worldToLocalMatrix.MultiplyPoint3x4(tempgameobject.transform.position);
					SpringPanel.Begin(m_DraggablePanel.gameObject, -temppos, 8f);
					break;
				}
			}
		}
	}

	/// <summary>
	/// Destroys children from the last index down with DestroyImmediate, so childCount is already
	/// reduced when CheckNoOfGrids runs afterwards.
	/// </summary>
	public void ResetSubMenuLog()
	{
		if (SubGrid)
		{
			int count = SubGrid.transform.childCount;
			for (int i = count - 1; i >= 0; --i)
			{
				Transform t = SubGrid.transform.GetChild(i);
				DestroyImmediate(t.gameObject);
				SubGrid.repositionNow = true;
			}
		}
	}
	/// <summary>
	/// Rebuilds the item grid for one category: old icons are removed, and one CSubMenuItem is
	/// created per customize object, including for null entries.
	/// </summary>
	public void AddSubMenuItems(CStoreItemType StoreItem)
	{
		ResetSubMenuLog();
		m_lstOfSubMenu.Clear();

		for (int i = 0; i < StoreItem.m_CustmizeObjectList.Count; i++)
		{
			CCustmizeObject tempitem = StoreItem.m_CustmizeObjectList[i];
			CSubMenuItem tempsubitem = NGUITools.AddChild(SubGrid.gameObject, m_subMenuItem.gameObject).GetComponent<CSubMenuItem>();
			if (tempitem != null)
			{
				// The atlas whose m_ObjectType matches the object's type is also stored on the
				// object. The sprite name is the icon image name with its last eight characters
				// removed, so names shorter than eight characters make Remove throw.
				foreach (CStoreIconAtlas tempiconatlas in m_lstOfIconAtlas)
				{
					if (StoreItem.m_CustmizeObjectList[i].m_StoreObjectType == tempiconatlas.m_ObjectType)
					{
						tempitem.m_Atlas = tempiconatlas.m_Atlas;
						tempsubitem.m_icon.atlas = tempiconatlas.m_Atlas;
						string tempname = tempitem.m_strIconImage.Remove(tempitem.m_strIconImage.Length - 8);
						
						tempsubitem.m_icon.spriteName = tempname;
						tempsubitem.m_SubDraggablePanel = m_SubDraggablePanel;
						tempsubitem.m_icon.MakePixelPerfect();
					}
				}
			}

			// Objects with a display texture are set up again from their stored atlas; if none is
			// set, only a warning is logged.
			if (tempitem != null && tempitem.m_DisplayTexture != null)
			{
				if (tempitem.m_Atlas != null)
				{
					tempsubitem.m_icon.atlas = tempitem.m_Atlas;
					string tempname = tempitem.m_strIconImage.Remove(tempitem.m_strIconImage.Length - 8);
					tempsubitem.m_icon.spriteName = tempname;
					tempsubitem.m_SubDraggablePanel = m_SubDraggablePanel;
				}
				else
				{
					CLog.Warn("Atlases not created:");
				}
			}
			tempsubitem.m_INGUINewStoreStateCallBack = m_INGUINewStoreStateCallBack;
			tempsubitem.m_obj = tempitem;
			tempsubitem.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
			tempsubitem.ShowIcons();
			m_lstOfSubMenu.Add(tempsubitem);
		}
		RepositionSubMenuGrids();

		
		CheckNoOfGrids();

		// Sets the top limit that checkWalls clamps against for this grid.
		oy = -2.13981f;
		CLog.Add ("Difference in original y ------------------------------------------------------------- " + oy + " ------------ "  + m_SubDraggablePanel.transform.localPosition.y);
	}
	/// <summary>
	/// With more than four icons outside the tutorial, the down arrow is enabled and checkWalls
	/// then decides both arrows from the grid position. Otherwise both arrows are hidden and their
	/// colliders switched off.
	/// </summary>
	public void CheckNoOfGrids()
	{
		if (SubGrid.transform.childCount > 4 && CGameData.TutorialStatus!=CGameData.eTutorialStatus.StoreTutorial)
		{
			m_up.gameObject.GetComponent<BoxCollider>().enabled = false;
			m_down.gameObject.GetComponent<BoxCollider>().enabled = true;
			NGUITools.SetActive(m_up.gameObject, false);
			NGUITools.SetActive(m_down.gameObject, true);
			checkWalls(m_SubDraggablePanel.transform.localPosition.y);
		}
		else
		{
			m_up.gameObject.GetComponent<BoxCollider>().enabled = false;
			m_down.gameObject.GetComponent<BoxCollider>().enabled = false;
			NGUITools.SetActive(m_up.gameObject, false);
			NGUITools.SetActive(m_down.gameObject, false);
		}
	}

	/// <summary>
	/// ResetPosition runs before the grid is flagged for repositioning, and the scrollbars are
	/// refreshed afterwards.
	/// </summary>
	public void RepositionSubMenuGrids()
	{
		m_SubDraggablePanel.ResetPosition();
		SubGrid.repositionNow = true;
		
		m_SubDraggablePanel.UpdateScrollbars(true);
	}
	/// <summary>
	/// The Back, add-cash and add-coins handlers do nothing during the store tutorial, and skip the
	/// callback when none is assigned.
	/// </summary>
	public void OnBackButtonClicked()
	{
		if( CGameData.TutorialStatus == CGameData.eTutorialStatus.StoreTutorial )
			return;

		if (m_INGUINewStoreStateCallBack != null)
		{
			m_INGUINewStoreStateCallBack.OnBackToMainMenu();
		}
	}

	public void OnAddCashBtn()
	{
		if( CGameData.TutorialStatus == CGameData.eTutorialStatus.StoreTutorial )
			return;

		IXVANIAFlurryAnalyticsManager.LogEvent(CGameData.s_eFlurryEvent.DIAMOND_ADD_STORE.ToString(), true, false);
		CLog.Add("cash button from store clicked :");
		if (m_INGUINewStoreStateCallBack != null)
		{
			m_INGUINewStoreStateCallBack.OnAddCashBtn();
		}
		CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.menu_button_click);
	}

	public void OnAddCoinsBtn()
	{
		if( CGameData.TutorialStatus == CGameData.eTutorialStatus.StoreTutorial )
			return;

		if (m_INGUINewStoreStateCallBack != null)
		{
			m_INGUINewStoreStateCallBack.OnAddCoinsBtn();
		}
		CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.menu_button_click);
	}

	/// <summary>
	/// Calls ShowIcons on every current item icon so each one refreshes its appearance.
	/// </summary>
	public void ChangeColors()
	{
		for (int i = 0; i < m_lstOfSubMenu.Count; i++)
		{
			CSubMenuItem tempItem = m_lstOfSubMenu[i];
			tempItem.ShowIcons();
		}
	}

	/// <summary>
	/// With the arrow setting at 1, both arrows spin at 100 degrees per second around z, the second
	/// one 90 degrees ahead. While character rotation is active, each frame's mouse movement turns
	/// the store character until a click is newly released, which logs an event and ends the
	/// rotation.
	/// </summary>
	override protected void OnGameUpdate(float a_fDeltaTime)
	{
		base.OnGameUpdate(a_fDeltaTime);

		if (m_CharacterArrowSetting == 1)
		{
			m_arrow.transform.rotation = Quaternion.Euler(new Vector3(70, 0, m_rotation));
			m_arrow2.transform.rotation = Quaternion.Euler(new Vector3(70, 180, m_rotation + 90));
			
			m_rotation -= (100) * a_fDeltaTime;
			if (m_rotation <= -360)
			{
				m_rotation = 0;
			}
		}
		if (m_bCharacterRotationActive)
		{
			if (CGameInputManager.GetInputManagerInstance().IsClickNewlyReleasedWithoutUseUp())
			{
				IXVANIAFlurryAnalyticsManager.LogEvent(CGameData.s_eFlurryEvent.CHAR_ROTATE_STORE.ToString(), true, false);
				m_bCharacterRotationActive = false;
			}
			else if (m_storeManager != null)
			{
				m_storeManager.RotateCharacter(CGameInputManager.GetInputManagerInstance().CurrentFrameMouseChange());
			}
		}
	}

	/// <summary>
	/// Aims one row height toward the top (lower y); checkWalls clamps the value and hides the up
	/// arrow at the limit.
	/// </summary>
	public void OnUpScrollButtonClick()
	{
		if( CGameData.TutorialStatus == CGameData.eTutorialStatus.StoreTutorial )
			return;

		CGameSoundManager.GetSoundManagerInstance().PlayDefaultSecondaryMenuButtonSound();
		IXVANIAFlurryAnalyticsManager.LogEvent(CGameData.s_eFlurryEvent.STORE_UP.ToString(), true, false);
		CLog.Add("up");
		float newy = m_SubDraggablePanel.transform.localPosition.y - SubGrid.cellHeight;
		checkWalls(newy);
	}

	/// <summary>
	/// Aims one row height toward the bottom (higher y); checkWalls clamps the value at the bottom
	/// border.
	/// </summary>
	public void OnDownScrollButtonClick()
	{
		if( CGameData.TutorialStatus == CGameData.eTutorialStatus.StoreTutorial )
			return;

		CGameSoundManager.GetSoundManagerInstance().PlayDefaultSecondaryMenuButtonSound();
		IXVANIAFlurryAnalyticsManager.LogEvent(CGameData.s_eFlurryEvent.STORE_DOWN.ToString(), true, false);
		CLog.Add("down ");
		float newy = m_SubDraggablePanel.transform.localPosition.y + SubGrid.cellHeight;
		checkWalls(newy);
	}

	/// <summary>
	/// Shows and enables both arrows, clamps newy to the range from oy to a bottom border, and
	/// springs the item grid there. The arrow on the side where clamping happened is hidden. The
	/// bottom border is the row count, childCount/2 rounded up, times the cell height, minus 100.
	/// Example: 5 icons and a cell height of 150 give 3 rows and a border of 350. In the tutorial
	/// both arrows end hidden whatever the position.
	/// </summary>
	public void checkWalls(float newy)
	{
		NGUITools.SetActive(m_up.gameObject, true);
		m_up.enabled = true;
		NGUITools.SetActive(m_down.gameObject, true);
		m_down.enabled = true;
		
		m_up.gameObject.GetComponent<BoxCollider>().enabled = true;
		m_down.gameObject.GetComponent<BoxCollider>().enabled = true;
		
		// childCount / 2 is integer division, so Floor has no effect, and the odd-count increment
		// rounds up.
		float diff = Mathf.Floor(SubGrid.transform.childCount / 2);
		if (SubGrid.transform.childCount % 2 != 0)
		{
			diff++;
		}
		float bottomborder = (diff * SubGrid.cellHeight) - 100;
		
		// Only one limit can apply; the top check wins if the bottom border is below oy.
		if (newy <= oy)
		{
			CLog.Add("top border is getting restricted " + oy);
			newy = oy;
			NGUITools.SetActive(m_up.gameObject, false);
			m_up.enabled = false;
			m_up.gameObject.GetComponent<BoxCollider>().enabled = false;
		}
		else if (newy >= bottomborder)
		{
			CLog.Add("bottom border is getting restricted " + bottomborder);
			newy = bottomborder;
			NGUITools.SetActive(m_down.gameObject, false);
			m_down.enabled = false;
			m_down.gameObject.GetComponent<BoxCollider>().enabled = false;
		}
		Vector3 vec = new Vector3(m_SubDraggablePanel.transform.localPosition.x, newy, -3); // z = -3
		SpringPanel.Begin(m_SubDraggablePanel.gameObject, vec , 8f);

		if( CGameData.TutorialStatus == CGameData.eTutorialStatus.StoreTutorial )
		{
			NGUITools.SetActive(m_up.gameObject, false);
			m_up.enabled = false;
			m_up.gameObject.GetComponent<BoxCollider>().enabled = false;

			NGUITools.SetActive(m_down.gameObject, false);
			m_down.enabled = false;
			m_down.gameObject.GetComponent<BoxCollider>().enabled = false;
		}
	}

	/// <summary>
	/// Starts drag rotation of the character and turns the hint arrows off for good by clearing the
	/// shared setting.
	/// </summary>
	private void CharacterPanelClicked()
	{
		m_bCharacterRotationActive = true;
		GameUIManager.CharacterArrowSetting = 0;
		ShowHideArrow();
	}

	/// <summary>
	/// After a drag on the item grid, it refreshes icon colours and snaps the grid back inside its
	/// limits.
	/// </summary>
	public void onDragFinishedSub()
	{
		ChangeColors();
		CLog.Add("onDragFinishedSub");
		checkWalls(m_SubDraggablePanel.transform.localPosition.y);
	}

	/// <summary>
	/// Moves the row one cell right and steps the category back. Indices 9 to 12 collapse to 8 and
	/// 14 becomes 13, so stepping left from 13 lands on 8 and from 15 lands on 13. showStoreItem
	/// wraps values outside the range.
	/// </summary>
	public void OnLeftScrollButtonClick()
	{
		if( CGameData.TutorialStatus == CGameData.eTutorialStatus.StoreTutorial )
			return;

		IXVANIAFlurryAnalyticsManager.LogEvent(CGameData.s_eFlurryEvent.STORE_LEFT.ToString(), true, false);
		CGameSoundManager.GetSoundManagerInstance().PlayDefaultSecondaryMenuButtonSound();
		CLog.Add("Left");
		float newy = m_DraggablePanel.transform.localPosition.x + RootGrid.cellWidth;
		Vector3 vec = new Vector3(newy, m_DraggablePanel.transform.localPosition.y, -3); // z = -3
		SpringPanel.Begin(m_DraggablePanel.gameObject, vec, 80f);
		currEnumCount--;
		if (currEnumCount == 9 || currEnumCount == 10 || currEnumCount == 11 || currEnumCount == 12)
		{
			currEnumCount = 8;
		}
		if (currEnumCount == 14)
		{
			currEnumCount--;
		}
		showStoreItem();
	}
	
	/// <summary>
	/// Mirror of the left button: indices 9 to 12 jump to 13 and 14 to 15, so the cursor runs 8,
	/// 13, 15 before wrapping.
	/// </summary>
	public void OnRightScrollButtonClick()
	{
		if( CGameData.TutorialStatus == CGameData.eTutorialStatus.StoreTutorial )
			return;

		IXVANIAFlurryAnalyticsManager.LogEvent(CGameData.s_eFlurryEvent.STORE_RIGHT.ToString(), true, false);
		CGameSoundManager.GetSoundManagerInstance().PlayDefaultSecondaryMenuButtonSound();
		CLog.Add("Right ");
		float newy = m_DraggablePanel.transform.localPosition.x - RootGrid.cellWidth;
		Vector3 vec = new Vector3(newy, m_DraggablePanel.transform.localPosition.y, -3); // z = -3
		SpringPanel.Begin(m_DraggablePanel.gameObject, vec, 80f);
		currEnumCount++;

		if (currEnumCount == 9 || currEnumCount == 10 || currEnumCount == 11 || currEnumCount == 12)
		{
			currEnumCount = 13;
		}
			

		if (currEnumCount == 14)
		{
			currEnumCount++;
		}
		showStoreItem();
	}
	
	/// <summary>
	/// Wraps the cursor (above max to min, below min to max) and maps it to a category type;
	/// unlisted values fall back to Powerups. Landing on the first category also asks RootGrid to
	/// reposition its children.
	/// </summary>
	public void showStoreItem()
	{
		CLog.Add("BF : " + currEnumCount + " ======================================== " + minEnumCount + " ================== " + maxEnumCount);

		if (currEnumCount > maxEnumCount)
		{
			CLog.Add("reached maxEnumCount");
			currEnumCount = minEnumCount;
		}
		else if (currEnumCount < minEnumCount)
		{
			CLog.Add("reached minEnumCount");
			currEnumCount = maxEnumCount;
		}
		CLog.Add("AF : " + currEnumCount + " ======================================== " + minEnumCount + " ================== " + maxEnumCount);

		CCustmizeObject.EStoreObjectType itemType;

		switch (currEnumCount)
		{
		case 0:	itemType =	CCustmizeObject.EStoreObjectType.Powerups;				break;
		case 1:	itemType =	CCustmizeObject.EStoreObjectType.Powerups;				break;
		case 2:	itemType =	CCustmizeObject.EStoreObjectType.Hat;					break;
		case 3:	itemType =	CCustmizeObject.EStoreObjectType.Torso; 				break;
		case 4:	itemType =	CCustmizeObject.EStoreObjectType.Bat; 					break;
		case 5:	itemType =	CCustmizeObject.EStoreObjectType.Leg; 					break;
		case 6:	itemType =	CCustmizeObject.EStoreObjectType.shoe; 					break;
		case 7:	itemType =	CCustmizeObject.EStoreObjectType.Skin; 					break;
		case 8:	itemType =	CCustmizeObject.EStoreObjectType.Packages; 				break;
		case 9:	itemType =	CCustmizeObject.EStoreObjectType.Powerups; 	break;
		case 10:itemType =	CCustmizeObject.EStoreObjectType.Powerups; 		break;
		case 11:itemType =	CCustmizeObject.EStoreObjectType.Powerups; 		break;
		case 12:itemType =	CCustmizeObject.EStoreObjectType.Powerups; 	break;
		case 13:itemType =	CCustmizeObject.EStoreObjectType.Owned; 	break;
		case 14:itemType =	CCustmizeObject.EStoreObjectType.Powerups;		break;
		case 15:itemType =	CCustmizeObject.EStoreObjectType.PermentModifier;		break;
		case 16:itemType =	CCustmizeObject.EStoreObjectType.Powerups;		break;
		case 17:itemType =	CCustmizeObject.EStoreObjectType.Powerups;		break;
		default: CLog.Add("Default case used");itemType =	CCustmizeObject.EStoreObjectType.Powerups; 			break;
		}
		

		OnGetStoreItem(itemType);

		if (currEnumCount == minEnumCount)
		{
			RootGrid.repositionNow = true;
		}
	}

	/// <summary>
	/// Copies the global arrow setting into m_CharacterArrowSetting, which OnGameUpdate checks, and
	/// shows the arrows only when it is 1.
	/// </summary>
	public void ShowHideArrow()
	{
		m_CharacterArrowSetting = GameUIManager.CharacterArrowSetting;
		if(GameUIManager.CharacterArrowSetting == 1)
		{
			NGUITools.SetActive(m_arrow.gameObject, true);
			NGUITools.SetActive(m_arrow2.gameObject, true);
		}
		else
		{
			NGUITools.SetActive(m_arrow.gameObject, false);
			NGUITools.SetActive(m_arrow2.gameObject, false);
		}
	}

	/// <summary>
	/// Sets every category icon to its base sprite name plus "_grey".
	/// </summary>
	public void setGreyicons()
	{		
		string _grey = "_grey";
		
		m_bat.spriteName = m_batname + _grey;
		m_PowerUp.spriteName = m_PowerUpname + _grey;
		m_Headgear.spriteName = m_Headgearname + _grey;
		m_Torso.spriteName = m_Torsoname + _grey;;
		m_Pants.spriteName = m_Pantsname + _grey;
		m_Shoes.spriteName = m_Shoesname + _grey;
		m_Skin.spriteName = m_Skinname + _grey;
		
		m_character.spriteName = m_charactername + _grey;
		m_Equipped.spriteName = m_Equippedname + _grey;
		m_coins.spriteName = m_coinsname + _grey;
	}
	
	/// <summary>
	/// Greys all icons, then restores the plain sprite for the given type; types not listed in the
	/// switch leave every icon grey.
	/// </summary>
	public void SetCategoryIcon (CCustmizeObject.EStoreObjectType a_Storeitem)
	{
		setGreyicons();

		CLog.Add("a_Storeitem : " + a_Storeitem);

		switch(a_Storeitem)
		{
		case CCustmizeObject.EStoreObjectType.Bat:
			m_bat.spriteName = m_batname;
			break;
		case CCustmizeObject.EStoreObjectType.Powerups:
			m_PowerUp.spriteName = m_PowerUpname;
			break;
		case CCustmizeObject.EStoreObjectType.Hat:
			m_Headgear.spriteName = m_Headgearname;
			break;
		case CCustmizeObject.EStoreObjectType.Torso:
			m_Torso.spriteName = m_Torsoname;
			break;
		case CCustmizeObject.EStoreObjectType.Leg:
			m_Pants.spriteName = m_Pantsname;
			break;
		case CCustmizeObject.EStoreObjectType.shoe:
			m_Shoes.spriteName = m_Shoesname;
			break;
		case CCustmizeObject.EStoreObjectType.Skin:
			m_Skin.spriteName = m_Skinname;
			break;
		case CCustmizeObject.EStoreObjectType.Packages:
			m_character.spriteName = m_charactername;
			break;
		case CCustmizeObject.EStoreObjectType.Owned:
			m_Equipped.spriteName = m_Equippedname;
			break;
		case CCustmizeObject.EStoreObjectType.PermentModifier:
			m_coins.spriteName = m_coinsname;
			break;
		}
	}

	/// <summary>
	/// In the store tutorial it hides the back, diamond, left and right buttons, leaving category
	/// changes to the tutorial flow.
	/// </summary>
	void SetTutorialStuff()
	{
		if( CGameData.TutorialStatus == CGameData.eTutorialStatus.StoreTutorial )
		{
			NGUITools.SetActive(m_backbtn.gameObject, false);
			NGUITools.SetActive(m_DiamondBtn.gameObject, false);
			NGUITools.SetActive(m_left.gameObject, false);
			NGUITools.SetActive(m_right.gameObject, false);
		}
	}

	/// <summary>
	/// Jumps straight to the PermentModifier category by setting the cursor to 15 and selecting it.
	/// It then simulates a release on the first item icon if m_lstOfSubMenu holds any at that
	/// point.
	/// </summary>
	public void showPorker()
	{
		m_INGUINewStoreStateCallBack.ShowCharacterAfterMiliSec();

		CCustmizeObject.EStoreObjectType _powerup = CCustmizeObject.EStoreObjectType.PermentModifier;
		currEnumCount = 15;
		OnGetStoreItem(_powerup);
		
		
		if (m_lstOfSubMenu != null && m_lstOfSubMenu.Count > 0)
		{
			CSubMenuItem tempitem = m_lstOfSubMenu[0];
			if (tempitem != null)
			{
				tempitem.OnButtonReleased();
				CLog.Warn("AddSubMenuItems from porker: ");
			}
		}
	}
}
