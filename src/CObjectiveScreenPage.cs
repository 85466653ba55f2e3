using LORROTEC;
using UnityEngine;

/// <summary>
/// Shows only the two name labels, set by callers through the setters.
/// </summary>
public class CObjectiveScreenPage : CNguiPage 
{	
	
	// Objective Page already have username and oppname variables
	// Not using those for now.
	public UILabel m_userNameLabel;
	public UILabel m_opponentNameLabel;
	
	// updates the username and opponent name
	public void SetUserInfo( string a_name )
	{
		m_userNameLabel.text = a_name;
	}
	
	public void SetOpponentInfo( string a_name )
	{
		m_opponentNameLabel.text = a_name;
	}
}
