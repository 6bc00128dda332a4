// Stand-in for the Unity engine: a named object with a tag, an active flag and components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool keptOverLoads;
        internal int sceneIndex;
        bool active = true;
        internal Transform ownTransform;

        /// <summary>
        /// Any string is accepted as a tag, unlike Unity, where setting a tag that is not defined
        /// in the project throws.
        /// </summary>
        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            ownTransform = new Transform();
            Attach(ownTransform);
            Engine.Register(this);
        }

        public Transform transform => ownTransform;
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (ownTransform.parent == null || ownTransform.parent.gameObject.activeInHierarchy);

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T t && !c.destroyed) return t;
            }
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in components) if (c is T t && !c.destroyed) list.Add(t);
            return list.ToArray();
        }

        /// <summary>
        /// Inactive children are searched too, unlike Unity, whose GetComponentInChildren without
        /// includeInactive skips components on inactive objects.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            T own = GetComponent<T>();
            if (own != null) return own;
            foreach (Transform child in ownTransform.children)
            {
                T found = child.gameObject.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            if (c is Transform t)
            {
                // A RectTransform takes the plain Transform's place, with its hierarchy.
                t.TakeOver(ownTransform);
                components[components.IndexOf(ownTransform)] = t;
                t.gameObject = this;
                ownTransform = t;
                return t;
            }
            Attach(c);
            if (activeInHierarchy) Engine.Wake(c);
            return c;
        }

        void Attach(Component c)
        {
            c.gameObject = this;
            c.name = name;
            components.Add(c);
        }

        public override string name
        {
            get => base.name;
            set
            {
                base.name = value;
                foreach (Component c in components) c.name = value;
            }
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            bool now = activeInHierarchy;
            if (was && !now) Engine.Deactivated(this);
            else if (!was && now) Engine.Activated(this);
        }

        internal void SetActiveQuietly(bool value) => active = value;
    }
}
