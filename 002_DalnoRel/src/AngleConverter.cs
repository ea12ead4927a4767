/*
 * Converts angles between degrees and radians by dividing or multiplying by the degrees-per-radian
 * factor, in double and float forms.
 */
using System;

#region Math helper
class AngleConverter
{
    public static double ToRadians(double x)
    {
        return x / 57.29577951308232;
    }
    public static float ToRadiansSingle(float x)
    {
        return x / Convert.ToSingle(57.29577951308232);
    }
    public static double ToDegrees(double x)
    {
        return x * 57.29577951308232;
    }
    public static float ToDegreesSingle(float x)
    {
        return x * Convert.ToSingle(57.29577951308232);
    }
}
#endregion
