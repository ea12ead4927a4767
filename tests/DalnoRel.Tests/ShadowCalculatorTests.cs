using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

public class ShadowCalculatorTests
{
    // A 20 by 10 wall across x -10..10 at y (0 at the foot, 10 at the top), seen from a station at
    // the origin; returns the one section's rows rounded to 2 places.
    static List<List<double>> Rows(double y)
    {
        var face = new List<List<double>> { new() { -10, y, 0 }, new() { 10, y, 0 }, new() { 10, y, 10 }, new() { -10, y, 10 } };
        var result = new SolarShadowCalculator(new List<Point3d> { new Point3d(0, 0, 0) }, new() { new() { face } }).CalculateShadows();
        return result.Single().Select(r => r.Select(v => Math.Round(v, 2)).ToList()).ToList();
    }

    // Wall at y -10, south: cut on x 0 into a west and an east half, rows [az, alt, ...]. A corner
    // (±10, -10) is 45 off south, negative on the +X side; the top corner's altitude is
    // atan(10 / √200) = 35.26, the top middle's atan(10 / 10) = 45, the foot's 0.
    [Fact]
    public void CalculateShadows_WallSouthOfStation()
    {
        Assert.Equal(new[] { new List<double> { 45, 0, 0, 0, 0, 45, 45, 35.26 }, new List<double> { 0, 0, -45, 0, -45, 35.26, 0, 45 } }, Rows(-10));
    }

    // Wall at y 10 crosses the north line, where the azimuth is ±180: the -X half ends at 180 and
    // the +X half at -180, so neither piece spans the chart.
    [Fact]
    public void CalculateShadows_FaceAcrossNorthLine_SplitsAtSeam()
    {
        Assert.Equal(new[] { new List<double> { 135, 0, 180, 0, 180, 45, 135, 35.26 }, new List<double> { -180, 0, -135, 0, -135, 35.26, -180, 45 } }, Rows(10));
    }

    // A flat diamond roof over a single station has its corners on both cuts: one piece per quadrant.
    [Fact]
    public void CalculateShadows_FaceWithCornersOnTheCuts_SplitsIntoQuadrants()
    {
        var roof = new List<List<double>> { new() { 0, -5, 3 }, new() { 5, 0, 3 }, new() { 0, 5, 3 }, new() { -5, 0, 3 } };
        var rows = new SolarShadowCalculator(new Point3d(0, 0, 0), new() { new() { roof } }).CalculateShadows().Single();
        Assert.Equal(4, rows.Count);
        Assert.All(rows, r => Assert.True(r.Where((v, i) => i % 2 == 0).All(az => az <= 0) || r.Where((v, i) => i % 2 == 0).All(az => az >= 0)));
    }
}
