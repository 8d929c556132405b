/*
 * A spline of cubic Bezier curves chained through shared endpoints: points 0 to 3 form the first
 * curve, points 3 to 6 the second, and so on, so a full spline has 3n+1 points. GetPoint and
 * GetVelocity map a spline-wide t to one curve and its local t through FncCurveStart, then
 * evaluate it with Bezier in world space.
 */
using UnityEngine;

namespace Velnotia
{
    public class BezierSpline : MonoBehaviour
    {
        public Vector3[] points;

        public void Reset()
        {
            points = new Vector3[]{
                new Vector3(1f, 0f, 0f),
                new Vector3(2f, 0f, 0f),
                new Vector3(3f, 0f, 0f),
                new Vector3(4f, 0f, 0f),
        };
        }

        public Vector3 GetPoint(float t)
        {
            int i = FncCurveStart(ref t);
            return transform.TransformPoint(Bezier.GetPoint(points[i], points[i + 1], points[i + 2], points[i + 3], t));
        }

        public Vector3 GetVelocity(float t)
        {
            int i = FncCurveStart(ref t);
            return transform.TransformPoint(Bezier.GetFirstDerivative(points[i], points[i + 1], points[i + 2], points[i + 3], t)) - transform.position;
        }

        /// <summary>
        /// Turns t over the whole spline (0 to 1) into the index of the first point of the curve it
        /// falls on and t within that curve. Example: with 2 curves, t = 0.75 gives index 3 and 0.5.
        /// </summary>
        int FncCurveStart(ref float t)
        {
            if (t >= 1f)
            {
                t = 1f;
                // A t of 1 or more pins to the end of the last curve: start index Length - 4, with
                // local t of 1.
                return points.Length - 4;
            }
            t = Mathf.Clamp01(t) * CurveCount;
            int i = (int)t;
            t -= i;
            return i * 3;
        }

        public Vector3 GetDirection(float t)
        {
            return GetVelocity(t).normalized;
        }

        public void AddCurve()
        {
            Vector3 point = points[points.Length - 1];
            // Three new points are added, and the new curve reuses the old last point as its
            // first. Each new point is one step further along x, e.g. a last point of (4,0,0)
            // gives (5,0,0), (6,0,0) and (7,0,0).
            System.Array.Resize(ref points, points.Length + 3);
            point.x += 1;
            points[points.Length - 3] = point;
            point.x += 1;
            points[points.Length - 2] = point;
            point.x += 1;
            points[points.Length - 1] = point;
        }

        public int CurveCount
        {
            get
            {
                // Integer division: 4 points give 1 curve and 7 give 2. Trailing points that do
                // not complete a curve are not counted.
                return (points.Length - 1) / 3;
            }
        }
    }
}
