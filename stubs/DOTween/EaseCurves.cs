// Stand-in for DOTween's ease equations (no plugin here): the standard Penner curves, time t of duration d to a 0..1 factor.
using System;

namespace DG.Tweening
{
    internal static class EaseCurves
    {
        private const float HalfPi = (float)(Math.PI / 2), Pi = (float)Math.PI, TwoPi = (float)(Math.PI * 2);

        public static float Evaluate(Ease ease, float t, float d, float overshoot, float period)
        {
            if (d <= 0f) return 1f;
            float x = Math.Clamp(t / d, 0f, 1f);
            switch (ease)
            {
                case Ease.Linear: return x;
                case Ease.InSine: return 1f - (float)Math.Cos(x * HalfPi);
                case Ease.OutSine: return (float)Math.Sin(x * HalfPi);
                case Ease.InOutSine: return -0.5f * ((float)Math.Cos(Pi * x) - 1f);
                case Ease.InQuad: return x * x;
                case Ease.OutQuad: return 1f - In(2, 1f - x);
                case Ease.InOutQuad: return InOut(2, x);
                case Ease.InCubic: return In(3, x);
                case Ease.OutCubic: return 1f - In(3, 1f - x);
                case Ease.InOutCubic: return InOut(3, x);
                case Ease.InQuart: return In(4, x);
                case Ease.OutQuart: return 1f - In(4, 1f - x);
                case Ease.InOutQuart: return InOut(4, x);
                case Ease.InQuint: return In(5, x);
                case Ease.OutQuint: return 1f - In(5, 1f - x);
                case Ease.InOutQuint: return InOut(5, x);
                case Ease.InExpo: return x == 0f ? 0f : (float)Math.Pow(2, 10 * (x - 1));
                case Ease.OutExpo: return x == 1f ? 1f : 1f - (float)Math.Pow(2, -10 * x);
                case Ease.InOutExpo:
                    if (x == 0f || x == 1f) return x;
                    return x < 0.5f ? 0.5f * (float)Math.Pow(2, 20 * x - 10) : 1f - 0.5f * (float)Math.Pow(2, -20 * x + 10);
                case Ease.InCirc: return 1f - (float)Math.Sqrt(1f - x * x);
                case Ease.OutCirc: return (float)Math.Sqrt(1f - (x - 1f) * (x - 1f));
                case Ease.InOutCirc:
                    return x < 0.5f ? 0.5f * (1f - (float)Math.Sqrt(1f - 4f * x * x))
                                    : 0.5f * ((float)Math.Sqrt(1f - (2f * x - 2f) * (2f * x - 2f)) + 1f);
                case Ease.InElastic: return Elastic(x, overshoot, period == 0f ? 0.3f : period, true);
                case Ease.OutElastic: return Elastic(x, overshoot, period == 0f ? 0.3f : period, false);
                case Ease.InOutElastic:
                {
                    float p = period == 0f ? 0.45f : period;
                    return x < 0.5f ? 0.5f * Elastic(2f * x, overshoot, p, true) : 0.5f * Elastic(2f * x - 1f, overshoot, p, false) + 0.5f;
                }
                case Ease.InBack: return x * x * ((overshoot + 1f) * x - overshoot);
                case Ease.OutBack: { float y = x - 1f; return y * y * ((overshoot + 1f) * y + overshoot) + 1f; }
                case Ease.InOutBack:
                {
                    float s = overshoot * 1.525f, y = x * 2f;
                    if (y < 1f) return 0.5f * (y * y * ((s + 1f) * y - s));
                    y -= 2f;
                    return 0.5f * (y * y * ((s + 1f) * y + s) + 2f);
                }
                case Ease.InBounce: return 1f - OutBounce(1f - x);
                case Ease.OutBounce: return OutBounce(x);
                case Ease.InOutBounce: return x < 0.5f ? 0.5f * (1f - OutBounce(1f - 2f * x)) : 0.5f * OutBounce(2f * x - 1f) + 0.5f;
                case Ease.INTERNAL_Zero: return 1f;
                // Unset falls back to the default ease; the Flash eases are not used by the game and play linearly here.
                case Ease.Unset: return DOTween.defaultEaseType == Ease.Unset ? x : Evaluate(DOTween.defaultEaseType, t, d, overshoot, period);
                // INTERNAL_Custom also lands here and plays linearly in this stub, whereas DOTween
                // evaluates the AnimationCurve or ease function given to SetEase.
                default: return x;
            }
        }

        private static float In(int power, float x) => (float)Math.Pow(x, power);

        private static float InOut(int power, float x)
            => x < 0.5f ? 0.5f * In(power, 2f * x) : 1f - 0.5f * In(power, 2f - 2f * x);

        // Growing (in) or decaying (out) sine; the amplitude (overshootOrAmplitude) is at least 1.
        private static float Elastic(float x, float amplitude, float period, bool isIn)
        {
            if (x <= 0f) return 0f;
            if (x >= 1f) return 1f;
            float a = amplitude < 1f ? 1f : amplitude;
            float s = period / TwoPi * (float)Math.Asin(1f / a);
            if (isIn) return -(a * (float)Math.Pow(2, 10 * (x - 1f)) * (float)Math.Sin((x - 1f - s) * TwoPi / period));
            return a * (float)Math.Pow(2, -10 * x) * (float)Math.Sin((x - s) * TwoPi / period) + 1f;
        }

        private static float OutBounce(float x)
        {
            const float n = 7.5625f, d = 2.75f;
            if (x < 1f / d) return n * x * x;
            if (x < 2f / d) { x -= 1.5f / d; return n * x * x + 0.75f; }
            if (x < 2.5f / d) { x -= 2.25f / d; return n * x * x + 0.9375f; }
            x -= 2.625f / d;
            return n * x * x + 0.984375f;
        }
    }
}
