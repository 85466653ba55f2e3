/// <summary>
/// Marks the state that owns the debug variables page; the page keeps it as its callback.
/// </summary>
public interface INGUIChangingVariablesStateCallBack
{
}
