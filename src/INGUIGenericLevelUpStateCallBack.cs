/// <summary>
/// The single OK-button hook for the generic level-up screen.
/// </summary>
public interface INGUIGenericLevelUpStateCallBack
{
	void OnOkButtonClicked();
}
