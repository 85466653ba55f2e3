/// <summary>
/// Hooks for choosing single player or multiplayer on the mode screen.
/// </summary>
public interface INGUIModeStateCallBack
{
	void OnSinglePlayerClick();

	void OnMultiPlayerClicked();
}
