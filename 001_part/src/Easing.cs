/*
 * Easing curves that map a normalized time t, normally from 0 to 1, to progress. Linear returns t
 * unchanged, Double uses quadratic curves, and Quadric offers a quartic ease-in only.
 */
using UnityEngine;

public static class Easing
{
    public static class Linear
    {
        public static float EaseIn(float t)
        {
            return t;
        }

        public static float EaseOut(float t)
        {
            return t;
        }

        public static float EaseInOut(float t)
        {
            return t;
        }
    }

    public static class Double
    {
        public static float EaseIn(float t)
        {
            return Mathf.Pow(t, 2);
        }

        public static float EaseOut(float t)
        {
            // Equals 1 minus (t minus 1) squared, e.g. t = 0.5 gives 0.75.
            return (Mathf.Pow((t - 1), 2) - 1) * -1;
        }

        public static float EaseInOut(float t)
        {
            // The first half uses a scaled ease-in and the second half a scaled and shifted
            // ease-out, meeting at 0.5 for t = 0.5, e.g. t = 0.25 gives 0.125 and t = 0.75 gives
            // 0.875.
            if (t <= 0.5f)
            {
                return EaseIn(t * 2) / 2;
            }
            return EaseOut((t - 0.5f) * 2) / 2 + 0.5f;
        }
    }

    public static class Quadric
    {
        public static float EaseIn(float t)
        {
            return Mathf.Pow(t, 4);
        }
    }
}
