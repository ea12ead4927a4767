/*
 * Cuts closed 3D outlines along an axis-parallel line in plan, either y = point.Y (horizontal) or
 * x = point.X (vertical). The Intersect methods find where one edge meets that line, either
 * unbounded or limited to the edge by a closed or half-open test on its end coordinates. They give
 * the hit a Z from the edge's slope through GetPointZ. The Split methods first check the point
 * against the outline's bounds with Polyline3d.Locate. They then walk the edges from ToLines in
 * order, feeding vertices and hits into two point lists that swap at each crossing and become two
 * new outlines.
 */
using System;
using System.Collections.Generic;
using MelviTra.Geometry;

class GeometryIntersections
{
    #region Пересечение с линией
    /// <summary>
    /// Meets the infinite line through the edge with y = point.Y, ignoring point.X and the edge's
    /// ends. X steps back from A by dx/dy per unit of Y: with A (0,0,0), B (4,2,0) and point.Y 1, X
    /// = 0 − 2 × (0 − 1) = 2, so the hit is (2,1,0). An edge with no change in Y runs parallel to
    /// the cut and gives null.
    /// </summary>
    public static Point3d IntersectHorizontal(AlnoviaLine3d line, Point3d point)
    {
        var vector = line.Direction;
        var A = line.Start;
        var B = line.End;
        if (vector.Y != 0)
        {
            #region Find X
            var hit = new Point3d(
                (A.X - (vector.X / vector.Y) * (A.Y - point.Y)),
                point.Y,
                0);
            #endregion

            #region Get Z
            hit.Z = GetPointZ(A, B, hit);
            #endregion


            return
                hit;
        }
        return null;
    }

    /// <summary>
    /// IntersectHorizontal with the axes swapped: it meets x = point.X and solves for Y, and
    /// returns null for an edge with no change in X.
    /// </summary>
    public static Point3d IntersectVertical(AlnoviaLine3d line, Point3d point)
    {
        var vector = line.Direction;
        var A = line.Start;
        var B = line.End;
        if (vector.X != 0)
        {
            #region Find Y
            var hit = new Point3d(
                point.X,
                A.Y - (vector.Y / vector.X) * (A.X - point.X),
                0);
            #endregion

            #region Get Z
            hit.Z = GetPointZ(A, B, hit);
            #endregion

            return
                hit;
        }
        return null;
    }
    #endregion

    #region Точечное пересечение
    /// <summary>
    /// Closed test: the edge counts only when point.Y lies between its ends' Y values, either end
    /// included, whichever way the edge runs. A horizontal edge gives null even when it lies on the
    /// cut.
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
            // With the cut at Y 1, an edge from Y 0 to Y 1 hits at its end, while an edge from Y 1
            // to Y 2 does not hit at all. A vertex where the outline passes upward through the cut
            // is therefore counted once.
            if ((A.Y<point.Y && point.Y <= B.Y) ||
                (A.Y >= point.Y && point.Y > B.Y))
                return IntersectHorizontal(line, point);
            return null;
        }
        return null;
    }

    /// <summary>
    /// Vertical form of IntersectHorizontalSegment: it tests point.X against the ends' X values.
    /// </summary>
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

    /// <summary>
    /// Vertical form of IntersectHorizontalOpen, with the same half-open rule applied to X.
    /// </summary>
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
    /// Returns true with two outlines in pieces and the number of hits in count. When the cut
    /// misses the bounds it returns false, with the original polygon as the only piece and count 0.
    /// </summary>
    public static bool SplitByHorizontal(Polyline3d polygon, Point3d point,
         out List<Polyline3d> pieces, out int count)
    {
        pieces = new List<Polyline3d>();
        count = 0;
        var pointLists = new List<List<Point3d>>();
        var poly_1 = new List<Point3d>();
        var poly_2 = new List<Point3d>();
        pointLists.Add(poly_1);
        pointLists.Add(poly_2);
        // Locate tests the corner, Six and Eight cases first, so it reports Five, Seven or None
        // only when point.Y lies strictly between the lowest and highest vertex Y. Those are the
        // cases where a horizontal cut crosses the bounds.
        OrientationMode relation = polygon.Locate(point);
        switch (relation)
        {
            case OrientationMode.Five:
            case OrientationMode.Seven:
            case OrientationMode.None:
                var lines = polygon.ToLines();
                // Says which list is being filled. It flips at every hit, so the points between
                // two hits go to one list and the next stretch goes to the other.
                bool onSecondPiece = false;
                int first = 0;
                int second = 1;
                bool previousHitAtEnd = false;
                // Each edge adds only its Start, since its End is the next edge's Start. The
                // closing edge back to the first vertex comes from ToLines.
                foreach (var line in lines)
                {
                    var proj = IntersectHorizontalOpen(line, point, 0);
                    if (proj != null)
                    {
                        if (onSecondPiece == false)
                        {
                            first = 0;
                            second = 1;
                        }
                        else
                        {
                            first = 1;
                            second = 0;
                        }

                        // t is compared exactly, so only hits that GetParameter places at exactly
                        // 0 or 1 take the vertex branches.
                        var t = line.GetParameter(proj);
                        // t 0 or 1 means the hit sits on the edge's start or end.
                        // previousHitAtEnd records that the previous hit was at its edge's end,
                        // which changes what a hit at the next edge's start adds.
                        if (t == 0)
                        {
                            if (!previousHitAtEnd)
                            {
                                pointLists[first].Add(proj);
                                pointLists[second].Add(proj);
                            }
                            else
                            {
                                pointLists[second].Add(proj);
                            }

                            pointLists[first].Add(proj);
                            pointLists[second].Add(proj);
                            previousHitAtEnd = false;

                        }
                        else if (t == 1)
                        {
                            // A hit at the edge's End is stored like an interior hit, and
                            // previousHitAtEnd tells the next edge, which starts at this same
                            // vertex.
                            pointLists[first].Add(line.Start);
                            pointLists[first].Add(proj);
                            pointLists[second].Add(proj);

                            previousHitAtEnd = true;
                        }
                        else
                        {
                            // Example: square (0,0,0), (4,0,0), (4,4,0), (0,4,0) with point
                            // (2,2,0), which Locate reports as None. Edge 2 hits (4,2,0) at t 0.5
                            // and edge 4 hits (0,2,0). The lists become (0,0),(4,0),(4,2),(0,2)
                            // and (4,2),(4,4),(0,4),(0,2), so both outlines share the cut's two
                            // ends.
                            pointLists[first].Add(line.Start);
                            pointLists[first].Add(proj);
                            pointLists[second].Add(proj);
                            previousHitAtEnd = false;

                        }
                        // Every accepted hit adds one, even when many hits still share the same
                        // two lists.
                        count++;
                        onSecondPiece = !onSecondPiece;
                    }
                    else
                    {
                        if (!onSecondPiece)
                        {
                            first = 0;
                            second = 1;
                        }
                        else
                        {
                            first = 1;
                            second = 0;
                        }

                        // Edges that miss the cut, including horizontal edges lying on it, add
                        // only their Start to the current list.
                        pointLists[first].Add(line.Start);
                        previousHitAtEnd = false;

                    }
                }
                var newPoly1 = new Polyline3d(pointLists[0]);
                var newPoly2 = new Polyline3d(pointLists[1]);
                pieces.Add(newPoly1);
                pieces.Add(newPoly2);
                return true;
        }

        pieces.Add(polygon);
        return false;
    }

    /// <summary>
    /// SplitByHorizontal mirrored for the cut x = point.X, with the same list swapping and vertex
    /// handling.
    /// </summary>
    public static bool SplitByVertical(Polyline3d polygon, Point3d point, 
         out List<Polyline3d> pieces, out int count)
    {
        pieces = new List<Polyline3d>();
        count = 0;
        var pointLists = new List<List<Point3d>>();
        var poly_1 = new List<Point3d>();
        var poly_2 = new List<Point3d>();
        pointLists.Add(poly_1);
        pointLists.Add(poly_2);
        // Six, Eight and None are the cases where point.X lies strictly between the lowest and
        // highest vertex X, so a vertical cut crosses the bounds.
        OrientationMode relation = polygon.Locate(point);
        switch (relation)
        {
            case OrientationMode.Six:
            case OrientationMode.Eight:
            case OrientationMode.None:
                var lines = polygon.ToLines();
                bool onSecondPiece = false;
                int first = 0;
                int second = 1;
                bool previousHitAtEnd = false;
                foreach (var line in lines)
                {
                    var proj = IntersectVerticalOpen(line, point);
                    if (proj != null)
                    {
                        if (onSecondPiece == false)
                        {
                            first = 0;
                            second = 1;
                        }
                        else
                        {
                            first = 1;
                            second = 0;
                        }

                        var t = line.GetParameter(proj);
                        if (t == 0)
                        {
                            if (!previousHitAtEnd)
                            {
                                pointLists[first].Add(proj);
                                pointLists[second].Add(proj);
                            }
                            else
                            {
                                pointLists[second].Add(proj);
                            }

                            pointLists[first].Add(proj);
                            pointLists[second].Add(proj);
                            previousHitAtEnd = false;

                        }
                        else if (t == 1)
                        {
                            pointLists[first].Add(line.Start);
                            pointLists[first].Add(proj);
                            pointLists[second].Add(proj);

                            previousHitAtEnd = true;
                        }
                        else
                        {
                            pointLists[first].Add(line.Start);
                            pointLists[first].Add(proj);
                            pointLists[second].Add(proj);
                            previousHitAtEnd = false;

                        }
                        count++;
                        onSecondPiece = !onSecondPiece;
                    }
                    else
                    {
                        if (!onSecondPiece)
                        {
                            first = 0;
                            second = 1;
                        }
                        else
                        {
                            first = 1;
                            second = 0;
                        }

                        pointLists[first].Add(line.Start);
                        previousHitAtEnd = false;

                    }
                }
                var newPoly1 = new Polyline3d(pointLists[0]);
                var newPoly2 = new Polyline3d(pointLists[1]);
                pieces.Add(newPoly1);
                pieces.Add(newPoly2);
                return true;
        }

        pieces.Add(polygon);
        return false;
    }
    #endregion

    #region Private methods

    /// <summary>
    /// Z at point on a linear slope from A. tan(atan(x)) is x, so the rise is |ΔZ| over the plan
    /// length of AB, times the plan distance from A to point, negative on the side away from B.
    /// A (0,0,0), B (4,0,2), point (2,0): 0 +
    /// 0.5 × 2 = 1. Equal end heights return A.Z without dividing.
    /// </summary>
    private static double GetPointZ(Point3d A, Point3d B, Point3d point)
    {
        if (A.Z == B.Z)
        {
            return A.Z;
        }
        // Both callers reach this line only for edges with a nonzero X or Y change, so the plan
        // length of AB used as the divisor is never zero.
        var BOnPlane = new Point3d(B.X, B.Y, A.Z);
        var pointOnPlane = new Point3d(point.X, point.Y, A.Z);
        var rise =
            Math.Tan(Math.Atan(Math.Abs(B.Z - BOnPlane.Z) / A.DistanceTo(BOnPlane))) *
            A.DistanceTo(pointOnPlane) * Math.Sign((point.X - A.X) * (B.X - A.X) + (point.Y - A.Y) * (B.Y - A.Y));
        // The rise is a magnitude, so the slope's sign is applied here: it is added when the line
        // climbs from A to B and subtracted when it falls.
        if (A.Z < B.Z)
        {
            return pointOnPlane.Z + rise;
        }
        else
        {
            return pointOnPlane.Z - rise;
        }
    }
    #endregion
}
