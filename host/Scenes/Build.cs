// Builds scene objects in code, as the engine's scene files would hold them.
using System;
using System.Collections.Generic;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static class Build
    {
        public static GameObject Obj(string name, Transform parent = null, bool active = true)
        {
            GameObject go = new GameObject(name);
            if (parent != null) go.transform.SetParent(parent, false);
            go.SetActive(active);
            return go;
        }

        public static T Obj<T>(string name, Transform parent = null, bool active = true) where T : Component
        {
            return Obj(name, parent, active).AddComponent<T>();
        }

        public static TextMeshProUGUI Text(string name, Transform parent, string text = "", bool active = true)
        {
            TextMeshProUGUI tmp = Obj<TextMeshProUGUI>(name, parent, active);
            tmp.text = text;
            return tmp;
        }

        public static Image Image(string name, Transform parent, bool active = true)
        {
            Image image = Obj<Image>(name, parent, active);
            image.sprite = new Sprite { name = name };
            return image;
        }

        /// <summary>Fills a script's still-empty serialized art, sound and text references with blank objects.</summary>
        public static T Blank<T>(T script) where T : Component
        {
            for (Type t = script.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if (f.GetValue(script) is object value && !(value is UnityEngine.Object o && o == null)) continue;
                    object blank = BlankOf(f.FieldType, f.Name, script.transform);
                    if (blank != null) f.SetValue(script, blank);
                }
            }
            return script;
        }

        static object BlankOf(Type type, string name, Transform owner)
        {
            if (type == typeof(Sprite)) return new Sprite { name = name };
            if (type == typeof(AudioClip)) return new AudioClip { name = name };
            if (type == typeof(Font)) return new Font { name = name };
            if (type == typeof(TMP_FontAsset)) return new TMP_FontAsset { name = name };
            if (type == typeof(Material)) return new Material { name = name };
            if (type == typeof(Texture2D)) return new Texture2D(1, 1, TextureFormat.RGBA32, false) { name = name };
            if (type == typeof(Image)) return Image(name, owner);
            if (type == typeof(TextMeshProUGUI) || type == typeof(TMP_Text)) return Text(name, owner);
            if (type == typeof(Text)) return Obj<Text>(name, owner);
            return null;
        }
    }
}
