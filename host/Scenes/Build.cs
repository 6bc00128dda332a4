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

        /// <summary>
        /// A new object for a field of that engine type, named after the field: the object itself,
        /// its transform, or the component on it (a text for TMP_Text, an image for Graphic).
        /// </summary>
        public static object ObjectFor(Type type, string name, Transform parent, bool active = true)
        {
            if (type == typeof(GameObject)) return Obj(name, parent, active);
            if (type == typeof(Transform)) return Obj(name, parent, active).transform;
            if (type == typeof(TMP_Text)) type = typeof(TextMeshProUGUI);
            if (type == typeof(Graphic)) type = typeof(Image);
            if (type == typeof(Image)) return Image(name, parent, active);
            return Obj(name, parent, active).AddComponent(type);
        }

        /// <summary>
        /// Fills a script's still-empty serialized references as a scene would hold them: art and
        /// sound as blank objects, engine objects and components as child objects named after the
        /// field, serializable data classes and lists as new (the engine never leaves those null).
        /// The game's own scripts are left for the builder to place.
        /// </summary>
        public static T Wire<T>(T script) where T : Component
        {
            Fill(script, script.GetType(), script.transform);
            return script;
        }

        static void Fill(object target, Type type, Transform owner)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsPublic ? f.GetCustomAttribute<NonSerializedAttribute>() != null : f.GetCustomAttribute<SerializeField>() == null) continue;
                    object value = f.GetValue(target);
                    if (value is UnityEngine.Object o ? o != null : value != null)
                    {
                        if (value.GetType().IsClass && value.GetType().Assembly == typeof(TelraVan.TheBrain).Assembly && !(value is UnityEngine.Object))
                            Fill(value, value.GetType(), owner);
                        continue;
                    }
                    object blank = BlankOf(f.FieldType, f.Name, owner);
                    if (blank != null) f.SetValue(target, blank);
                }
            }
        }

        static object BlankOf(Type type, string name, Transform owner)
        {
            if (type == typeof(Sprite) || type == typeof(AudioClip) || type == typeof(Font) || type == typeof(TMP_FontAsset)
                || type == typeof(Material) || type == typeof(Texture2D) || type == typeof(UnityEngine.Audio.AudioMixer)
                || type == typeof(UnityEngine.Audio.AudioMixerSnapshot) || type == typeof(UnityEngine.Audio.AudioMixerGroup))
            {
                UnityEngine.Object blank = (UnityEngine.Object)Activator.CreateInstance(type);
                blank.name = name;
                return blank;
            }
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type) && type.Assembly == typeof(GameObject).Assembly && !type.IsAbstract)
                return ObjectFor(type, name, owner);
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(type);
            if (type.IsClass && !type.IsAbstract && type.Assembly == typeof(TelraVan.TheBrain).Assembly && !typeof(UnityEngine.Object).IsAssignableFrom(type)
                && type.GetCustomAttribute<SerializableAttribute>() != null)
            {
                object data = Activator.CreateInstance(type);
                Fill(data, type, owner);
                return data;
            }
            return null;
        }
    }
}
