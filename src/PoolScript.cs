/*
 * Keeps one instance of this object alive across scene loads: the first to wake stores itself in
 * the static field and is marked to survive loading, and any later copy removes itself.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TelraVan
{
    public class PoolScript : MonoBehaviour
    {
        #region Inspector Variables

        #endregion

        #region Public Variables

        [HideInInspector]
        public static PoolScript poolScriptStatic;

        #endregion

        #region Private Variables

        #endregion

        /// <summary>
        /// Awake is called when the script instance is being loaded.
        /// </summary>
        void Awake()
        {
            if (poolScriptStatic == null)
            {
                DontDestroyOnLoad(this.gameObject);
                poolScriptStatic = this;
            }
            else if (poolScriptStatic != this)
            {
                // The whole GameObject goes, not just this component, so a second copy's children
                // don't linger alongside the survivor.
                Destroy(this.gameObject);
            }
        }
    }
}
