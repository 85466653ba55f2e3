// Stand-in for UnityEngine.GUIElement and UnityEngine.GUIText: a screen text (only its type is used).
namespace UnityEngine
{
	public class GUIElement : Behaviour
	{
	}

	public class GUIText : GUIElement
	{
	}
}
