using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using UnityEngine;

namespace TelraVan
{
    /// <summary>
    /// Unity serializes only [Serializable] types with public fields; renaming a field can stop
    /// existing saves from loading.
    /// </summary>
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

    /// <summary>
    /// Holds both slot numbers in one record.
    /// </summary>
    [Serializable]
    public class CurrentLastSavedGameData
    {
        public int HighestSaveNumber;
        public int CurrentSaveNumber;
    }
    [Serializable]
    public class SaveKeyMapData
    {
        public KeyMapData _keyMapDataToSave;
    }

    /// <summary>
    /// The save files are read through this binder, so they can make only the save records' own
    /// types; a file that names any other type is refused.
    /// </summary>
    public class SaveDataBinder : SerializationBinder
    {
        private static readonly Type[] SaveTypes = { typeof(SaveGameData), typeof(DataToSave), typeof(PlayerUnlocks), typeof(PlayerStats), typeof(List<bool>), typeof(LastSavedGameData), typeof(CurrentLastSavedGameData), typeof(SaveKeyMapData), typeof(KeyMapData) };

        public override Type BindToType(string assemblyName, string typeName)
        {
            Type type = Type.GetType(typeName + ", " + assemblyName);
            if (Array.IndexOf(SaveTypes, type) < 0)
            {
                throw new SerializationException("Not a save record: " + typeName);
            }
            return type;
        }
    }


}
