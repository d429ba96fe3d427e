// Stand-in for HOTween (Holoville): the ease curves, computed.
using System;

namespace Holoville.HOTween
{
    /// <summary>Linear, then In, Out and InOut of each family (Sine, Quad, Cubic, Quart, Quint,
    /// Expo, Circ, Back, Elastic, Bounce), numbered in that order; only those the game names.</summary>
    public enum EaseType
    {
        Linear,
        EaseOutQuad = 5, EaseInOutQuad,
        EaseOutCubic = 8,
        EaseInBack = 22, EaseOutBack, EaseInOutBack,
        EaseOutElastic = 26,
        EaseInBounce = 28, EaseOutBounce, EaseInOutBounce,
    }
}

namespace Holoville.HOTween.Core.Easing
{
    /// <summary>
    /// The eased share of a tween's change at share t of its time: 0 at the start, 1 at the end,
    /// beyond them in between for Back and Elastic. Out mirrors In; InOut runs In then Out.
    /// </summary>
    public static class EaseCurve
    {
        public static float Evaluate(EaseType ease, float t, float overshootOrAmplitude)
        {
            if (t <= 0) return 0;
            if (t >= 1) return 1;
            if (ease == EaseType.Linear) return t;
            int family = ((int)ease - 1) / 3;
            switch (((int)ease - 1) % 3)
            {
                case 0: return In(family, t, overshootOrAmplitude);
                case 1: return 1 - In(family, 1 - t, overshootOrAmplitude);
                default: return t < 0.5f ? In(family, 2 * t, overshootOrAmplitude) / 2 : 1 - In(family, 2 - 2 * t, overshootOrAmplitude) / 2;
            }
        }

        private static float In(int family, float t, float p)
        {
            switch (family)
            {
                case 1: case 2: return MathF.Pow(t, family + 1);
                case 7:
                    // Back: overshoot s, 1.70158 (a 10% overshoot) unless given.
                    float s = p > 0 ? p : 1.70158f;
                    return t * t * ((s + 1) * t - s);
                case 8:
                    // Elastic: amplitude a (at least 1) and period 0.3 of the time.
                    float a = Math.Max(p, 1), period = 0.3f;
                    float shift = period / (2 * MathF.PI) * MathF.Asin(1 / a);
                    return -a * MathF.Pow(2, 10 * (t - 1)) * MathF.Sin((t - 1 - shift) * 2 * MathF.PI / period);
                default:
                    return 1 - BounceOut(1 - t);
            }
        }

        private static float BounceOut(float t)
        {
            // Four arcs, each lower than the one before, landing at 1.
            const float k = 7.5625f, w = 2.75f;
            if (t < 1 / w) return k * t * t;
            if (t < 2 / w) { t -= 1.5f / w; return k * t * t + 0.75f; }
            if (t < 2.5f / w) { t -= 2.25f / w; return k * t * t + 0.9375f; }
            t -= 2.625f / w;
            return k * t * t + 0.984375f;
        }
    }
}
