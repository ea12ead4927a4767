/*
 * Holds two angles with on/off flags and a default angle of 45, and maps a flat list of angle
 * pairs into chart canvas coordinates.
 */
using System.Collections.Generic;

class SunAngleMapper
{
    private bool _AnguloActivo = true;
    private bool _AnguloBetaActivo = true;
    private double _anguloAlpha;
    private double _anguloPorDefecto = 45;
    private double _anguloBeta;

    public bool IsPrimaryEnabled
    {
        get
        { return _AnguloActivo; }
        set
        { _AnguloActivo = value; }
    }
    public bool IsSecondaryEnabled
    {
        get
        { return _AnguloBetaActivo; }
        set
        { _AnguloBetaActivo = value; }
    }
    public double FirstValue
    {
        get
        { return _anguloAlpha; }
        set
        { _anguloAlpha = value; }
    }
    public double DefaultAngle
    {
        get
        { return _anguloPorDefecto; }
        set
        { _anguloPorDefecto = value; }
    }
    public double SecondValue
    {
        get
        { return _anguloBeta; }
        set
        { _anguloBeta = value; }
    }

    /// <summary>
    /// Reads the list as alternating pairs: the first value becomes x = angle + 180 and the second
    /// becomes y = (90 − angle) × 2, each rounded to 5 decimals. For example, (−30, 60) gives (150,
    /// 60). First values from −180 to 180 span the 360-wide canvas, and second values from 90 down
    /// to 0 span its 180 height.
    /// </summary>
    public static List<double> ConvertAngles(List<double> angles)
    {
        List<double> xy = new List<double>();
        // The flag flips on every element, so pairing depends only on position. An odd-length list
        // ends with an x that has no y, and an empty list returns an empty list.
        bool isX = true;
        foreach (double angle in angles)
        {
            if (isX == true)
            {
                double x = angle + 180;
                xy.Add(System.Math.Round(x, 5));
                isX = false;
            }
            else
            {
                double y = ((90 - angle) * 2);
                xy.Add(System.Math.Round(y, 5));
                isX = true;
            }
        }
        return xy;
    }
}
