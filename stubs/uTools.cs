// Stand-in of the uTools tween plug-in: tweens of scale and text alpha, moved linearly frame by
// frame by game time. A tween plays forward by itself once it starts.
using UnityEngine;
using UnityEngine.UI;

namespace uTools
{
    public enum EaseType { linear, easeInQuad, easeOutBounce }
    public enum LoopStyle { Once, PingPong }
    public enum PlayDirection { Reverse = -1, Forward = 1 }

    public abstract class uTweener : MonoBehaviour
    {
        public float duration = 1f;
        /// <summary>
        /// easeType is never read in this stub, so every tween moves linearly, unlike uTools, which
        /// eases by it.
        /// </summary>
        public EaseType easeType;
        public LoopStyle loopStyle;
        float factor;
        int direction = 1;
        bool playing;

        protected abstract void Apply(float factor);

        protected void Start() => Play();

        public void Play(PlayDirection playDirection = PlayDirection.Forward)
        {
            direction = (int)playDirection;
            playing = true;
        }

        public void Reset()
        {
            factor = 0f;
            playing = false;
        }

        protected void Update()
        {
            if (!playing) return;
            factor += duration > 0f ? direction * Time.deltaTime / duration : direction;
            if (factor >= 1f || factor <= 0f)
            {
                factor = Mathf.Clamp(factor, 0f, 1f);
                if (loopStyle == LoopStyle.PingPong) direction = -direction;
                else playing = false;
            }
            Apply(factor);
        }
    }

    public class uTweenScale : uTweener
    {
        public Vector3 from = Vector3.zero;
        public Vector3 to = Vector3.one;

        protected override void Apply(float factor) => transform.localScale = Vector3.Lerp(from, to, factor);
    }

    public class uTweenAlpha : uTweener
    {
        public float from;
        public float to = 1f;

        protected override void Apply(float factor)
        {
            var text = GetComponent<Text>();
            if (text != null) text.color.a = from + (to - from) * factor;
        }
    }
}
