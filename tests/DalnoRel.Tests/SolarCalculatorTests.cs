using System.Collections.Generic;
using Xunit;

public class SolarCalculatorTests
{
    // Latitude 0 on 22 March (day 81, declination 0): the sun is at the nadir at midnight, rises
    // due east (azimuth -90, altitude 0) at 6:00 and stands overhead at noon.
    [Fact]
    public void SunPathOverDay_EquatorOnEquinox()
    {
        List<double> path = new SolarCalculator().SunPathOverDay(0, 3, 22);
        Assert.Equal(242, path.Count);
        Assert.Equal(-90, path[1], 6);
        Assert.Equal(-90, path[120], 6);
        Assert.Equal(0, path[121], 6);
        Assert.Equal(90, path[241], 6);
    }

    [Fact]
    public void ConvertAngles_MapsAzimuthAltitudeToCanvas()
    {
        Assert.Equal(new List<double> { 90, 120, 180, 0 }, SunAngleMapper.ConvertAngles(new List<double> { -90, 30, 0, 90 }));
    }

    // Square 0..4 in plan; corners are tested before sides, and bounds count as outside.
    [Theory]
    [InlineData(2, 2, "None")]
    [InlineData(2, 4, "Six")]
    [InlineData(-1, 2, "Five")]
    [InlineData(5, 5, "Third")]
    public void Locate_PlacesPointAgainstBounds(double x, double y, string expected)
    {
        Assert.Equal(expected, Square().Locate(new Point3d(x, y, 0)).ToString());
    }

    [Fact]
    public void SplitByHorizontal_CutsSquareInTwo()
    {
        Assert.True(GeometryIntersections.SplitByHorizontal(Square(), new Point3d(9, 2, 0), out List<Polyline3d> pieces, out int count));
        Assert.Equal(2, count);
        Assert.Equal(new[] { "0,0 4,0 4,2 0,2", "4,2 4,4 0,4 0,2" }, pieces.ConvertAll(p => string.Join(" ", p.Points.ConvertAll(q => q.X + "," + q.Y))));
        Assert.False(GeometryIntersections.SplitByHorizontal(Square(), new Point3d(2, 5, 0), out pieces, out count));
        Assert.Single(pieces);
    }

    static Polyline3d Square() => new Polyline3d(new List<Point3d> { new Point3d(0, 0, 0), new Point3d(4, 0, 0), new Point3d(4, 4, 0), new Point3d(0, 4, 0) });
}
