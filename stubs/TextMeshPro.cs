// Stand-in for TextMeshPro's UI label.
namespace TMPro;

public class TextMeshProUGUI : UnityEngine.Component
{
	public string text;
}
