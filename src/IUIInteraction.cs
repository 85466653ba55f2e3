/// <summary>
/// Page show and hide hooks, plus click handling by integer object id.
/// </summary>
public interface IUIInteraction
{
	void OnClick(int a_iObjectID);

	void HidePage();

	void ShowPage();
}
