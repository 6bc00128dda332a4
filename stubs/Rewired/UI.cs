// Stand-in for the Rewired input library: the control mapper (its remapping screen is the
// library's own UI and is not rebuilt), the UI input module, and the demos namespace.
using UnityEngine;
using UnityEngine.EventSystems;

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
    public class RewiredStandaloneInputModule : BaseInputModule
    {
        public bool allowMouseInput { get; set; } = true;
    }
}

namespace Rewired.Demos
{
    // Placeholder: the scripts only name this namespace in a `using`; a namespace needs a type to exist.
    internal static class NamespacePlaceholder { }
}
