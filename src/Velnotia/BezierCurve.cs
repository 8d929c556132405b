/*
 * Holds the four local-space control points of one cubic Bezier curve and evaluates them through
 * Bezier. Results are moved into world space with this object's transform, and the editor draws
 * the curve as a cyan polyline.
 */
using UnityEngine;


namespace Velnotia {
    public class BezierCurve : MonoBehaviour
    {
        /// <summary>
        /// Needs at least four entries; only indices 0 to 3 are read.
        /// </summary>
        public Vector3[] points;

        /// <summary>
        /// Unity calls Reset when the component is added or reset in the editor; it lays the four
        /// points along x from 1 to 4.
        /// </summary>
        public void Reset()
        {
            points = new Vector3[] {
            new Vector3(1f, 0f, 0f),
            new Vector3(2f, 0f, 0f),
            new Vector3(3f, 0f, 0f),
            new Vector3(4f, 0f, 0f)
        };
        }

        public Vector3 GetLocalPoint(float t)
        {
            return Bezier.GetPoint(points[0], points[1], points[2], points[3], t);
        }

        public Vector3 GetPoint(float t)
        {
            return transform.TransformPoint(Bezier.GetPoint(points[0], points[1], points[2], points[3], t));
        }

        public Vector3 GetVelocity(float t)
        {
            // The derivative is transformed as a point and the position is then subtracted, so
            // only rotation and scale act on the velocity.
            return transform.TransformPoint(Bezier.GetFirstDerivative(points[0], points[1], points[2], points[3], t)) - transform.position;
        }

        public Vector3 GetDirection(float t)
        {
            return GetVelocity(t).normalized;
        }

        public Vector3 GetPointInWorld(int index)
        {
            return transform.TransformPoint(points[index]);
        }

        private void OnDrawGizmos()
        {
            int curveGranularityAmount = 20;
            Gizmos.color = Color.cyan;
            Vector3 p0 = GetPoint(0f);
            // With 20 segments, t is sampled at 0, 0.05, and so on up to 1, and each sample is
            // joined to the previous one.
            for (int i = 1; i <= curveGranularityAmount; i++)
            {
                Vector3 p1 = GetPoint(i / (float)curveGranularityAmount);
                Gizmos.DrawLine(p0, p1);
                p0 = p1;
            }
        }
    }
}
