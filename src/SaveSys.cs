/*
 * Serializable containers that each wrap one field (save data, key-map data or two save-number
 * counters), so every payload can be serialized as its own object.
 */
using System;
using UnityEngine;

namespace TelraVan
{
    [Serializable]
    public class SaveGameData
    {
        public DataToSave _dataToSave;
    }

    [Serializable]
    public class LastSavedGameData
    {
        public CurrentLastSavedGameData _lastSavedGameData;
    }

    [Serializable]
    public class CurrentLastSavedGameData
    {
        /// <summary>
        /// Unset int fields stay zero.
        /// </summary>
        public int HighestSaveNumber;
        public int CurrentSaveNumber;
    }
    [Serializable]
    public class SaveKeyMapData
    {
        public KeyMapData _keyMapDataToSave;
    }


}
