// DOTween replacement: tweens of transforms, stepped each frame in simulated time by a behaviour on the kept object "[DOTween]".
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// This stub has only Linear and OutQuad, while DOTween offers many more eases; its OutQuad
    /// default matches DOTween's default ease.
    /// </summary>
    public enum Ease { Linear, OutQuad }

    public abstract class Tween
    {
        public TweenCallback onComplete;
        public TweenCallback onStepComplete;
        internal Ease ease = Ease.OutQuad;
        internal Transform target;
        internal float duration, elapsed;
        internal bool started, playing = true, active = true;
        internal Action start;
        internal Action<float> apply;

        public bool IsPlaying() => active && playing;
        public void PlayForward() { playing = true; }
        /// <summary>
        /// This stub's Kill takes no complete flag, unlike DOTween's Kill(bool complete = false);
        /// the tween just stops, and its callbacks never run.
        /// </summary>
        public void Kill() { active = false; }

        internal void Step(float dt)
        {
            if (!started) { started = true; start(); }
            elapsed += dt;
            float t = duration > 0f ? Mathf.Clamp01(elapsed / duration) : 1f;
            apply(ease == Ease.Linear ? t : t * (2f - t));
            if (t < 1f) return;
            playing = active = false;
            onStepComplete?.Invoke();
            onComplete?.Invoke();
        }
    }

    public class Tweener : Tween { }

    public class Sequence : Tween { }

    internal class DOTweenComponent : MonoBehaviour
    {
        private static DOTweenComponent instance;
        private static readonly List<Tween> tweens = new List<Tween>();

        internal static T Add<T>(T tween, Transform target, float duration, Action start, Action<float> apply) where T : Tween
        {
            if (instance == null)
            {
                GameObject go = new GameObject("[DOTween]");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<DOTweenComponent>();
            }
            tween.target = target;
            tween.duration = duration;
            tween.start = start;
            tween.apply = apply;
            tweens.Add(tween);
            return tween;
        }

        private void Update()
        {
            foreach (Tween t in tweens.ToArray())
                if (t.active && t.target == null) t.active = false;
                else if (t.active && t.playing) t.Step(Time.deltaTime);
            tweens.RemoveAll(t => !t.active);
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, float endValue, float duration) => target.DOScale(Vector3.one * endValue, duration);

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = Vector3.zero;
            return DOTweenComponent.Add(new Tweener(), target, duration, () => from = target.localScale, e => target.localScale = from + (endValue - from) * e);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            float from = 0f;
            return DOTweenComponent.Add(new Tweener(), target, duration, () => from = target.localPosition.y, e =>
            {
                Vector3 p = target.localPosition;
                target.localPosition = new Vector3(p.x, from + (endValue - from) * e, p.z);
            });
        }

        /// <summary>Moves to endValue while rising and falling numJumps times, each arc jumpPower high.</summary>
        public static Sequence DOJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration)
        {
            Vector3 from = Vector3.zero;
            return DOTweenComponent.Add(new Sequence(), target, duration, () => from = target.position, e =>
            {
                float arc = e * Mathf.Max(1, numJumps) % 1f;
                target.position = from + (endValue - from) * e + Vector3.up * (4f * jumpPower * arc * (1f - arc));
            });
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    }
}
