/*
 * Serializable bundle of gameplay HUD label references with no logic of its own, and not a page.
 */
using System;
using UnityEngine;

[Serializable]
public class CNGUIGamePlayPage
{
		public UILabel m_RunPanelText;
		public UILabel m_TargetRunPanelText;
		public UILabel m_WicketPanelText;
		public UILabel m_PowerText;
		public UILabel m_TimingText;
		public System.Collections.Generic.List<UILabel> m_lstOfRunText;
}
