// Stand-in for the Unity engine: the UI event system. It keeps the selected object, tells the
// newly selected object's ISelectHandler components, and finds the UI graphics under a point.
using System;
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }

    public interface ISelectHandler : IEventSystemHandler
    {
        void OnSelect(BaseEventData eventData);
    }

    public interface IPointerEnterHandler : IEventSystemHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public class BaseEventData
    {
        internal readonly EventSystem eventSystem;

        public BaseEventData(EventSystem eventSystem) { this.eventSystem = eventSystem; }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }

        public Vector2 position { get; set; }
    }

    public struct RaycastResult
    {
        public GameObject gameObject { get; set; }
    }

    /// <summary>The base an input module (such as Rewired's) derives from.</summary>
    public abstract class BaseInputModule : Behaviour { }

    public class EventSystem : Behaviour
    {
        /// <summary>The size of a UI graphic's box for RaycastAll, before the object's scale.</summary>
        static readonly Vector2 boxSize = new Vector2(100f, 100f);

        GameObject selected;
        bool selecting;

        // The enabled event systems on active objects, in the order they were enabled.
        static readonly List<EventSystem> enabledSystems = new List<EventSystem>();

        /// <summary>The first enabled event system on an active object.</summary>
        public static EventSystem current => enabledSystems.Find(system => system);

        void OnEnable()
        {
            enabledSystems.RemoveAll(system => !system);
            enabledSystems.Add(this);
        }

        void OnDisable() => enabledSystems.Remove(this);

        public GameObject currentSelectedGameObject => selected;

        public void SetSelectedGameObject(GameObject selected) => SetSelectedGameObject(selected, new BaseEventData(this));

        public void SetSelectedGameObject(GameObject selected, BaseEventData pointer)
        {
            if (selecting)
            {
                Debug.LogError("Attempting to select " + selected + "while already selecting an object.");
                return;
            }
            selecting = true;
            try
            {
                if (selected == this.selected) return;
                this.selected = selected;
                if (selected == null || !selected.activeInHierarchy) return;
                foreach (ISelectHandler handler in selected.GetComponents<ISelectHandler>())
                {
                    if (handler is Behaviour b && !b.isActiveAndEnabled) continue;
                    try
                    {
                        handler.OnSelect(pointer);
                    }
                    catch (Exception e)
                    {
                        Engine.Exceptions.Add(e);
                        Debug.LogError(e.GetType().Name + " in " + handler.GetType().Name + ".OnSelect: " + e.Message + "\n" + e.StackTrace);
                    }
                }
            }
            finally
            {
                selecting = false;
            }
        }

        /// <summary>
        /// Fills results with the active objects whose enabled Graphic's box (around the object's
        /// position, 100 x 100 scaled by the object's scale) holds the pointer, topmost
        /// (last created) first.
        /// </summary>
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            List<GameObject> all = new List<GameObject>(Engine.AllObjects());
            for (int i = all.Count - 1; i >= 0; i--)
            {
                GameObject go = all[i];
                if (!go.activeInHierarchy || !HasEnabledGraphic(go)) continue;
                Vector3 centre = go.transform.position;
                Vector3 scale = go.transform.lossyScale;
                float halfWidth = Math.Abs(boxSize.x * scale.x) / 2f;
                float halfHeight = Math.Abs(boxSize.y * scale.y) / 2f;
                Vector2 p = eventData.position;
                if (Math.Abs(p.x - centre.x) <= halfWidth && Math.Abs(p.y - centre.y) <= halfHeight)
                {
                    raycastResults.Add(new RaycastResult { gameObject = go });
                }
            }
        }

        static bool HasEnabledGraphic(GameObject go)
        {
            foreach (Graphic g in go.GetComponents<Graphic>())
            {
                if (g.enabled) return true;
            }
            return false;
        }
    }
}
