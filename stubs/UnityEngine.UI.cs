// Stand-in for Unity's UI text (UnityEngine.UI): only the text that the scripts show.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }
}
