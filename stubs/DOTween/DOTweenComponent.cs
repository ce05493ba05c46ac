// Stand-in for DOTween's DG.Tweening.Core.DOTweenComponent: the hidden, never-unloaded object whose Update runs the tweens.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening.Core
{
    public class DOTweenComponent : MonoBehaviour
    {
        static DOTweenComponent instance;
        internal static readonly List<Tween> tweens = new List<Tween>();

        internal static void Add(Tween t)
        {
            if (instance == null)
            {
                GameObject go = new GameObject("[DOTween]");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<DOTweenComponent>();
            }
            tweens.Add(t);
        }

        void Update()
        {
            // Tweens started by a callback during this pass wait for the next frame.
            foreach (Tween t in tweens.ToArray())
                t.Step(Time.deltaTime);
            tweens.RemoveAll(t => !t.active);
        }

        void OnDestroy()
        {
            if (ReferenceEquals(instance, this))
                tweens.Clear();
        }
    }
}
