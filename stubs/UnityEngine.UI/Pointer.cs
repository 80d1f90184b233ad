// Stand-in for the player's pointer input (Unity can't be had here): taps and drags on UI objects, for the host and tests.
using System;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine.StandIn
{
    public static class Pointer
    {
        // A tap on go: PointerDown at the press, then PointerUp and PointerClick at the release, to the handlers on go (or its
        // nearest parent that has them), as Unity's input module does. A Button fires onClick only when active and interactable.
        // True if anything handled it.
        public static bool Down(GameObject go)
        {
            if (!Hit(go)) return false;
            PointerEventData data = Press(go);
            return Send<IPointerDownHandler>(go, data, EventTriggerType.PointerDown, h => h.OnPointerDown(data));
        }

        public static bool Up(GameObject go)
        {
            if (!Hit(go)) return false;
            PointerEventData data = Press(go);
            bool handled = Send<IPointerUpHandler>(go, data, EventTriggerType.PointerUp, h => h.OnPointerUp(data));
            return Send<IPointerClickHandler>(go, data, EventTriggerType.PointerClick, h => h.OnPointerClick(data)) | handled;
        }

        static PointerEventData Press(GameObject go)
        {
            return new PointerEventData { pointerPress = go, position = go.transform.position, button = PointerEventData.InputButton.Left };
        }

        // A drag on go by delta: BeginDrag, Drag, EndDrag to the drag handlers on go (or its nearest parent that has them).
        public static bool Drag(GameObject go, Vector2 delta)
        {
            if (!Hit(go)) return false;
            PointerEventData data = new PointerEventData { pointerPress = go, pointerDrag = go, position = go.transform.position, delta = delta, button = PointerEventData.InputButton.Left };
            bool handled = false;
            handled |= Send<IBeginDragHandler>(go, data, EventTriggerType.BeginDrag, h => h.OnBeginDrag(data));
            data.position += delta;
            handled |= Send<IDragHandler>(go, data, EventTriggerType.Drag, h => h.OnDrag(data));
            handled |= Send<IEndDragHandler>(go, data, EventTriggerType.EndDrag, h => h.OnEndDrag(data));
            return handled;
        }

        // The raycast as Unity's GraphicRaycaster sorts it: of the raycast targets drawn after go in its parent whose rect covers
        // go's, the topmost takes the tap; with none, go does. Without layout, an element of go's size sits where go sits, so only a
        // larger rect lies over it, and elements of other parents share a place only by chance.
        public static GameObject Raycast(GameObject go)
        {
            RectTransform own = go.GetComponent<RectTransform>();
            Transform parent = go.transform.parent;
            GameObject top = go;
            bool after = false;
            for (int i = 0; own != null && parent != null && i < parent.childCount; i++)
            {
                Transform t = parent.GetChild(i);
                if (after && t.GetComponent<Graphic>() is Graphic g && g.isActiveAndEnabled && g.raycastTarget && Covers(g.rectTransform, own)) top = t.gameObject;
                after |= t == go.transform;
            }
            return top;
        }

        static bool Covers(RectTransform over, RectTransform under)
        {
            Rect a = over.rect, b = under.rect;
            Vector3 p = over.position, q = under.position;
            return p.x + a.xMin <= q.x + b.xMin && p.x + a.xMax >= q.x + b.xMax && p.y + a.yMin <= q.y + b.yMin && p.y + a.yMax >= q.y + b.yMax
                && a.width * a.height > b.width * b.height;
        }

        // The raycast reaches go when it is active and has no graphic, or a graphic that is a raycast target.
        static bool Hit(GameObject go)
        {
            if (go == null || !go.activeInHierarchy) return false;
            Graphic[] graphics = go.GetComponents<Graphic>();
            if (graphics.Length == 0) return true;
            foreach (Graphic g in graphics)
                if (g.isActiveAndEnabled && g.raycastTarget) return true;
            return false;
        }

        static bool Send<T>(GameObject go, PointerEventData data, EventTriggerType id, Action<T> call) where T : class
        {
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                bool found = false, handled = false;
                foreach (Component c in t.gameObject.GetComponents<Component>())
                {
                    if (!(c is T h)) continue;
                    if (c is Behaviour b && !b.isActiveAndEnabled) continue;
                    found = true;
                    if (c is Button button) handled |= button.Press();
                    else if (c is EventTrigger trigger) handled |= trigger.Execute(id, data);
                    else { call(h); handled = true; }
                }
                if (found) return handled;
            }
            return false;
        }
    }
}
