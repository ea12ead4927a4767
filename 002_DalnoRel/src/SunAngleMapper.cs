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
    /// Reads a flat list of alternating pairs and maps it to canvas x,y. The first value of each
    /// pair gets +180 and the second becomes (90 − v)·2, both rounded to 5 places. E.g. (−90, 30) →
    /// (90, 120) and (0, 90) → (180, 0). With an odd count, the last value is mapped as an x with
    /// no y.
    /// </summary>
    public static List<double> ConvertAngles(List<double> aux)
    {
        List<double> xaml = new List<double>();
        bool isactive = true;
        foreach (double auxi in aux)
        {
            if (isactive == true)
            {
                double x = auxi + 180;
                xaml.Add(System.Math.Round(x, 5));
                isactive = false;
            }
            else
            {
                double y = ((90 - auxi) * 2);
                xaml.Add(System.Math.Round(y, 5));
                isactive = true;
            }
        }
        return xaml;
    }
}
