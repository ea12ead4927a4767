using System.Collections.Generic;
using System.Windows;

internal partial class SolarShadowCalculator
{
    //Varables
    private Point3d station;

    //Constructores
    public SolarShadowCalculator(Point3d e, List<List<List<List<double>>>> r) { this.station = e; this.stations.Add(e); this.JaggedListBase = r; }

    /// <summary>
    /// CalculateShadows walks only the stations list, which the single-station constructor fills
    /// with its one station.
    /// </summary>
    public SolarShadowCalculator(List<Point3d> e, List<List<List<List<double>>>> r) { this.stations = e; this.JaggedListBase = r; }

    //Propiedades públicas
    public static int ProcessedCount { get; set; }
    public static int Step { get; set; }

    //Propiedades privadas
    private List<Point3d> stations { get; set; } = new List<Point3d>();

    private Point3d station_ { get { return this.station; } }

    private Point3d station2 { get { return new Point3d(station_.X, station_.Y, 0); } }

    private List<List<List<List<double>>>> JaggedListBase { get; set; }

    //API
    public List<List<List<double>>> CalculateShadows()
    {
        // Any exception returns null rather than a partial result, so callers must check for null.
        try
        {
            ResultSet result;
            result.Results = new List<List<List<double>>>();
            foreach (var sta in stations)
            {
                // station_ and station2 read this field, so it must change before each station's
                // sections are processed. The result gets one entry per station and section: 2
                // stations and 3 sections give 6.
                this.station = sta;
                foreach (var item in JaggedListBase) CrearSecciones(item, ref result);
            }
            return result.Results;
        }
        catch { return null; }
    }

    //Funciones auxliares
    private double MakeAngleHeliostadt(Point3d point, Vector3d FinalScene)
    {
        Vector3d vectorSol = new Vector3d(0, -1, 0); // Vector que apunta al sol
        double angleH = FinalScene.AngleTo(vectorSol);
        // The angle is negated when the point lies at greater X than the station.
        if (station_.X < point.X) { angleH = -1 * angleH; }
        return angleH;
    }

    private double MakeAngleVertical(Point3d point, Vector3d FinalScene, Vector3d FlatScene)
    {
        // Positive when the point is above the station, negative when level or below.
        if (station_.Z < point.Z)
        {
            return FinalScene.AngleTo(FlatScene);
        }
        return -1 * FinalScene.AngleTo(FlatScene);
    }
    private (List<double>, List<double>, List<double>) ProcessChildren(Polyline3d polyline, OrientationMode sunPaths)
    {
        List<double> vs = new List<double>();
        List<double> sshop = new List<double>();
        List<double> paxc = new List<double>();

        foreach (Point3d point in polyline.Points)
        {

            Point3d point3d = new Point3d(point.X, point.Y, 0);
            Vector3d vector3DA = new Vector3d(station_, point);
            Vector3d vector3DB = new Vector3d(station2, point3d);
            double AngleH = MakeAngleHeliostadt(point, vector3DB); //Horizontal
            double AngleV = MakeAngleVertical(point, vector3DA, vector3DB); //Vertical

            // Exact matches only. A point straight above the station in plan gets a vertical angle
            // of 90. The seam value of the horizontal angle is set per mode, and any other mode
            // keeps it.
            if (AngleH == 180 || AngleH == -180 || AngleH == 0)
            {
                if (station_.X == point.X && station_.Y == point.Y && station_.Z < point.Z)
                {
                    AngleV = 90;
                }

                switch (sunPaths)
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

            // vs interleaves the pairs: two points give [h1, v1, h2, v2].
            vs.Add(AngleH);
            vs.Add(AngleV);
            sshop.Add(AngleH);
            paxc.Add(AngleV);
        }
        return (vs, sshop, paxc);
    }
    private void CrearSecciones(List<List<List<double>>> section, ref ResultSet result)
    {
        SectionBuffer sections;
        sections.Rows = new List<List<double>>();
        // ProcessedCount is static and never reset here, so it counts branches across all calls
        // and instances.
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
