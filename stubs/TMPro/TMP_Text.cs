// Stand-in for TextMesh Pro's TMP_Text: holds text and colour, draws nothing (concrete so a scene can add it).
namespace TMPro
{
    public class TMP_Text : UnityEngine.UI.MaskableGraphic
    {
        public virtual string text { get; set; } = "";
    }
}
