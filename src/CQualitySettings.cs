using UnityEngine;

/// <summary>
/// GetDeviceData returns "L" on every call.
/// </summary>
public class CQualitySettings : MonoBehaviour {
	
	public string m_filename;
	// Use this for initialization
	void Start ()
	{	
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	public string GetDeviceData()
	{
		return "L";
	}
}
