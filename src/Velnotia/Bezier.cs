using UnityEngine;

namespace Velnotia {
    public static class Bezier {

        // t value is parameter between 0...1 meaning the percentage
        public static Vector3 GetPoint(
            Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t
        )
        {
            // t outside 0..1 is clamped to an end point, e.g. t = 1.5 gives p3.
            t = Mathf.Clamp01(t);
            float oneMinusT = 1f - t;
            // calculate transition curve effect
            return
                oneMinusT * oneMinusT * oneMinusT * p0 + 
                3f * oneMinusT * oneMinusT * t * p1 +
                3f * oneMinusT * t * t * p2 +
                t * t * t * p3;
        }

        // this is a velocity vector, whitch shows the 
        /*
         * B'(t)=3(1−t)2(P1−P0)+6(1−t)t(P2−P1)+3t2(P3−P2).
         */

        public static Vector3 GetFirstDerivative(
            Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t
        )
        {
            // Clamped like GetPoint, so t beyond the range returns the end tangent.
            t = Mathf.Clamp01(t);
            float oneMinusT = 1f - t;
            return
                3f * oneMinusT * oneMinusT * (p1 - p0) +
                6f * oneMinusT * t * (p2 - p1) +
                3f * t * t * (p3 - p2);
        }
    }

}
