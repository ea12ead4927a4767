/*
 * Converts 3D polylines into angle pairs as seen from one or more stations. For each point it
 * computes a horizontal angle in plan against (0,-1,0) and a vertical angle that is signed by
 * whether the point is above the station. CalculateShadows sets the current station, then passes
 * each section to CrearSecciones, which fills a new row buffer branch by branch through
 * ProcessBranch and appends it to the shared result. The angle helpers read the station through
 * Station and StationInPlan, so they reflect whichever station is being processed.
 */
using System.Collections.Generic;
using System.Windows;

internal partial class SolarShadowCalculator
{
    //Varables
    private Point3d station;

    //Constructores
    public SolarShadowCalculator(Point3d station, List<List<List<List<double>>>> sections) { this.station = station; this.stations.Add(station); this.Sections = sections; }

    /// <summary>
    /// CalculateShadows walks only the stations list, which the single-station constructor fills
    /// with its one station.
    /// </summary>
    public SolarShadowCalculator(List<Point3d> stations, List<List<List<List<double>>>> sections) { this.stations = stations; this.Sections = sections; }

    //Propiedades públicas
    public static int ProcessedCount { get; set; }
    public static int Step { get; set; }

    //Propiedades privadas
    private List<Point3d> stations { get; set; } = new List<Point3d>();

    private Point3d Station { get { return this.station; } }

    /// <summary>
    /// Dropping Z matches the plan projection of each point in ProcessChildren, so the plan vector
    /// ignores height.
    /// </summary>
    private Point3d StationInPlan { get { return new Point3d(Station.X, Station.Y, 0); } }

    private List<List<List<List<double>>>> Sections { get; set; }

    //API
    public List<List<List<double>>> CalculateShadows()
    {
        try
        {
            // Assigning the struct's only field makes it definitely assigned, so it can be passed
            // by ref without new. Any exception discards everything collected and returns null.
            ResultSet result;
            result.Results = new List<List<List<double>>>();
            foreach (var sta in stations)
            {
                // Station and StationInPlan read this field, so it must change before each station's
                // sections are processed. The result gets one entry per station and section: 2
                // stations and 3 sections give 6.
                this.station = sta;
                foreach (var item in Sections) CrearSecciones(item, ref result);
            }
            return result.Results;
        }
        catch { return null; }
    }

    //Funciones auxliares
    private double MakeAngleHorizontal(Point3d point, Vector3d toPoint)
    {
        // AngleTo measures the plan direction to the point against (0,-1,0). The result is negated
        // when the point lies at larger X than the station, and a point at equal X keeps AngleTo's
        // value.
        Vector3d vectorSol = new Vector3d(0, -1, 0); // Vector que apunta al sol
        double angleH = toPoint.AngleTo(vectorSol);
        if (Station.X < point.X) { angleH = -1 * angleH; }
        return angleH;
    }

    private double MakeAngleVertical(Point3d point, Vector3d toPoint, Vector3d toPointInPlan)
    {
        // The vertical angle lies between the 3D vector and its plan projection. It stays positive
        // only when the point is strictly above the station; at equal height or below, it is
        // negated.
        if (Station.Z < point.Z)
        {
            return toPoint.AngleTo(toPointInPlan);
        }
        return -1 * toPoint.AngleTo(toPointInPlan);
    }
    private (List<double>, List<double>, List<double>) ProcessChildren(Polyline3d polyline, OrientationMode mode)
    {
        List<double> pairs = new List<double>();
        List<double> horizontals = new List<double>();
        List<double> verticals = new List<double>();

        foreach (Point3d point in polyline.Points)
        {

            Point3d pointInPlan = new Point3d(point.X, point.Y, 0);
            Vector3d toPoint = new Vector3d(Station, point);
            Vector3d toPointInPlan = new Vector3d(StationInPlan, pointInPlan);
            double AngleH = MakeAngleHorizontal(point, toPointInPlan); //Horizontal
            double AngleV = MakeAngleVertical(point, toPoint, toPointInPlan); //Vertical

            // An exact 0 or ±180 means the point shares the station's X, where the sign test gives
            // no side. The mode then picks a fixed value, and modes not listed keep the computed
            // one.
            if (AngleH == 180 || AngleH == -180 || AngleH == 0)
            {
                // Straight above the station the plan vector has zero length, so the vertical
                // angle is set to 90 rather than taken from it.
                if (Station.X == point.X && Station.Y == point.Y && Station.Z < point.Z)
                {
                    AngleV = 90;
                }

                switch (mode)
                {
                    case OrientationMode.TrimmedSunPaths:
                    case OrientationMode.ReversedSunPaths:
                    case OrientationMode.Lines:
                        AngleH = 0;
                        break;
                    case OrientationMode.SeasonalTimes:
                        AngleH = -180;
                        break;
                    case OrientationMode.DailyTimes:
                        AngleH = 180;
                        break;
                }
            }

            // pairs interleaves the two angles: two points give [h1, v1, h2, v2].
            pairs.Add(AngleH);
            pairs.Add(AngleV);
            horizontals.Add(AngleH);
            verticals.Add(AngleV);
        }
        return (pairs, horizontals, verticals);
    }
    private void CrearSecciones(List<List<List<double>>> section, ref ResultSet result)
    {
        SectionBuffer sections;
        sections.Rows = new List<List<double>>();
        // ProcessedCount is static and grows once per branch, so it counts across all instances
        // and calls and is not reset here.
        foreach (List<List<double>> branch in section) { ProcessBranch(branch, ref sections); ProcessedCount++; }
        result.Results.Add(sections.Rows);
    }

    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
    private struct ResultSet
    {
        public List<List<List<double>>> Results;
    }

    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
    private struct SectionBuffer
    {
        public List<List<double>> Rows;
    }
}
