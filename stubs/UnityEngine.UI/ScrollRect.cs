// Stand-in for UnityEngine.UI.ScrollRect (Unity can't be had here): lays the content's children in a row and keeps its horizontal scrollbar at the content's place.
namespace UnityEngine.UI
{
    public class ScrollRect : EventSystems.UIBehaviour
    {
        public RectTransform content, viewport;
        public Scrollbar horizontalScrollbar;

        void LateUpdate()
        {
            if (content == null || viewport == null || horizontalScrollbar == null) return;
            HorizontalOrVerticalLayoutGroup row = content.GetComponent<HorizontalOrVerticalLayoutGroup>();
            float gap = row != null ? row.spacing : 0f, width = 0f;
            foreach (Transform child in content)
                if (child.gameObject.activeSelf && child is RectTransform r)
                {
                    r.anchoredPosition = new Vector2(width + r.pivot.x * r.sizeDelta.x, r.anchoredPosition.y);
                    width += r.sizeDelta.x + gap;
                }
            width -= gap;
            float range = width - viewport.sizeDelta.x;
            float scrolled = -viewport.pivot.x * viewport.sizeDelta.x - content.anchoredPosition.x;
            horizontalScrollbar.value = range > 0f ? scrolled / range : 0f;
        }
    }
}
