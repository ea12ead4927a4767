/*
 * Checks ColorConversion in both directions on three colours (a pure red, a blue and a grey) and
 * rounds every result, so that small floating-point error cannot fail the exact tuple comparisons.
 */
using Xunit;

public class ColorConversionTests
{
    [Fact]
    public void RgbToHsl_AndBack()
    {
        Assert.Equal((0.0, 1.0, 0.5), RgbToHsl(255, 0, 0));
        Assert.Equal((210.0, 0.5, 0.4), RgbToHsl(51, 102, 153));
        Assert.Equal((0.0, 0.0, 0.4), RgbToHsl(102, 102, 102));
        Assert.Equal((255.0, 0.0, 0.0), HslToRgb(0, 1, 0.5));
        Assert.Equal((51.0, 102.0, 153.0), HslToRgb(210, 0.5, 0.4));
        Assert.Equal((102.0, 102.0, 102.0), HslToRgb(0, 0, 0.4));
    }

    /// <summary>
    /// Rounds hue, saturation and lightness to six places. For 51,102,153 the max is 0.6 and the
    /// min 0.2, so L = 0.4 and S = 0.4 / 0.8 = 0.5; blue is largest, so H = 60 × ((0.2 − 0.4) / 0.4
    /// + 4) = 210.
    /// </summary>
    static (double, double, double) RgbToHsl(double r, double g, double b)
    {
        var t = ColorConversion.RgbToHsl(r, g, b);
        return (System.Math.Round(t.Item1, 6), System.Math.Round(t.Item2, 6), System.Math.Round(t.Item3, 6));
    }

    static (double, double, double) HslToRgb(double h, double s, double l)
    {
        var t = ColorConversion.HslToRgb(h, s, l);
        // Rounds each channel to a whole number, since the inverse conversion can come back
        // slightly off an integer.
        return (System.Math.Round(t.Item1), System.Math.Round(t.Item2), System.Math.Round(t.Item3));
    }
}
