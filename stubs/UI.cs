// Part of the engine stand-in (not the engine's code): canvases, UI components and pointer events,
// written from what src/ calls. Nothing is drawn; Engine.Describe tells what shows.
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

    public class Canvas : Behaviour
    {
        public RenderMode renderMode;
    }

    public static class RectTransformUtility
    {
        /// <summary>A plain offset from the rect's position.</summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            // Ignores cam and the rect's rotation and scale, and always returns true; Unity
            // projects the point through the camera onto the rect's plane and returns false when
            // it misses that plane.
            localPoint = rect == null ? screenPoint : screenPoint - (Vector2)rect.position;
            return true;
        }
    }

    public class Sprite : Object { }

    public class Texture : Object { }
    public class Texture2D : Texture { }

    public class RenderTexture : Texture
    {
        /// <summary>The material the image last went through (Graphics.Blit).</summary>
        public Material material;
    }

    public static class Graphics
    {
        /// <summary>
        /// Copies no pixels and ignores source; it only records mat on dest, where Unity renders
        /// source into dest through the material.
        /// </summary>
        public static void Blit(Texture source, RenderTexture dest, Material mat) => dest.material = mat;
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Material material;
    }

    public class Text : Graphic
    {
        string value = "";
        public string text { get => value; set => this.value = value ?? ""; }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        float fill = 1f;
        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
    }

    public class InputField : Behaviour
    {
        public string text = "";
    }

    public class Button : Behaviour, IPointerClickHandler
    {
        public UnityEvent onClick = new UnityEvent();
        /// <summary>
        /// Fires onClick for right and middle clicks too; Unity's Button ignores any but the left
        /// button.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData) => onClick.Invoke();
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }

    public class PointerEventData
    {
        public enum InputButton { Left, Right, Middle }
        public InputButton button;
        public GameObject pointerEnter;
    }

    public class EventSystem
    {
        /// <summary>
        /// Always an instance, even with no EventSystem in the scene, where Unity's current is then
        /// null.
        /// </summary>
        public static EventSystem current { get; } = new EventSystem();

        /// <summary>True while the pointer is over an active UI object.</summary>
        public bool IsPointerOverGameObject() => Pointer.Over != null && Pointer.Over.activeInHierarchy;
    }

    /// <summary>The pointer that the host moves and clicks with.</summary>
    internal static class Pointer
    {
        internal static GameObject Over;
        static readonly System.Collections.Generic.List<System.Action> queue = new System.Collections.Generic.List<System.Action>();

        internal static void Clear()
        {
            Over = null;
            queue.Clear();
        }

        internal static void MoveTo(GameObject target) => queue.Add(() =>
        {
            // A hidden object can't be pointed at: the pointer is then over nothing.
            if (target != null && !target.activeInHierarchy) target = null;
            if (target == Over) return;
            GameObject old = Over;
            Over = target;
            if (old != null) Send<IPointerExitHandler>(old, 0, h => h.OnPointerExit);
            if (target != null) Send<IPointerEnterHandler>(target, 0, h => h.OnPointerEnter);
        });

        internal static void Down(int button) => queue.Add(() => Send<IPointerDownHandler>(Over, button, h => h.OnPointerDown));

        internal static void Up(int button) => queue.Add(() =>
        {
            Send<IPointerUpHandler>(Over, button, h => h.OnPointerUp);
            Send<IPointerClickHandler>(Over, button, h => h.OnPointerClick);
        });

        /// <summary>Runs the pointer events of this frame.</summary>
        internal static void Flush()
        {
            var now = queue.ToList();
            queue.Clear();
            foreach (System.Action a in now) a();
        }

        /// <summary>To the nearest object up the hierarchy with a handler for the event.</summary>
        static void Send<T>(GameObject target, int button, System.Func<T, System.Action<PointerEventData>> handler)
        {
            var data = new PointerEventData { button = (PointerEventData.InputButton)button, pointerEnter = Over };
            for (Transform t = target == null ? null : target.transform; t != null; t = t.parent)
            {
                T[] found = t.gameObject.components.Where(c => !c.destroyed && (!(c is Behaviour b) || b.enabled)).OfType<T>().ToArray();
                if (found.Length == 0) continue;
                foreach (T h in found)
                {
                    try { handler(h)(data); }
                    catch (System.Exception e) { Engine.Report(typeof(T).Name, e); }
                }
                return;
            }
        }
    }
}
