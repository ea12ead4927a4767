using System.Collections.Generic;
using System.Linq;
using MelviTra.Geometry;

/// <summary>
/// Holds the caller's list itself, not a copy, so later changes to that list show up here.
/// </summary>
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
    public Polyline3d(List<Point3d> newpoints)
    {
        this._Points = newpoints;
    }
    #endregion

    #region methods
    /// <summary>
    /// Closed ring with one edge per vertex: three points give edges 0→1, 1→2 and 2→0. One point
    /// gives a single zero-length edge.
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
    /// Places the point against the polygon's XY bounding box; Z is ignored, and an empty polygon
    /// throws from Min. Bounds are inclusive, so a point on a bound counts as outside. Corners are
    /// tested first, so Six, Eight, Five and Seven mean beyond one side only, and None means
    /// strictly inside.
    /// </summary>
    public OrientationMode Locate(Point3d point)
    {
        List<double> AllPointsX = new List<double>();
        List<double> AllPointsY = new List<double>();
        List<double> AllPointsZ = new List<double>();
        foreach (Point3d Point in Points)
        {
            AllPointsX.Add(Point.X);
            AllPointsY.Add(Point.Y);
            AllPointsZ.Add(Point.Z);
        }                

        var ExtensionX = AllPointsX.Min();
        var BalanceX= AllPointsX.Max();

        var ExtensionY = AllPointsY.Min();
        var BalanceY = AllPointsY.Max();

        OrientationMode result;
        bool first = ExtensionX >= point.X && ExtensionY >= point.Y;
        bool Second = ExtensionX >= point.X && BalanceY <= point.Y;
        bool third = BalanceX <= point.X && BalanceY <= point.Y;
        bool four = BalanceX <= point.X && ExtensionY >= point.Y;

        bool Six = BalanceY <= point.Y;
        bool Eight = ExtensionY >= point.Y;

        bool Five = ExtensionX >= point.X;
        bool Seven = BalanceX <= point.X;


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
