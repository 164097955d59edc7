// Stand-in for Unity's UI text label.
namespace UnityEngine.UI;

public class Text : Component
{
	public string text;
}
