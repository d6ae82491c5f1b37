// Stand-in for Unity: the UI text that the HUD writes to.
namespace UnityEngine.UI;

public class Text
{
    public string text = "";
}
