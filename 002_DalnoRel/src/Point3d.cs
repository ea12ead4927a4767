/*
 * A settable 3D point. Components builds a new tuple on each read, which AlnoviaLine3d uses for
 * exact equality. DistanceTo measures the straight-line distance across all three axes.
 */
using System;

class Point3d
{
    #region properties
    public double X { get; set; }
    public double Y { get; set; }
    public double Z { get; set; }
    public Tuple<double, double, double> Components
    {
        get
        {
            return new Tuple<double, double, double>(X, Y, Z);
        }
    }
    #endregion
    #region constructor
    public Point3d()
    {
        X = 0;
        Y = 0;
        Z = 0;
    }

    public Point3d(double X, double Y, double Z)
    {
        this.X = X;
        this.Y = Y;
        this.Z = Z;
    }
    #endregion
    #region methods
    public double DistanceTo(Point3d B)
    {
        return Math.Sqrt(Math.Pow(B.X - X, 2) + Math.Pow(B.Y - Y, 2) + Math.Pow(B.Z - Z, 2));
    }
    #endregion
}
