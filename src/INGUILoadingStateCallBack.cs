/// <summary>
/// Marks the state that owns the loading page; the page keeps it as its callback.
/// </summary>
public interface INGUILoadingStateCallBack
{
}
