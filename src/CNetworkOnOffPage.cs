/*
 * Yes/no prompt page. OnStart fills the two button labels, AssignDescriptionText sets the prompt
 * body, and each button forwards to an optional callback that is skipped when unset.
 */
using UnityEngine;

public class CNetworkOnOffPage : CNguiPage 
{	
		public INGUINetworkOnOffStateCallBack m_INGUINetworkOnOffStateCallBack;
		
		public UILabel DescLbl;
		
		public UILabel m_yes;
		public UILabel m_no;
		
		public void AssignDescriptionText( string a_Desc )
		{
				DescLbl.text = a_Desc;
		}
		
		protected override void OnStart ()
		{
				base.OnStart ();
				// These are set at start, so any text given to the labels in the editor is
				// replaced.
				m_yes.text = CButtonNames.m_networkOnOff_yes;
				m_no.text  =  CButtonNames.m_networkOnOff_no;
		}
		
		public void OnYesButtonClicked()
		{
				if( m_INGUINetworkOnOffStateCallBack != null )
				{
					m_INGUINetworkOnOffStateCallBack.OnYesButtonClicked();
				}	
		}
		
		public void OnNoButtonClicked()
		{
				if( m_INGUINetworkOnOffStateCallBack != null )
				{
					m_INGUINetworkOnOffStateCallBack.OnNoButtonClicked();
				}	
		}
		
}
