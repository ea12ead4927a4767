using System;
using System.Collections.Generic;
using MelviTra.Geometry;

/// <summary>
/// Cuts in plan by the horizontal line y = point.Y or the vertical line x = point.X. The Z of each
/// hit comes from the segment's own slope.
/// </summary>
class GeometryIntersections
{
    #region Пересечение с линией
    /// <summary>
    /// The hit is on the segment's infinite line, not limited to its ends. Returns null when
    /// Direction.Y is 0, which covers horizontal and zero-length segments. Example: A (0,0), B
    /// (4,2), point.Y 1 gives X = 0 − (4/2)(0 − 1) = 2.
    /// </summary>
    public static Point3d IntersectHorizontal(AlnoviaLine3d line, Point3d point)
    {
        var vector = line.Direction;
        var A = line.Start;
        var B = line.End;
        if (vector.Y != 0)
        {
            #region Find X
            var temp = new Point3d(
                (A.X - (vector.X / vector.Y) * (A.Y - point.Y)),
                point.Y,
                0);
            #endregion

            #region Get Z
            temp.Z = GetPointZ(A, B, temp);
            #endregion


            return
                temp;
        }
        return null;
    }

    /// <summary>
    /// Same as IntersectHorizontal with X fixed; returns null when Direction.X is 0.
    /// </summary>
    public static Point3d IntersectVertical(AlnoviaLine3d line, Point3d point)
    {
        var vector = line.Direction;
        var A = line.Start;
        var B = line.End;
        if (vector.X != 0)
        {
            #region Find Y
            var temp = new Point3d(
                point.X,
                A.Y - (vector.Y / vector.X) * (A.X - point.X),
                0);
            #endregion

            #region Get Z
            temp.Z = GetPointZ(A, B, temp);
            #endregion

            return
                temp;
        }
        return null;
    }
    #endregion

    #region Точечное пересечение
    /// <summary>
    /// Closed test: an end whose Y equals point.Y counts as a hit.
    /// </summary>
    public static Point3d IntersectHorizontalSegment(AlnoviaLine3d line, Point3d point)
    {
        var vector = line.Direction;
        var A = line.Start;
        var B = line.End;
        if (vector.Y != 0)
        {
            if ((A.Y <= point.Y && point.Y <= B.Y ) || 
                (A.Y >= point.Y && point.Y >= B.Y ))
                return IntersectHorizontal(line, point);
            return null;
        }
        return null;
    }

    /// <summary>
    /// Half-open test: an end lying exactly on the cut counts as beyond it, so a vertex where the
    /// outline crosses the cut is one hit, and one where it only touches the cut is none or two.
    /// </summary>
    public static Point3d IntersectHorizontalOpen(AlnoviaLine3d line, Point3d point, int a=0)
    {
        var vector = line.Direction;
        var A = line.Start;
        var B = line.End;
        if (vector.Y != 0)
        {
            if ((A.Y<point.Y && point.Y <= B.Y) ||
                (A.Y >= point.Y && point.Y > B.Y))
                return IntersectHorizontal(line, point);
            return null;
        }
        return null;
    }

    public static Point3d IntersectVerticalSegment(AlnoviaLine3d line, Point3d point)
    {
        var vector = line.Direction;
        var A = line.Start;
        var B = line.End;
        if (vector.X != 0)
        {
            if (((A.X <= point.X && point.X <= B.X) || 
                 (A.X >= point.X && point.X >= B.X) ))
                return IntersectVertical(line, point);
            return null;
        }
        return null;

    }

    public static Point3d IntersectVerticalOpen(AlnoviaLine3d line, Point3d point)
    {
        var vector = line.Direction;
        var A = line.Start;
        var B = line.End;
        if (vector.X != 0)
        {
            if (((A.X < point.X && point.X <= B.X) || 
                 (A.X >= point.X && point.X > B.X)))
                return IntersectVertical(line, point);
            return null;
        }
        return null;

    }
    #endregion

    #region Split polygon
    /// <summary>
    /// Splits only when point.Y lies strictly inside the polygon's Y bounds (Five, Seven, None).
    /// Otherwise returns false with the polygon itself as the only entry. count is the number of
    /// edges crossed.
    /// </summary>
    public static bool SplitByHorizontal(Polyline3d polygon, Point3d point,
         out List<Polyline3d> new_polygone, out int count)
    {
        new_polygone = new List<Polyline3d>();
        count = 0;
        var m_poly = new List<List<Point3d>>();
        var poly_1 = new List<Point3d>();
        var poly_2 = new List<Point3d>();
        m_poly.Add(poly_1);
        m_poly.Add(poly_2);
        OrientationMode relation = polygon.Locate(point);
        switch (relation)
        {
            case OrientationMode.Five:
            case OrientationMode.Seven:
            case OrientationMode.None:
                var Lines = polygon.ToLines();
                bool flag = false;
                int first = 0;
                int second = 1;
                bool implementVertex = false;
                // Each edge start goes to the current piece. At a crossing the hit goes into both
                // pieces and the current piece flips. Square (0,0),(4,0),(4,4),(0,4) cut at y 2
                // gives (0,0),(4,0),(4,2),(0,2) and (4,2),(4,4),(0,4),(0,2). With more than two
                // crossings each piece gathers every other span.
                foreach (var line in Lines)
                {
                    var proj = IntersectHorizontalOpen(line, point, 0);
                    if (proj != null)
                    {
                        if (flag == false)
                        {
                            first = 0;
                            second = 1;
                        }
                        else
                        {
                            first = 1;
                            second = 0;
                        }

                        var block = line.GetParameter(proj);
                        // block 0 or 1 means the hit sits on the edge's start or end.
                        // implementVertex records that the previous hit was at its edge's end,
                        // which changes what a hit at the next edge's start adds.
                        if (block == 0)
                        {
                            if (!implementVertex)
                            {
                                m_poly[first].Add(proj);
                                m_poly[second].Add(proj);
                            }
                            else
                            {
                                m_poly[second].Add(proj);
                            }

                            m_poly[first].Add(proj);
                            m_poly[second].Add(proj);
                            implementVertex = false;

                        }
                        else if (block == 1)
                        {
                            m_poly[first].Add(line.Start);
                            m_poly[first].Add(proj);
                            m_poly[second].Add(proj);

                            implementVertex = true;
                        }
                        else
                        {
                            m_poly[first].Add(line.Start);
                            m_poly[first].Add(proj);
                            m_poly[second].Add(proj);
                            implementVertex = false;

                        }
                        count++;
                        flag = !flag;
                    }
                    else
                    {
                        if (!flag)
                        {
                            first = 0;
                            second = 1;
                        }
                        else
                        {
                            first = 1;
                            second = 0;
                        }

                        m_poly[first].Add(line.Start);
                        implementVertex = false;

                    }
                }
                // Edge starts are the input's own Point3d objects, not copies, so moving one in a
                // piece also moves it in the source polygon.
                var newPoly1 = new Polyline3d(m_poly[0]);
                var newPoly2 = new Polyline3d(m_poly[1]);
                new_polygone.Add(newPoly1);
                new_polygone.Add(newPoly2);
                return true;
        }

        new_polygone.Add(polygon);
        return false;
    }

    /// <summary>
    /// Vertical twin of SplitByHorizontal: splits only when point.X lies strictly inside the X
    /// bounds (Six, Eight, None).
    /// </summary>
    public static bool SplitByVertical(Polyline3d polygon, Point3d point, 
         out List<Polyline3d> new_polygone, out int count)
    {
        new_polygone = new List<Polyline3d>();
        count = 0;
        var m_poly = new List<List<Point3d>>();
        var poly_1 = new List<Point3d>();
        var poly_2 = new List<Point3d>();
        m_poly.Add(poly_1);
        m_poly.Add(poly_2);
        OrientationMode relation = polygon.Locate(point);
        switch (relation)
        {
            case OrientationMode.Six:
            case OrientationMode.Eight:
            case OrientationMode.None:
                var Lines = polygon.ToLines();
                bool flag = false;
                int first = 0;
                int second = 1;
                bool implementVertex = false;
                foreach (var line in Lines)
                {
                    var proj = IntersectVerticalOpen(line, point);
                    if (proj != null)
                    {
                        if (flag == false)
                        {
                            first = 0;
                            second = 1;
                        }
                        else
                        {
                            first = 1;
                            second = 0;
                        }

                        var block = line.GetParameter(proj);
                        if (block == 0)
                        {
                            if (!implementVertex)
                            {
                                m_poly[first].Add(proj);
                                m_poly[second].Add(proj);
                            }
                            else
                            {
                                m_poly[second].Add(proj);
                            }

                            m_poly[first].Add(proj);
                            m_poly[second].Add(proj);
                            implementVertex = false;

                        }
                        else if (block == 1)
                        {
                            m_poly[first].Add(line.Start);
                            m_poly[first].Add(proj);
                            m_poly[second].Add(proj);

                            implementVertex = true;
                        }
                        else
                        {
                            m_poly[first].Add(line.Start);
                            m_poly[first].Add(proj);
                            m_poly[second].Add(proj);
                            implementVertex = false;

                        }
                        count++;
                        flag = !flag;
                    }
                    else
                    {
                        if (!flag)
                        {
                            first = 0;
                            second = 1;
                        }
                        else
                        {
                            first = 1;
                            second = 0;
                        }

                        m_poly[first].Add(line.Start);
                        implementVertex = false;

                    }
                }
                var newPoly1 = new Polyline3d(m_poly[0]);
                var newPoly2 = new Polyline3d(m_poly[1]);
                new_polygone.Add(newPoly1);
                new_polygone.Add(newPoly2);
                return true;
        }

        new_polygone.Add(polygon);
        return false;
    }
    #endregion

    #region Private methods

    /// <summary>
    /// Z at temp on a linear slope from A. tan(atan(x)) is x, so the rise is |ΔZ| over the plan
    /// length of AB, times the plan distance from A to temp, negative on the side away from B.
    /// A (0,0,0), B (4,0,2), temp (2,0): 0 +
    /// 0.5 × 2 = 1. Equal end heights return A.Z without dividing.
    /// </summary>
    private static double GetPointZ(Point3d A, Point3d B, Point3d temp)
    {
        if (A.Z == B.Z)
        {
            return A.Z;
        }
        var BOnPlane = new Point3d(B.X, B.Y, A.Z);
        var tempOnPlane = new Point3d(temp.X, temp.Y, A.Z);
        var MutlyByVector =
            Math.Tan(Math.Atan(Math.Abs(B.Z - BOnPlane.Z) / A.DistanceTo(BOnPlane))) *
            A.DistanceTo(tempOnPlane) * Math.Sign((temp.X - A.X) * (B.X - A.X) + (temp.Y - A.Y) * (B.Y - A.Y));
        if (A.Z < B.Z)
        {
            return tempOnPlane.Z + MutlyByVector;
        }
        else
        {
            return tempOnPlane.Z - MutlyByVector;
        }
    }
    #endregion
}
