/*
 * Declares a player projectile class that inherits everything from its abstract base and adds
 * nothing of its own.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Debug = UnityEngine.Debug;

namespace TelraVan
{
    public class PlayerProjectileScript : TFATProjectileScriptAbstract
    {
        /// <summary>
        /// The body is empty, so any setup comes from the base parameterless constructor, which
        /// runs implicitly.
        /// </summary>
        public PlayerProjectileScript()
        {

        }
    }
}
