/*
 * Holds the button captions shared by the UI pages as static strings. Each caption is built once,
 * at class initialization, by appending _ver to a literal. Pages read them when they start, as
 * CAddMob and CAddRivals do for their labels.
 */
using UnityEngine;

public class CButtonNames
{
	/// <summary>
	/// Declared first because static initializers run in textual order. A caption declared above
	/// this field would read _ver as null, which string concatenation treats as empty.
	/// </summary>
	public static string _ver = string.Empty;

	/// <summary>
	/// Each concatenation happens once, so assigning _ver later leaves every caption as already
	/// built.
	/// </summary>
	public static string m_buystore_equip = "EQUIP" + _ver;
	public static string m_buystore_buy = "BUY" + _ver;
	public static string m_error_retry = "RETRY" + _ver;
	public static string m_error_quit = "QUIT" + _ver;
	public static string m_genericlevel_ok = "OK" + _ver;
	public static string m_genericlevel_store = "STORE" + _ver;
	public static string m_guestlogin = "GUEST LOGIN" + _ver;
	/// <summary>
	/// Captions may hold \n so the label wraps onto two lines.
	/// </summary>
	public static string m_fblogin = "LOGIN \n VIA" + _ver;
	public static string m_mainmenu_play = "PLAY" + _ver;
	public static string m_mainmenu_store = "STORE" + _ver;
	public static string m_mainmenu_mailbox = "MAILBOX" + _ver;
	public static string m_mainmenu_singleplayer = "SINGLE \n PLAYER" + _ver;
	public static string m_mainmenu_multiplayer = "MULTI \n PLAYER" + _ver;
	public static string m_networkOnOff_yes = "YES" + _ver;
	public static string m_networkOnOff_no = "NO" + _ver;
	public static string m_objective_start = "START" + _ver;
	public static string m_objective_quit = "BACK" + _ver;
	public static string m_objective_custommatch = "CUSTOM \n MATCH" + _ver;
	public static string m_singleplayerobjective_start = "START" + _ver;
	public static string m_singleplayerobjective_quit = "BACK" + _ver;
	public static string m_pausemenu_resume = "RESUME" + _ver;
	public static string m_pausemenu_quitgame = "QUIT" + _ver;
	public static string m_pausemenu_settings = "SETTINGS" + _ver;
	public static string m_pausemenu_redeem = "REDEEM CODE" + _ver;
	public static string m_sendchallenge = "SEND \n CHALLENGE" + _ver;
	public static string m_sendchallenge_quit = "OK" + _ver;
	public static string m_target_start = "START" + _ver;
	public static string m_target_quit = "BACK" + _ver;
	public static string m_winloose_rechallenge = "REMATCH" + _ver;
	/// <summary>
	/// Built from the literal alone, with no _ver appended.
	/// </summary>
	public static string m_winloose_continue = "OK";
	public static string m_winloose_quit = "QUIT" + _ver;
	public static string m_friendlist_hitoutfriends = "HITOUT \n FRIENDS" + _ver;
	public static string m_friendlist_fbfriends = "FACEBOOK \n FRIENDS" + _ver;
	public static string m_friendlist_worldplayers = "WORLD \n PLAYERS" + _ver;
	public static string m_singlePlayerResultScreen_ok = "OK" + _ver;
	public static string m_singlePlayerResultScreen_replay = "REPLAY" + _ver;
	public static string m_singlePlayerResultScreen_store = "STORE" + _ver;
	public static string m_quitgame_quit = "QUIT" + _ver;
	public static string m_quitgame_continue = "CONTINUE" + _ver;
	public static string m_dailybonus_skip = "SKIP" + _ver;
	public static string m_dailybonus_continue = "CONTINUE" + _ver;
	public static string m_addrivals_no = "NO" + _ver;
	public static string m_addrivals_yes = "YES" + _ver;

	public static string m_AdMob_skip = "SKIP" + _ver;
}
