// Stand-in for DOTween (DG.Tweening): sequences of linear tweens and callbacks, played by the
// engine's frames through a hidden behaviour.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    /// <summary>
    /// Queues tweens and callbacks on a Sequence that a behaviour on a new GameObject plays frame
    /// by frame and destroys when done. Time left over from one step carries into the next. Each
    /// tween reads its start when its turn comes and moves linearly, unlike DOTween's default
    /// OutQuad ease.
    /// </summary>
    public delegate void TweenCallback();

    public class Tween
    {
        internal float duration;

        /// <summary>Runs when the tween's turn comes: reads where its object stands, and returns
        /// what sets the object at a fraction of the way.</summary>
        internal Func<Action<float>> begin;
    }

    public class Tweener : Tween
    {
    }

    public class Sequence
    {
        private readonly Queue<object> steps = new Queue<object>();
        private Action<float> playing;
        private float elapsed;

        public Sequence Append(Tween tween)
        {
            steps.Enqueue(tween);
            return this;
        }

        public Sequence AppendCallback(TweenCallback callback)
        {
            steps.Enqueue(callback);
            return this;
        }

        /// <summary>Plays the sequence on by the given seconds; false once it has ended.</summary>
        internal bool Play(float seconds)
        {
            elapsed += seconds;
            while (steps.Count > 0)
            {
                if (steps.Peek() is TweenCallback callback)
                {
                    steps.Dequeue();
                    callback();
                    continue;
                }
                Tween tween = (Tween)steps.Peek();
                playing ??= tween.begin();
                playing(Math.Min(1f, elapsed / tween.duration));
                if (elapsed < tween.duration)
                    return true;
                elapsed -= tween.duration;
                steps.Dequeue();
                playing = null;
            }
            return false;
        }
    }

    internal class SequencePlayer : MonoBehaviour
    {
        internal Sequence sequence;

        void Update()
        {
            if (!sequence.Play(Time.deltaTime))
                Destroy(gameObject);
        }
    }

    public static class DOTween
    {
        public static Sequence Sequence()
        {
            Sequence sequence = new Sequence();
            new GameObject("[DOTween]").AddComponent<SequencePlayer>().sequence = sequence;
            return sequence;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration) => new Tweener
        {
            duration = duration,
            begin = () =>
            {
                Vector3 start = target.position;
                return f => target.position = start + (endValue - start) * f;
            }
        };

        public static Tweener DOFade(this Text target, float endValue, float duration) => new Tweener
        {
            duration = duration,
            begin = () =>
            {
                float start = target.color.a;
                return f => target.color.a = start + (endValue - start) * f;
            }
        };
    }
}
