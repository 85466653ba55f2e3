/// <summary>
/// A parameterless void delegate used for UI callbacks.
/// </summary>
public delegate void UICallback();
