/*
 * A settable 3D vector, built from components, from a point, or as the difference between two
 * points. It supplies the Direction of AlnoviaLine3d and measures angles between vectors in
 * degrees. Magnitude, IsUnit and IsZero are recomputed on every read.
 */
using System;

class Vector3d
{
    #region private field
    private double _X, _Y, _Z;
    #endregion

    #region properties
    public double X
    {
        get
        {
            return _X;
        }
        set
        {
            _X = value;
        }
    }
    public double Y
    {
        get
        {
            return _Y;
        }
        set
        {
            _Y = value;
        }
    }
    public double Z
    {
        get
        {
            return _Z;
        }
        set
        {
            _Z = value;
        }
    }

    public double Magnitude
    {
        get
        {
            double x2 = Math.Pow(X, 2);
            double y2 = Math.Pow(Y, 2);
            double z2 = Math.Pow(Z, 2);
            double length = Math.Sqrt(x2 + y2 + z2);
            // Squares are never negative, so a NaN length comes only from a NaN component, and
            // such a vector reports length 0.
            if (double.IsNaN(length))
            {
                return 0;
            }
            else
            {
                return length;
            }
        }
    }

    public bool IsUnit
    {
        get
        {
            // The comparison is exact, so a normalized vector whose length rounds to
            // 0.9999999999999999 does not count as unit.
            if (Magnitude == 1)
                return true;
            else
                return false;
        }
    }

    public bool IsZero
    {
        get
        {
            if (X == 0 && Y == 0 && Z == 0)
                return true;
            else
                return false;
        }
    }
    #endregion

    #region constructor
    public Vector3d()
    {
        X = 0;
        Y = 0;
        Z = 0;
    }

    public Vector3d(double X, double Y, double Z)
    {
        this.X = X;
        this.Y = Y;
        this.Z = Z;
    }

    public Vector3d(Point3d point)
    {
        X = point.X;
        Y = point.Y;
        Z = point.Z;
    }

    public Vector3d(Point3d a, Point3d b)
    {
        X = b.X - a.X;
        Y = b.Y - a.Y;
        Z = b.Z - a.Z;
    }
    #endregion

    #region methods
    public void Normalize()
    {
        // Divides in place by the current length. A zero vector gets 0 / 0, so its components
        // become NaN, and its Magnitude then reads 0.
        double length = Magnitude;
        X = X / length;
        Y = Y / length;
        Z = Z / length;
    }

    public double AngleTo(Vector3d vector)
    {
        double r;
        double dot = (X * vector.X + Y * vector.Y + Z * vector.Z);
        double magnitudes = (Magnitude * vector.Magnitude);
        // The result is in degrees from 0 to 180. A zero vector on either side gives 0, and a dot
        // product of exactly 0 gives 90 without calling Acos.
        if (IsZero || vector.IsZero)
        {
            r = 0;
        }
        else if (dot == 0)
        {
            r = 90;
        }
        else
        {
            var cosine = dot / magnitudes;
            // Rounding can push dot / magnitudes slightly past ±1, where Acos would return NaN, so
            // the value is clamped first. Example: (1,0,0) and (1,1,0) give cosine 1/√2, which is
            // 45 degrees.
            if (cosine > 1)
            {
                cosine = 1;
            }
            else if (cosine < (-1))
            {
                cosine = -1;
            }
            var angle = Math.Acos(cosine);
            if (angle == 0)
            {
                r = 0;
            }
            else
            {
                r = AngleConverter.ToDegrees(angle);
            }
        }
        return r;
    }
    #endregion

}
