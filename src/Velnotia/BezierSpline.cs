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
            return transform.TransformPoint(Bezier.GetPoint(points[0], points[1], points[2], points[3], t));
        }

        public Vector3 GetVelocity(float t)
        {
            return transform.TransformPoint(Bezier.GetFirstDerivative(points[0], points[1], points[2], points[3], t)) - transform.position;
        }

        public Vector3 GetDirection(float t)
        {
            return GetVelocity(t).normalized;
        }

        /// <summary>
        /// Appends three points one unit apart in x beyond the last point, which becomes the new
        /// curve's start. Example: 4 points become 7.
        /// </summary>
        public void AddCurve()
        {
            Vector3 point = points[points.Length - 1];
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
                // Neighbouring curves share an end point, so 4 points give 1 curve and 7 give 2.
                return (points.Length - 1) / 3;
            }
        }
    }
}
