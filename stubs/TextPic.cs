// Stand-in for TextPic of Unity UI Extensions, which no registry serves: a Text with links <a href=NAME>label</a>;
// a click at a position along its shown text (labels without tags) raises onHrefClick with the NAME there.
using System.Text.RegularExpressions;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI.Extensions;

public class TextPic : Text, IPointerClickHandler
{
    public UnityEvent<string> onHrefClick = new UnityEvent<string>();

    public void OnPointerClick(PointerEventData eventData)
    {
        int shownLength = 0, textIndex = 0;
        foreach (Match link in Regex.Matches(text, "<a href=([^>]+)>(.*?)</a>"))
        {
            shownLength += link.Index - textIndex;
            textIndex = link.Index + link.Length;
            float position = eventData.position.x - shownLength;
            shownLength += link.Groups[2].Length;
            if (position >= 0 && position < link.Groups[2].Length)
            {
                onHrefClick.Invoke(link.Groups[1].Value);
            }
        }
    }
}
