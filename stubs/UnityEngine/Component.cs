// Stand-in for Unity's UnityEngine.Component, Behaviour and MonoBehaviour: component access, enabled, coroutines, Invoke.
using System;
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject => go;
        public Transform transform => go.transform;
        /// <summary>
        /// Any string is accepted and compared here; Unity reports an error for a tag not defined
        /// in the project.
        /// </summary>
        public string tag { get => go.tag; set => go.tag = value; }
        public bool CompareTag(string t) => go.tag == t;
        public T GetComponent<T>() => go.GetComponent<T>();
        public Component GetComponent(Type type) => go.GetComponent(type);
        public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
    }

    public class Behaviour : Component
    {
        internal bool m_Enabled = true;

        public bool enabled
        {
            get => m_Enabled;
            set { if (m_Enabled == value) return; m_Enabled = value; if (this is MonoBehaviour b) Engine.Sync(b); }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, live;

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine, null);
        public Coroutine StartCoroutine(string methodName) => Engine.StartCoroutine(this, (IEnumerator)Engine.CallMethod(this, methodName), methodName);
        public void StopCoroutine(Coroutine routine) => Engine.StopCoroutines(this, c => c == routine);
        public void StopCoroutine(string methodName) => Engine.StopCoroutines(this, c => c.method == methodName);
        public void StopAllCoroutines() => Engine.StopCoroutines(this, c => true);
        public void Invoke(string methodName, float time) => Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, at = Time.m_Time + time, frame = Time.frameCount });
        public void CancelInvoke() => Engine.invokes.RemoveAll(i => (object)i.owner == this);
        public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(i => (object)i.owner == this && i.method == methodName);
    }
}
