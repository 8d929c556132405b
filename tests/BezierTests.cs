/*
 * Builds BezierCurve and BezierSpline components on a "Curve" prefab placed at a chosen position.
 * Each test sets a few local control points after Reset and compares sampled points, velocities
 * and directions with values worked out by hand. The results show that points come back in world
 * space while velocities and directions do not include the position.
 */
using UnityEngine;
using Velnotia;
using Xunit;

/// <summary>The Bezier curve and spline.</summary>
public class BezierTests
{
    static T Make<T>(Vector3 position) where T : Component
    {
        var g = Engine.Prefab("Curve");
        g.transform.position = position;
        return g.AddComponent<T>();
    }

    /// <summary>
    /// The test passes when the distance is under 1e-4, so float rounding cannot fail an exact
    /// vector comparison.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual) => Assert.True((expected - actual).magnitude < 1e-4f, $"expected {expected}, got {actual}");

    [Fact]
    public void CurveGivesPointsVelocityAndDirectionInWorldSpace()
    {
        var curve = Make<BezierCurve>(new Vector3(0, 5, 0));
        curve.Reset();
        curve.points[1] = new Vector3(1, 3, 0);
        curve.points[2] = new Vector3(4, 3, 0);

        Near(new Vector3(1, 5, 0), curve.GetPoint(0));
        Near(new Vector3(4, 5, 0), curve.GetPoint(1));
        // The local points are (1,0,0), (1,3,0), (4,3,0) and (4,0,0). At t=0.5 they are weighted
        // 1/8, 3/8, 3/8 and 1/8, which gives the local point (2.5,2.25,0). Adding the position
        // (0,5,0) gives a world y of 7.25.
        Near(new Vector3(2.5f, 7.25f, 0), curve.GetPoint(0.5f));
        Near(new Vector3(2.5f, 2.25f, 0), curve.GetLocalPoint(0.5f));
        // The velocity at t=0 is 3 × (points[1] − points[0]) = 3 × (0,3,0). The position offset
        // plays no part in it.
        Near(new Vector3(0, 9, 0), curve.GetVelocity(0));
        Near(new Vector3(0, 1, 0), curve.GetDirection(0));
        // The argument here is a control-point index, so the result is points[2] plus the offset.
        Near(new Vector3(4, 8, 0), curve.GetPointInWorld(2));
    }

    [Fact]
    public void ParameterOutsideTheCurveIsClampedToItsEnds()
    {
        var curve = Make<BezierCurve>(Vector3.zero);
        curve.Reset();
        curve.points[2] = new Vector3(3, 2, 0);

        // Both t=1.5 and t=-2 must give the same result as the nearest end.
        Near(curve.GetPoint(1), curve.GetPoint(1.5f));
        Near(curve.GetPoint(0), curve.GetPoint(-2));
        Near(curve.GetVelocity(1), curve.GetVelocity(7));
    }

    [Fact]
    public void SplineAddsCurvesThatShareTheirEndPoint()
    {
        var spline = Make<BezierSpline>(new Vector3(0, 0, 1));
        spline.Reset();
        Assert.Equal(1, spline.CurveCount);

        spline.AddCurve();

        Assert.Equal(7, spline.points.Length);
        Assert.Equal(2, spline.CurveCount);
        Near(new Vector3(7, 0, 0), spline.points[6]);
        Near(new Vector3(1, 0, 1), spline.GetPoint(0));
        Near(new Vector3(1, 0, 0), spline.GetDirection(0.5f));
        // The added curve is sampled over the second half of t.
        spline.points[5] = new Vector3(6, 3, 0);
        // t=0.5 falls on the join at points[3] = (4,0,0), and moving points[5] leaves that point
        // where it was.
        Near(new Vector3(4, 0, 1), spline.GetPoint(0.5f));
        Near(new Vector3(7, 0, 1), spline.GetPoint(1));
        // At t=1 the velocity is 3 × (points[6] − points[5]) = 3 × (1,−3,0). It is not scaled by
        // the curve count.
        Near(new Vector3(3, -9, 0), spline.GetVelocity(1));
    }
}
