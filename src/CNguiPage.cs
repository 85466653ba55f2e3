/*
 * Shared base for the menu pages. On top of the cached UI manager access it adds a page-type tag,
 * an in/out animation direction and a done flag.
 */
using UnityEngine;

public class CNguiPage : CNguiBasePage 
{
 	
	/// <summary>
	/// Values are numbered implicitly from None = 0 in declaration order. Inserting an entry
	/// mid-list shifts every later number, which changes what Unity reads back for enum fields
	/// already serialized as integers.
	/// </summary>
	public enum ENguiPageType
	{
		None,
		Loading,
		Splash,
		GuestLogin,
		MainMenu,
		GameLoading,				// loading for game play
		CommonBackground, 
		DailyBonus, 
		ChallengeLog,
		FriendsList,
		Objective,
		Store,
		Score,
		Result,
		Mode,
		SinglePlayerResult,
		InGameHud,
		LeaderBoard,
		MatchMaking,
		Sling,
		ErrorPopUp,
		GameStartEnd,
		NetworkOnOff,
		PauseMenu,
		Settings,
		LevelUpScreen,
		NotEnoughMoneyScreen,
		BuyConfirmationScreen,
		SendChallenge,
		Target,
		WinLoose,
		GenericLevelUp,
		ChangingVariables,
		NewStore,
		BuyStoreItem,
		LoadingFeedback,
		TutorialScreen,
		RecommendationEngineAd,
		Loadout,
		InAppPurchase,
		ProfileCard,
		SinglePlayerObjective,
		QuitGame,
		LifeGrantChance,
		AddRivals,
		Credits,
		FacebookScreen,
		SplashLoader, 
		TermsAndCondition,
		TipScreen,
		TutorialEndScreen,
		InAppLoader,
		AddMob,
		SmsPaymentConfirmation,		// page to confirm the buying with the SMS. 
		SmsSentConfirmation,		// sms has been sent. 
		SmsRedeem,					// sms has been redeemd.
		SmsHelpPage,				// descryption of iab sms
	}
	
	/// <summary>
	/// This field is public, so Unity serializes it and each page's type can be set in the
	/// inspector.
	/// </summary>
	public ENguiPageType m_NguiPageType;
	
	public enum EPageInOutAnimationDirection
	{
		/// <summary>
		/// Left is pinned to 0, so Right, Up and Down follow as 1, 2 and 3.
		/// </summary>
		Left = 0, 
		Right, 
		Up,
		Down, 
	}
	
	/// <summary>
	/// HideInInspector only hides the field in the editor; Unity still serializes it.
	/// </summary>
	[HideInInspector]
	public EPageInOutAnimationDirection m_pageInOutAnimationDirection;
	
	[HideInInspector]
	public bool m_bIsDone;
	
	/// <summary>
	/// Plain wrapper over m_bIsDone with no side effects. The field is also public, so it can be
	/// set directly, bypassing this property.
	/// </summary>
	public bool IsDone
	{
		get
		{
			return m_bIsDone;
		}
		set
		{
			m_bIsDone = value;
		}
	}
	
	protected override void OnGameUpdate( float a_fDeltaTime )
	{
		base.OnGameUpdate( a_fDeltaTime );
	}
    
    protected override void OnStart()
    {
        base.OnStart();        
    }
	
	public void pageInAnimation( CCustomUIPanel a_panel, EPageInOutAnimationDirection a_direction )
	{
	}
	
	private void pageInAnimationFromLeft( CCustomUIPanel a_panel )
	{
	}
	
	private void pageInAnimationFromRight( CCustomUIPanel a_panel )
	{
	}
	
	private void pageInAnimationFromUp( CCustomUIPanel a_panel )
	{
	}
	
	private void pageInAnimationFromDown( CCustomUIPanel a_panel )
	{
	}
	
	
	public void pageOutAnimation( CCustomUIPanel a_panel, EPageInOutAnimationDirection a_direction )
	{
	}
	
	private void pageOutAnimationToLeft( CCustomUIPanel a_panel )
	{
	}
	
	private void pageOutAnimationToRight( CCustomUIPanel a_panel )
	{
	}
	
	private void pageOutAnimationToUp( CCustomUIPanel a_panel )
	{
	}
	
	private void pageOutAnimationToDown( CCustomUIPanel a_panel )
	{		
	}
}
