/// <summary>
/// Marks the state that owns the splash loader page; the page keeps it as its callback.
/// </summary>
public interface INGUISplashLoadingStateCallBack
{
}
