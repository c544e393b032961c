/*
 * Draws a hanging rope with a LineRenderer from this object's position toward a target. StartUp
 * runs in Awake, records the start position and applies the sorting layer and order. MoveRope
 * builds three control points relative to that start (the origin, a sagging midpoint and the
 * target), smooths them with BezierPath and writes the resulting points to the line.
 */
using UnityEngine;
using System.Collections.Generic;

public class RopeController : MonoBehaviour
{

    public float ysin;
    public float xcos;
    public float ampx;
    public float ampy;
    public float linenum = 50f;
    public float minPoint;

    public string layerName;
    public int layerOrder;

    [HideInInspector]
    public List<Vector3> lines;
    public LineRenderer line;
    public GameObject end;
    private Vector3 startpos;
    private float step;

    public Vector3 MinPoint
    {
        get
        {
            return new Vector3(transform.position.x, transform.position.y + minPoint);
        }
    }

    void Awake()
    {
        StartUp();
    }

    public void StartUp()
    {

        // Captured once, so later moves of this object do not shift the rope unless StartUp runs
        // again.
        startpos = transform.position;
        lines = new List<Vector3>();
        step = 1f / linenum;
        line.SetVertexCount((int)linenum + 3);
		line.sortingLayerName = layerName;
		line.sortingOrder = layerOrder;

    }

    public Vector2 ToVector2(Vector3 vec)
    {
        return new Vector2(vec.x, vec.y);
    }

    public Vector3 ToVector3(Vector2 vec)
    {
        return new Vector3(vec.x, vec.y, 0);
    }

    public void MoveRope(Vector3 endpos)
    {
        endpos -= startpos;

        int ysintime = 0;
        float ysin2 = 5f;
        float ampy2 = 1f;
        float ampx2 = 1f;

        lines.Clear();
        lines.Add(new Vector2(0, 0));

        Vector3 endp = end.transform.position;
        float distance = Mathf.Abs(Vector3.Distance(startpos, endp));

        if (distance == 0)
            distance = 0.01f;

        float HerakliBlend = ampy / (distance * 0.2f);
        if (Mathf.Abs(HerakliBlend) > 3)
            HerakliBlend = 3;

        float depth = ysin * (distance / 10);
        if (depth < ysin)
            depth = ysin;

        Vector3 midOffset = endpos / 2;

        // Sag depth comes from the distance to the end object, kept between 2.1 and 3.1; e.g. a
        // target offset of (4, 0) at distance 4 gives a midpoint of (2, -3.1), raised to minPoint
        // when it is at or below it.
        distance = Mathf.Clamp(distance, 2.1f, 3.1f);
        midOffset += new Vector3(0, -distance);

        //keeps the mid point from going below the minimum point
        if (midOffset.y <= minPoint)
        {
            midOffset.y = minPoint;
        }

        lines.Add(midOffset);

        lines.Add(endpos);


        //BEZIER STUFF
        
        Vector3[] p = lines.ToArray();


        BezierPath bp = new BezierPath();
        bp.Interpolate(lines, 0.25f);
        List<Vector3> gio = bp.GetDrawingPoints2();

        line.SetVertexCount(gio.Count);
        line.SetPositions(gio.ToArray());
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawSphere(MinPoint, 0.1f);
        Gizmos.color = Color.blue;

        // Control points are relative to startpos, so the start is added back to draw them in
        // world space.
        foreach (Vector3 V in lines)
            Gizmos.DrawSphere(V + startpos, 0.1f);
    }
}
