using System.Collections.Generic;

internal partial class SolarShadowCalculator
{
    /// <summary>
    /// Cuts the face in plan by the station's lines y = station.Y and x = station.X, so no piece
    /// crosses the ±180 seam north of the station. North pieces take the seam value of their side,
    /// -180 at greater X (where MakeAngleHorizontal is negative) and 180 at lesser X; south pieces
    /// keep 0. A cut that leaves a piece with no points adds no row.
    /// </summary>
    private void ProcessBranch(List<List<double>> branch, ref SectionBuffer sections)
    {
        List<Point3d> points = new List<Point3d>();
        foreach (List<double> p in branch) { points.Add(new Point3d(p[0], p[1], p[2])); }
        GeometryIntersections.SplitByHorizontal(new Polyline3d(points), Station, out List<Polyline3d> halves, out int count);
        foreach (Polyline3d half in halves)
        {
            GeometryIntersections.SplitByVertical(half, Station, out List<Polyline3d> pieces, out count);
            foreach (Polyline3d piece in pieces)
            {
                if (piece.Count == 0) continue;
                OrientationMode mode = OrientationMode.TrimmedSunPaths;
                if (piece.Points.Exists(p => p.Y > Station.Y))
                {
                    mode = piece.Points.Exists(p => p.X > Station.X) ? OrientationMode.SeasonalTimes : OrientationMode.DailyTimes;
                }
                sections.Rows.Add(ProcessChildren(piece, mode).Item1);
            }
        }
    }
}
