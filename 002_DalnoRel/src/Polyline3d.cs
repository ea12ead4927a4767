/*
 * A closed outline held as an ordered vertex list, with the last vertex joined back to the first.
 * ToLines turns it into edges for the split routines. Locate classifies a point against the
 * outline's plan bounding box.
 */
using System.Collections.Generic;
using System.Linq;
using MelviTra.Geometry;

class Polyline3d
{
    #region private field
    private readonly List<Point3d> _Points;
    #endregion

    #region properties
    public List<Point3d> Points
    {
        get { return _Points; }
    }

    public int Count
    {
        get { return Points.Count(); }
    }
    #endregion

    #region constructor
    public Polyline3d(List<Point3d> points)
    {
        // The caller's list itself is kept, so later changes to that list change this outline.
        this._Points = points;
    }
    #endregion

    #region methods
    /// <summary>
    /// Edge i runs from vertex i to vertex i + 1, and the last edge runs back to vertex 0. So n
    /// vertices give n edges, one vertex gives a single zero-length edge, and an empty list gives
    /// none.
    /// </summary>
    public List<AlnoviaLine3d> ToLines()
    {
        List<AlnoviaLine3d> lines = new List<AlnoviaLine3d>();
        int i = 0;
        int j = 1;
        while (i < Count)
        {
            if (i == Count - 1)
            {
                j = 0;
            }
            AlnoviaLine3d line = new AlnoviaLine3d(Points[i], Points[j]);
            lines.Add(line);
            i++;
            j++;
        }
        return lines;
    }

    /// <summary>
    /// Compares point with the minimum and maximum vertex X and Y; an outline with no vertices
    /// makes Min throw. The tests run in order: corners First to Four, then Six (point.Y at or past
    /// maxY), Eight (at or below minY), Five (point.X at or below minX), Seven (at or past maxX). A
    /// point on a boundary takes the first test that holds, and None means strictly inside the box
    /// in plan.
    /// </summary>
    public OrientationMode Locate(Point3d point)
    {
        List<double> AllPointsX = new List<double>();
        List<double> AllPointsY = new List<double>();
        List<double> AllPointsZ = new List<double>();
        foreach (Point3d vertex in Points)
        {
            AllPointsX.Add(vertex.X);
            AllPointsY.Add(vertex.Y);
            AllPointsZ.Add(vertex.Z);
        }                

        var minX = AllPointsX.Min();
        var maxX= AllPointsX.Max();

        var minY = AllPointsY.Min();
        var maxY = AllPointsY.Max();

        OrientationMode result;
        bool first = minX >= point.X && minY >= point.Y;
        bool Second = minX >= point.X && maxY <= point.Y;
        bool third = maxX <= point.X && maxY <= point.Y;
        bool four = maxX <= point.X && minY >= point.Y;

        bool Six = maxY <= point.Y;
        bool Eight = minY >= point.Y;

        bool Five = minX >= point.X;
        bool Seven = maxX <= point.X;


        if (first)
        {
            result = OrientationMode.First;
        }
        else if (Second)
        {
            result = OrientationMode.Second;
        }
        else if (third)
        {
            result = OrientationMode.Third;
        }
        else if (four)
        {
            result = OrientationMode.Four;
        }

        else if (Six)
        {
            result = OrientationMode.Six;
        }
        else if (Eight)
        {
            result = OrientationMode.Eight;
        }

        else if (Five)
        {
            result = OrientationMode.Five;
        }
        else if (Seven)
        {
            result = OrientationMode.Seven;
        }
        else 
        {
            result=OrientationMode.None;
        }
        return result;
         
    }
    #endregion

}
