/*
 * Row widget that shows a variable's name and value as text and keeps its id.
 */
using UnityEngine;


public class CVariablesPanel : MonoBehaviour 
{
	public 	UILabel 		m_VariableName;
	public 	UIInput 		m_Input;
	public int  id;
	
	public void FillData(string a_Varname, float a_Value, int a_id) 
	{
		m_VariableName.text = a_Varname;
		m_Input.text = "" + a_Value;
		id = a_id;
	}
	
}
