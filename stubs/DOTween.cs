// Stand-in for the DOTween tweening library: moves, straight-line paths and sequences on scaled time,
// run each frame by one DontDestroyOnLoad component made on first use.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate void TweenCallback<T>(T value);

    public enum PathType { CatmullRom }
    public enum PathMode { TopDown2D }
    public enum Ease { Linear }
    public enum LoopType { Yoyo }

    public class Tween
    {
        internal Transform target;
        internal Vector3[] points;
        internal float duration, elapsed;
        internal int loops = 1, waypoint = -1;
        internal bool killed;
        internal TweenCallback onComplete;
        internal TweenCallback<int> onWaypointChange;

        internal void Update()
        {
            elapsed += Time.deltaTime;
            if (points != null)
                Move();
            if (elapsed < duration)
                return;
            if (--loops != 0)
            {
                System.Array.Reverse(points);
                elapsed = 0;
                waypoint = -1;
                return;
            }
            killed = true;
            onComplete?.Invoke();
        }

        void Move()
        {
            var lengths = points.Zip(points.Skip(1), (a, b) => b - a).Select(v => (float)System.Math.Sqrt(v.x * v.x + v.y * v.y)).ToArray();
            float left = System.Math.Min(elapsed / duration, 1) * lengths.Sum();
            int k = 0;
            while (k < lengths.Length && left >= lengths[k])
                left -= lengths[k++];
            for (; waypoint < k - 1; waypoint++)
                onWaypointChange?.Invoke(waypoint + 1);
            target.position = k == lengths.Length ? points[k] : Vector3.Lerp(points[k], points[k + 1], left / lengths[k]);
        }
    }

    public class Tweener : Tween { }

    public class Sequence : Tween
    {
        public Sequence AppendInterval(float interval)
        {
            duration += interval;
            return this;
        }

        /// <summary>
        /// Callbacks are only chained onto completion, so each runs when the whole sequence ends,
        /// while DOTween runs an appended callback at the time it was appended.
        /// </summary>
        public Sequence AppendCallback(TweenCallback callback)
        {
            onComplete += callback;
            return this;
        }
    }

    public static class DOTween
    {
        static List<Tween> tweens;

        class Runner : MonoBehaviour
        {
            void Update()
            {
                foreach (var t in tweens.ToArray())
                    if (!t.killed && t.target?.dead != true)
                        t.Update();
                tweens.RemoveAll(t => t.killed || t.target?.dead == true);
            }
        }

        internal static T Add<T>(T tween) where T : Tween
        {
            if (tweens == null)
            {
                tweens = new List<Tween>();
                var go = new GameObject("[DOTween]");
                go.AddComponent<Runner>();
                Object.DontDestroyOnLoad(go);
            }
            tweens.Add(tween);
            return tween;
        }

        public static Sequence Sequence() => Add(new Sequence());

        public static void Kill(object target)
        {
            tweens?.FindAll(t => ReferenceEquals(t.target, target)).ForEach(t => t.killed = true);
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return target.DOPath(new[] { endValue }, duration, PathType.CatmullRom, PathMode.TopDown2D, 10, Color.green);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return target.DOMove(target.position + new Vector3(0, endValue - target.localPosition.y), duration);
        }

        /// <summary>
        /// The path type, mode, resolution and colour are ignored: the target moves at constant
        /// speed along straight segments from its current position, where DOTween's CatmullRom path
        /// is a smooth curve through the points.
        /// </summary>
        public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType, PathMode pathMode, int resolution, Color gizmoColor)
        {
            return DOTween.Add(new Tweener { target = target, points = path.Prepend(target.position).ToArray(), duration = duration });
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T tween, TweenCallback action) where T : Tween
        {
            tween.onComplete = action;
            return tween;
        }

        public static T SetEase<T>(this T tween, Ease ease) where T : Tween => tween;

        public static T SetLoops<T>(this T tween, int loops, LoopType loopType) where T : Tween
        {
            tween.loops = loops;
            return tween;
        }

        public static T OnWaypointChange<T>(this T tween, TweenCallback<int> action) where T : Tween
        {
            tween.onWaypointChange = action;
            return tween;
        }
    }
}
