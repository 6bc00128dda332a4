// Stand-in for the Rewired input library: the control mapper (its remapping screen is the
// library's own UI and is not rebuilt), the UI input module, and the demos namespace.
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Rewired.UI.ControlMapper
{
    public class ControlMapper : MonoBehaviour
    {
        public bool isOpen { get; private set; }

        /// <summary>Opens the mapper: its screen, the first child (if any), shows.</summary>
        public void Open()
        {
            isOpen = true;
            if (transform.childCount > 0) transform.GetChild(0).gameObject.SetActive(true);
        }

        /// <summary>Closes the mapper and hides its screen; nothing is remapped here, so there is nothing to save.</summary>
        public void Close(bool save)
        {
            isOpen = false;
            if (transform.childCount > 0) transform.GetChild(0).gameObject.SetActive(false);
        }
    }
}

namespace Rewired.Integration.UnityUI
{
    /// <summary>
    /// The engine's UI moves on player 1's actions. A push of UIHorizontal or UIVertical (again
    /// after 0.5 s held, then every 0.1 s) goes to the selected object: a Slider steps a tenth of
    /// its range left or right, any other Selectable hands the selection to the neighbour its
    /// navigation names. Select submits to the selected button as a click does, after the
    /// scripts' Update, unless a script read that press itself.
    /// </summary>
    public class RewiredStandaloneInputModule : BaseInputModule
    {
        public bool allowMouseInput { get; set; } = true;

        float nextMove = -1f; // unscaled time a held push moves again; below 0 while let go

        void Update()
        {
            Player player = ReInput.players.GetPlayer(0);
            float x = player.GetAxis("UIHorizontal"), y = player.GetAxis("UIVertical");
            if (Mathf.Abs(x) < 0.6f && Mathf.Abs(y) < 0.6f) { nextMove = -1f; return; } // the engine's dead zone
            if (Time.unscaledTime < nextMove) return;
            nextMove = Time.unscaledTime + (nextMove < 0f ? 0.5f : 0.1f);
            EventSystem events = GetComponent<EventSystem>();
            GameObject go = events.currentSelectedGameObject;
            Selectable selected = go != null && go.activeInHierarchy ? go.GetComponent<Selectable>() : null;
            if (selected == null) return;
            bool across = Mathf.Abs(x) > Mathf.Abs(y);
            if (across && selected is Slider slider && slider.interactable)
            {
                slider.value += (x > 0f ? 1f : -1f) * (slider.maxValue - slider.minValue) / 10f;
                return;
            }
            Navigation way = selected.navigation;
            Selectable next = across ? (x > 0f ? way.selectOnRight : way.selectOnLeft) : (y > 0f ? way.selectOnUp : way.selectOnDown);
            if (next != null && next.isActiveAndEnabled) events.SetSelectedGameObject(next.gameObject);
        }

        void LateUpdate()
        {
            GameObject go = GetComponent<EventSystem>().currentSelectedGameObject;
            Button button = go != null ? go.GetComponent<Button>() : null;
            ButtonState select = ReInput.players.GetPlayer(0).Button("Select");
            if (select.Down && !select.Taken && button != null && button.isActiveAndEnabled && button.interactable) button.onClick.Invoke();
        }
    }
}

namespace Rewired.Demos
{
    // Placeholder: the scripts only name this namespace in a `using`; a namespace needs a type to exist.
    internal static class NamespacePlaceholder { }
}
