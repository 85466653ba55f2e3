/*
 * Drives the leaderboard screen, with four filter tabs (daily, weekly, all time, Facebook friends)
 * and two game modes (arcade, infinite). Each choice is passed to m_INGUILeaderBoardStateCallBack,
 * and the scrolling list is rebuilt later when ShowLeaderBoard is called. Every tab handler clears
 * the rows through ResetLog, resets all tab sprites, highlights the chosen tab and shows the
 * loader and event blocker. ShowLeaderBoard then hides both and clones m_LeaderBoardBar once per
 * entry into RootGrid. The up and down buttons and the end of a manual drag all go through
 * checkWalls, which keeps the panel's y between oy and a bottom limit worked out from the row
 * count. m_fbClicked is set by the tab handlers and read by ShowLeaderBoard to choose the
 * empty-list message.
 */
using System.Collections.Generic;
using UnityEngine;
using LORROTEC;

public class CLeaderBoardPage : CNguiPage
{
    // PAGE SPECIFIC
    public UIImageButton m_lastSelectedButton;
    public INGUILeaderBoardStateCallBack m_INGUILeaderBoardStateCallBack;
    public UISprite m_City;
    public UISprite m_Country;

    public UIImageButton m_Daily;
    public UIImageButton m_Weekly;
    public UIImageButton m_fb;
    public UIImageButton m_All;
    public UISprite m_SelectedSprite;

    public string m_dailySelectedSprite = "daily_button_rollover";
    public string m_weeklySelectedSprite = "weekly_button_rollover";
    public string m_AllSelectedSprite = "alltime_button_rollover";
    public string m_fbSelectedSprite = "facebook_button_rollover";

    public string m_dailySprite = "daily_button";
    public string m_weeklySprite = "weekly_button";
    public string m_AllSprite = "alltime_button";
    public string m_fbSprite = "facebook_button";

    public string m_onclickspritename ="Tab_button_small";
    public string m_originalspritename = "Tab_button_big";

    public UIGrid RootGrid;
    public UIDraggablePanel dragPanel;
    public CLeaderBoardBar m_LeaderBoardBar;
    public GameObject m_Loader;
    public GameObject m_EventBlocker;
    public UIPanel m_ScrollBar;
    public UILabel m_norecordlabel;
    public UISprite m_arcadeButton;
    public UISprite m_infiniteButton;
    public UILabel m_arcadeLabel;
    public UILabel m_infiniteLabel;

    /// <summary>
    /// These colors are assigned again in OnStart with the same values; the selected mode's label
    /// uses m_defaultColor and the other label uses m_onclickColor.
    /// </summary>
    private Color32 m_onclickColor = new Color32(24,103,156,255);
    private Color32 m_defaultColor = new Color32(255 , 255,255 , 255);

    public UISprite m_background;
    public bool  m_fbClicked = false;

    public UILabel m_highscoreLabel;

    public bool showFb;
    public UISprite m_InfinitemodeIcon;
    public UISprite m_ArcademodeIcon;
    public UISprite m_MultiplayerIcon;

    public UIImageButton m_up;
    public UIImageButton m_down;
 
     private float ox = 0;
     /// <summary>
     /// Top scroll limit for dragPanel's local y, set in OnStart; checkWalls clamps every target y
     /// to be no lower than this.
     /// </summary>
     private float oy;
 
    protected override void OnStart ()
    {
        base.OnStart ();

        Vector3 temp = m_background.transform.localScale;

        // Stretches the background to the screen's aspect ratio at stage height, e.g. a 1920x1080
        // screen with stageHeight 540 gives an x scale of 1920*540/1080 = 960.
        temp.x = Screen.width * GameUIManager.stageHeight/Screen.height;        
        
        m_background.transform.localScale = temp;
     
      
        m_onclickColor = new Color32(24,103,156,255);
        m_defaultColor = new Color32(255 , 255,255 , 255);

        oy = -8.000071f;

        m_fbClicked = false;
        m_norecordlabel.enabled = false;
        m_highscoreLabel.enabled = false;

        m_lastSelectedButton =m_All;    

        // Mode first, then tab: the arcade mode notification is sent before the all-time tab. If
        // the callback's sub-mode is Facebook, OnSelectionChange calls the Facebook tab handler,
        // and OnAllButtonClicked then replaces that selection with the all-time tab.
        OnSelectionChange("ARCADE MODE");
       
        OnAllButtonClicked();


        // Matches the arcade-selected look: the selected mode uses m_originalspritename and the
        // other mode uses m_onclickspritename. MakePixelPerfect resizes the sprite to its new
        // image.
        m_infiniteButton.spriteName = m_onclickspritename;
        m_infiniteButton.MakePixelPerfect();

        showFb = false;
     
         // Hooks the end of a manual drag, so a drag past either end springs back within the
         // limits in checkWalls.
         dragPanel.onDragFinished = onDragFinished;
    }

    private void onDragFinished()
    { checkWalls(dragPanel.transform.localPosition.y); }


    /// <summary>
    /// Shared preparation for every tab handler. The loader and event blocker stay visible until
    /// ShowLeaderBoard hides them.
    /// </summary>
    private void SelectLeaderBoardType()
    {   
        CGameSoundManager.GetSoundManagerInstance().PlayDefaultSecondaryMenuButtonSound();

        CLog.Add("select board typeeee ");
         ResetLog();
        // OriginalSPrites goes through ChangeSelectedSprite, so m_lastSelectedButton ends up as
        // m_Daily until the caller highlights its own tab.
        OriginalSPrites(); 
        NGUITools.SetActive(m_Loader, true);
        NGUITools.SetActive(m_EventBlocker.gameObject , true);
    }

    public void OnBackButtonClicked ()
    {
        if (m_INGUILeaderBoardStateCallBack != null)
        {
            m_INGUILeaderBoardStateCallBack.OnBackButtonClicked ();
        }
    }

    /// <summary>
    /// All four tab handlers keep the same order: clear the flag and labels, prepare, highlight,
    /// notify the callback, then hide the high score label.
    /// </summary>
    public void OnDailyButtonClicked ()
    {
        m_fbClicked =false;
        m_norecordlabel.enabled = false;
        SelectLeaderBoardType();
        ChangeSelectedSprite(m_Daily,m_dailySelectedSprite);
        if (m_INGUILeaderBoardStateCallBack != null)
        {
            m_INGUILeaderBoardStateCallBack.OnDailyButtonClicked ();
        }
        m_highscoreLabel.enabled = false;

    }

    public void OnWeeklyButtonClicked ()
    {
        m_fbClicked =false;
        m_norecordlabel.enabled =false;
        SelectLeaderBoardType();
        ChangeSelectedSprite(m_Weekly,m_weeklySelectedSprite);
        if (m_INGUILeaderBoardStateCallBack != null)
        {
            m_INGUILeaderBoardStateCallBack.OnWeeklyButtonClicked ();
        }
        m_highscoreLabel.enabled = false;
    }

    public void OnFacebookFriendsButtonClicked ()
    {
        CLog.Add("CLeaderBoardPage :: OnFacebookFriendsButtonClicked");
        // With m_fbClicked true, an empty result shows "No Record Found" only if PlayerPrefs holds
        // a FacebookAccessToken.
        m_fbClicked =true;
        m_norecordlabel.enabled =false;
        SelectLeaderBoardType();
        ChangeSelectedSprite(m_fb, m_fbSelectedSprite);
        if (m_INGUILeaderBoardStateCallBack != null)
        {
            m_INGUILeaderBoardStateCallBack.OnFacebookFriendsButtonClicked ();
        }
        m_highscoreLabel.enabled = false;
    }


    public void OnAllButtonClicked ()
    {
        m_fbClicked =false;        
        m_norecordlabel.enabled =false;
        SelectLeaderBoardType();  
         ChangeSelectedSprite (m_All, m_AllSelectedSprite);
        if (m_INGUILeaderBoardStateCallBack != null) {
            m_INGUILeaderBoardStateCallBack.OnAllButtonClicked ();
        }
        m_highscoreLabel.enabled = false;
    }
 
    /// <summary>
    /// Reads the list from the game FSM. A null list only hides the loader and blocker and clears
    /// the rows; no label or arrow is touched.
    /// </summary>
    public void ShowLeaderBoard()
    {
	     List<CLeaderBoardData> m_leaderBoardDataList = CGameFSM.GameFSM.GetLeaderBoardDataList();        

 
        NGUITools.SetActive(m_Loader,false);
        NGUITools.SetActive(m_EventBlocker.gameObject , false);


        ResetLog();
        if(m_leaderBoardDataList != null )
        {
            if(m_leaderBoardDataList.Count == 0)
            {
                // On the Facebook tab with an empty list and no stored token, the no-record label
                // stays disabled, as the tab handler left it.
                if(m_fbClicked)
                {
                    if(PlayerPrefs.HasKey("FacebookAccessToken") )
                    {
                        m_norecordlabel.text = "No Record Found";
                        m_highscoreLabel.gameObject.active = false;
                        m_norecordlabel.enabled=true;
                    }
                }
                else
                {
	                m_norecordlabel.text = "No Record Found";
                     m_highscoreLabel.gameObject.active = false;
	                m_norecordlabel.enabled=true;
                }
            }
            else
            {
                m_norecordlabel.enabled=false;
                m_highscoreLabel.gameObject.active = true;
            }          

 
 
		      // The same template bar is filled for each entry and then cloned into the grid by
		      // NGUITools.AddChild, so each row copies the template's state at that moment.
		      for(int i = 0 ; i < m_leaderBoardDataList.Count ; i++)
            {
                CLog.Add("ShowLeaderBoard ....."+m_leaderBoardDataList.Count + " :: "+ m_leaderBoardDataList[i].iRANK);

                // An entry is drawn as "user" only if it is the last entry and its uid is the
                // current user's. In a list of 11 where the player's row comes last, index 10 gets
                // "user" and display position 11. A matching uid anywhere earlier is drawn as
                // "worldplayers".
                if(m_leaderBoardDataList[i].iUID == CGameFSM.GameFSM.UserID && i == m_leaderBoardDataList.Count-1)
                {
                    m_LeaderBoardBar.ShowLeaderData(m_leaderBoardDataList[i].iNAME ,m_leaderBoardDataList[i].iRANK.ToString(),"user",m_leaderBoardDataList[i].iScore.ToString(),(i+1));
                   
                }
                else
                {
                    m_LeaderBoardBar.ShowLeaderData( m_leaderBoardDataList[i].iNAME , m_leaderBoardDataList[i].iRANK.ToString() ,"worldplayers",m_leaderBoardDataList[i].iScore.ToString() , (i+1));
                   
                }
                NGUITools.AddChild(RootGrid.gameObject , m_LeaderBoardBar.gameObject);
            }
		   // The panel goes back to its start position and the grid is flagged to lay out the new
		   // rows.
		   dragPanel.ResetPosition();
           RootGrid.repositionNow = true;
         // With 5 or more rows, only the down arrow shows because the list starts at the top; with
         // fewer rows, both arrows are hidden.
         if(m_leaderBoardDataList.Count >= 5)
            {
               NGUITools.SetActive (m_up.gameObject, false);
               NGUITools.SetActive (m_down.gameObject, true);
            }
            else
            {
                 NGUITools.SetActive (m_up.gameObject, false);
                 NGUITools.SetActive (m_down.gameObject, false);
            }
        }
    }

    public void OriginalSPrites()
    {
        CLog.Warn("settooriginal : ");
        ChangeSelectedSprite (m_fb, m_fbSprite);
        ChangeSelectedSprite (m_All, m_AllSprite);
        ChangeSelectedSprite (m_Weekly, m_weeklySprite);
        ChangeSelectedSprite (m_Daily, m_dailySprite);

    }


    /// <summary>
    /// Uses one sprite for the normal, hover and pressed states. Turning the button off and on
    /// makes it run its enable handling again, so it picks up the new sprite names. The button is
    /// also recorded as the last selected one.
    /// </summary>
    public void ChangeSelectedSprite (UIImageButton a_btn, string a_spritename)
    {
        CLog.Warn("ChangeSelectedSprite : " + a_spritename + " :: "+ a_btn.name);
        a_btn.normalSprite = a_spritename;
        a_btn.hoverSprite = a_spritename;
        a_btn.pressedSprite = a_spritename;
        a_btn.enabled = false;
        a_btn.enabled = true;
        m_lastSelectedButton = a_btn;
    }

    /// <summary>
    /// Shows the loader, though not the event blocker as the tab handlers do, then gives arcade the
    /// big sprite and default label color before passing the mode on.
    /// </summary>
    void OnArcadeButtonClicked ()
    {
        CLog.Add("OnArcadeButtonClicked");
        CGameSoundManager.GetSoundManagerInstance().PlayDefaultMenuButtonSound();
        ResetLog();
        // show loader here

         NGUITools.SetActive(m_Loader, true);

        m_arcadeButton.spriteName = m_originalspritename;
        m_infiniteButton.spriteName = m_onclickspritename;


        m_arcadeLabel.color = m_defaultColor;
        m_infiniteLabel.color = m_onclickColor;
        
          OnSelectionChange("ARCADE MODE");

         m_arcadeButton.MakePixelPerfect();
        m_infiniteButton.MakePixelPerfect();
        
    }

    void OnInfiniteButtonClicked ()
    {
        CLog.Add("OnInfiniteButtonClicked "+m_onclickspritename + " :: "+ m_originalspritename);
        CGameSoundManager.GetSoundManagerInstance().PlayDefaultMenuButtonSound();
        ResetLog();
        // show loader here

         NGUITools.SetActive(m_Loader, true);

        m_arcadeButton.spriteName = m_onclickspritename;
        m_infiniteButton.spriteName = m_originalspritename;

        m_infiniteLabel.color = m_defaultColor;
        m_arcadeLabel.color = m_onclickColor;

        OnSelectionChange("INFINITE MODE");

        m_arcadeButton.MakePixelPerfect();
        m_infiniteButton.MakePixelPerfect();
    }

    /// <summary>
    /// Only the exact strings "ARCADE MODE" and "INFINITE MODE" do anything. While the callback's
    /// sub-mode is Facebook, the Facebook tab handler reloads the board instead of the mode
    /// notification being sent.
    /// </summary>
    public void OnSelectionChange(string a_currentSelected)
    {
        CLog.Warn(">>>>>>>>>>>>>>INSIDESELECTIONCHANGE>>>>>>>>>>");
        if(a_currentSelected == "ARCADE MODE")
        {
            m_MultiplayerIcon.gameObject.active = false;
            m_InfinitemodeIcon.gameObject.active = false; 
           m_ArcademodeIcon.gameObject.active = true;

           if ( m_INGUILeaderBoardStateCallBack != null)
           {
			    if (m_INGUILeaderBoardStateCallBack.CurrentSubModeType() ==  CNGUILeaderBoardState.ELeaderboardSubMode.Facebook)
               {
                   OnFacebookFriendsButtonClicked ();
               }
               else
               { 
                m_INGUILeaderBoardStateCallBack.OnArcadeModeSelected ();
               }
           }
        }
        else if(a_currentSelected == "INFINITE MODE")
        {
            m_MultiplayerIcon.gameObject.active = false;
            m_ArcademodeIcon.gameObject.active = false; 
            m_InfinitemodeIcon.gameObject.active = true;
            
            if ( m_INGUILeaderBoardStateCallBack != null)
           {
			   if (m_INGUILeaderBoardStateCallBack.CurrentSubModeType() ==  CNGUILeaderBoardState.ELeaderboardSubMode.Facebook)
               {
                   OnFacebookFriendsButtonClicked ();
               }
               else
               {
               m_INGUILeaderBoardStateCallBack.OnInfiniteModeSelected ();
               }
           }
        }
    }

    public void  OnConnectAccountClicked()
    {
        if(m_INGUILeaderBoardStateCallBack != null)
         {
             m_INGUILeaderBoardStateCallBack.OnConnectAccountClicked();
         }
    }

    public void OnUpScrollButtonClick()
    {
        CGameSoundManager.GetSoundManagerInstance().PlayDefaultSecondaryMenuButtonSound();
        CLog.Add("up");
        // Moves one row toward the top, e.g. y 100 with cellHeight 60 gives a target of 40, which
        // checkWalls then clamps.
        float newy = dragPanel.transform.localPosition.y - RootGrid.cellHeight;
         checkWalls(newy);
    }

    public void OnDownScrollButtonClick()
    {
        CGameSoundManager.GetSoundManagerInstance().PlayDefaultSecondaryMenuButtonSound();
        CLog.Add("down ");
        float newy = dragPanel.transform.localPosition.y + RootGrid.cellHeight;
         checkWalls(newy);

    }



     /// <summary>
     /// Shows both arrows, then clamps the target. The bottom limit is childCount*cellHeight-190,
     /// e.g. 10 rows of 60 give 410. A target at or below oy is set to oy and hides the up arrow; a
     /// target at or above the bottom is set to the bottom and hides the down arrow. The top test
     /// runs first, so it wins when there are few rows. SpringPanel then animates to the target
     /// with a fixed z of -3.
     /// </summary>
     public void checkWalls(float newy)
     {

        NGUITools.SetActive (m_up.gameObject, true);
        NGUITools.SetActive (m_down.gameObject, true);

        float botY = RootGrid.transform.childCount*RootGrid.cellHeight -190;
        
        CLog.Warn("BOttom y : " + botY + " :: "+dragPanel.transform.position+ " :: "+dragPanel.transform.localPosition);
        
         if (newy <= oy) {
          CLog.Add("top border is getting restricted");
             newy = oy;
              NGUITools.SetActive (m_up.gameObject, false);
         }else if (newy >= botY){
          CLog.Add("bottom border is getting restricted");
             newy = botY;
              NGUITools.SetActive (m_down.gameObject, false);
         }
         
         Vector3 temp = new Vector3(dragPanel.transform.localPosition.x , newy, -3);
     
         SpringPanel.Begin(dragPanel.gameObject, temp, 8.0f);  
     }                                           

     /// <summary>
     /// Destroys the grid rows from last to first, because each removal shifts the indices after
     /// it. DestroyImmediate takes the rows out at once, so the rows ShowLeaderBoard adds right
     /// after are counted alone by checkWalls. A missing grid is skipped.
     /// </summary>
     public void ResetLog()
     {
       if (RootGrid)
        {
            int numChildren = RootGrid.transform.childCount;
            for (int i = numChildren - 1; i >= 0; i--)
            {
                Transform child = RootGrid.transform.GetChild(i);
                DestroyImmediate(child.gameObject);
                RootGrid.repositionNow = true;
            }
        }
    }

      /// <summary>
      /// Sends the same request as OnConnectAccountClicked, with a log entry.
      /// </summary>
      public void OnFbButtonClicked()
    {
        if(m_INGUILeaderBoardStateCallBack != null)
         {
             CLog.Add("OnFbButtonClicked");
             m_INGUILeaderBoardStateCallBack.OnConnectAccountClicked();
         }
      
    }

    public void HideLoader()
    {
        NGUITools.SetActive(m_Loader.gameObject , false);
    }

    /// <summary>
    /// A null message falls back to "No Record Found". Only the loader is hidden; the event blocker
    /// keeps whatever state it had.
    /// </summary>
    public void SetRecordLabel(string message)
    {
        if (message == null)
            message = "No Record Found";
        m_norecordlabel.enabled=true;
         m_norecordlabel.text = message;
        HideLoader();

    }
    /// <summary>
    /// Asks the state to load the Facebook board. It does not set m_fbClicked or the tab sprites.
    /// </summary>
    public void UserRegisteredCallBack()
    {
        if (m_INGUILeaderBoardStateCallBack != null)
        {
            m_INGUILeaderBoardStateCallBack.OnFacebookFriendsButtonClicked();
        }

    }
        

}
