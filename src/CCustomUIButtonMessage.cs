/*
 * Sends OnChallengeRecordButtonClicked to the target with the record index as a string, without
 * error if nothing receives it.
 */
using UnityEngine;

public class CCustomUIButtonMessage : UIButtonMessage
{
	public	int		m_iRecordID;
	
	public int RecordID
	{
		set
		{
			m_iRecordID = value;
		}
		
		get
		{
			return m_iRecordID;
		}
	}
	
	public override void Send ()
	{
		target.SendMessage("OnChallengeRecordButtonClicked", m_iRecordID.ToString(), SendMessageOptions.DontRequireReceiver);
	}
}
