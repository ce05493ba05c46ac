// Stand-in for Unity's UnityEngine.GameObject: active state, tag, layer, components, Find by name and tag.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, keep, template, dying;
        public int layer;
        public string tag = "Untagged";


        public GameObject(string name)
        {
            this.name = name;
            // Every GameObject here starts with a RectTransform, whereas Unity gives a GameObject
            // made with new a plain Transform.
            Add(typeof(RectTransform));
            Engine.objects.Add(this);
            Engine.created?.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => !transform.root.gameObject.template && InChain;
        internal bool InChain => active && (transform.parent == null || transform.parent.gameObject.InChain);

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            Engine.Sync(this);
            if (!value) foreach (Renderer r in GetComponentsInChildren<Renderer>(true)) r.Hide();
        }


        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            Component c = Add(type);
            Engine.Sync(this);
            return c;
        }

        internal Component Add(Type type, bool required = true)
        {
            if (required)
                foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                    if (GetComponent(r.m_Type) == null) Add(r.m_Type);
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            Collect(found, includeInactive);
            return found.ToArray();
        }

        void Collect<T>(List<T> found, bool all)
        {
            if (!all && !InChain) return;
            found.AddRange(components.OfType<T>());
            foreach (Transform child in transform.children) child.gameObject.Collect(found, all);
        }

        /// <summary>
        /// Names are compared whole here, whereas Unity's Find also accepts a path with slashes to
        /// search down a hierarchy.
        /// </summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => !g.dead && g.activeInHierarchy && g.name == name);

        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        /// <summary>
        /// An undefined tag gives an empty result here, whereas Unity throws for a tag that is not
        /// defined in the project.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(g => g.tag == tag && g.activeInHierarchy && !g.dead).ToArray();
    }
}
