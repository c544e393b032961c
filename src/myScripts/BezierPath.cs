using UnityEngine;
using System.Collections.Generic;

//A path of cubic Bezier curves through given points, sampled into drawing points
public class BezierPath
{
    private const float MINIMUM_DISTANCE = 0.1f;
    //about 172 degrees: flatter than this, a curve piece is drawn as a straight line
    private const float DIVISION_THRESHOLD = -0.99f;

    private List<Vector3> controlPoints = new List<Vector3>();
    private int curveCount;

    //each inner point gets two control points along the tangent through its neighbours, scale long
    public void Interpolate(List<Vector3> segmentPoints, float scale)
    {
        controlPoints.Clear();

        for (int i = 0; i < segmentPoints.Count; i++)
        {
            if (i == 0)
            {
                Vector3 p1 = segmentPoints[i];
                Vector3 p2 = segmentPoints[i + 1];
                controlPoints.Add(p1);
                controlPoints.Add(p1 + scale * (p2 - p1));
            }
            else if (i == segmentPoints.Count - 1)
            {
                Vector3 p0 = segmentPoints[i - 1];
                Vector3 p1 = segmentPoints[i];
                controlPoints.Add(p1 - scale * (p1 - p0));
                controlPoints.Add(p1);
            }
            else
            {
                Vector3 p0 = segmentPoints[i - 1];
                Vector3 p1 = segmentPoints[i];
                Vector3 p2 = segmentPoints[i + 1];
                Vector3 tangent = (p2 - p0).normalized;
                controlPoints.Add(p1 - scale * tangent * (p1 - p0).magnitude);
                controlPoints.Add(p1);
                controlPoints.Add(p1 + scale * tangent * (p2 - p1).magnitude);
            }
        }

        curveCount = (controlPoints.Count - 1) / 3;
    }

    //points along the path, closer together where it bends
    public List<Vector3> GetDrawingPoints2()
    {
        List<Vector3> drawingPoints = new List<Vector3>();

        for (int curveIndex = 0; curveIndex < curveCount; curveIndex++)
        {
            List<Vector3> curvePoints = new List<Vector3>();
            curvePoints.Add(CalculateBezierPoint(curveIndex, 0));
            curvePoints.Add(CalculateBezierPoint(curveIndex, 1));
            FindDrawingPoints(curveIndex, 0, 1, curvePoints, 1);

            //the first point is the last one of the curve before
            if (curveIndex != 0)
                curvePoints.RemoveAt(0);

            drawingPoints.AddRange(curvePoints);
        }

        return drawingPoints;
    }

    //splits the piece between t0 and t1 in two while it bends, inserting the middle points; returns how many
    private int FindDrawingPoints(int curveIndex, float t0, float t1, List<Vector3> pointList, int insertionIndex)
    {
        Vector3 left = CalculateBezierPoint(curveIndex, t0);
        Vector3 right = CalculateBezierPoint(curveIndex, t1);

        if ((left - right).magnitude < MINIMUM_DISTANCE)
            return 0;

        float tMid = (t0 + t1) / 2;
        Vector3 mid = CalculateBezierPoint(curveIndex, tMid);

        Vector3 leftDirection = (left - mid).normalized;
        Vector3 rightDirection = (right - mid).normalized;

        //the first split is always made, so an S shaped curve is not taken for a straight one
        if (Vector3.Dot(leftDirection, rightDirection) > DIVISION_THRESHOLD || Mathf.Abs(tMid - 0.5f) < 0.0001f)
        {
            int pointsAddedCount = FindDrawingPoints(curveIndex, t0, tMid, pointList, insertionIndex);

            pointList.Insert(insertionIndex + pointsAddedCount, mid);
            pointsAddedCount++;

            pointsAddedCount += FindDrawingPoints(curveIndex, tMid, t1, pointList, insertionIndex + pointsAddedCount);

            return pointsAddedCount;
        }

        return 0;
    }

    private Vector3 CalculateBezierPoint(int curveIndex, float t)
    {
        int nodeIndex = curveIndex * 3;
        float u = 1 - t;

        return u * u * u * controlPoints[nodeIndex]
            + 3 * u * u * t * controlPoints[nodeIndex + 1]
            + 3 * u * t * t * controlPoints[nodeIndex + 2]
            + t * t * t * controlPoints[nodeIndex + 3];
    }
}
