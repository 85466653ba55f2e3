/// <summary>
/// The yes and no answers for the network on/off prompt.
/// </summary>
public interface INGUINetworkOnOffStateCallBack
{
	void OnYesButtonClicked();

	void OnNoButtonClicked();
}
