/// <summary>
/// Marks the state that owns the error popup page; the page keeps it as its callback.
/// </summary>
public interface INGUIErrorPopupStateCallBack
{
}
