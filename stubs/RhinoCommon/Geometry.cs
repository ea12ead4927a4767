// Stand-in for the Rhino host's API (RhinoCommon): written from the plug-in's calls; not the real program.
// Value types of Rhino.Geometry (points, vectors, plane, line, circle, box, transform) and RhinoMath.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Rhino
{
    public static class RhinoMath
    {
        public const double UnsetValue = -1.23432101234321E+308;
        /// <summary>
        /// RhinoCommon's RhinoMath.ZeroTolerance is 2^-32 (about 2.3e-10), while this stub uses
        /// 1e-12, so any zero test against it here is stricter than in Rhino.
        /// </summary>
        public const double ZeroTolerance = 1.0e-12;
        public static double ToRadians(double degrees) => degrees * Math.PI / 180.0;
        public static double ToDegrees(double radians) => radians * 180.0 / Math.PI;
    }
}

namespace Rhino.Collections
{
    using Rhino.Geometry;

    /// <summary>A list of points (base of Polyline).</summary>
    public class Point3dList : List<Point3d>
    {
        /// <summary>
        /// Point3dList here derives from System.Collections.Generic.List&lt;Point3d&gt;, unlike
        /// RhinoCommon, where it derives from RhinoList&lt;Point3d&gt;. Polyline inherits the same
        /// base.
        /// </summary>
        public Point3dList() { }
        public Point3dList(IEnumerable<Point3d> points) : base(points) { }
    }
}

namespace Rhino.Geometry
{
    public struct Point3d : IEquatable<Point3d>
    {
        public Point3d(double x, double y, double z) { X = x; Y = y; Z = z; }
        public Point3d(Point3f p) : this(p.X, p.Y, p.Z) { }
        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }
        public static Point3d Origin => new Point3d(0, 0, 0);
        public double DistanceTo(Point3d other) => (this - other).Length;
        public static Point3d operator +(Point3d p, Vector3d v) => new Point3d(p.X + v.X, p.Y + v.Y, p.Z + v.Z);
        public static Point3d operator +(Point3d a, Point3d b) => new Point3d(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        public static Point3d operator -(Point3d p, Vector3d v) => new Point3d(p.X - v.X, p.Y - v.Y, p.Z - v.Z);
        public static Vector3d operator -(Point3d a, Point3d b) => new Vector3d(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        public static Point3d operator *(Point3d p, double t) => new Point3d(p.X * t, p.Y * t, p.Z * t);
        public static Point3d operator /(Point3d p, double t) => new Point3d(p.X / t, p.Y / t, p.Z / t);
        public static bool operator ==(Point3d a, Point3d b) => a.Equals(b);
        public static bool operator !=(Point3d a, Point3d b) => !a.Equals(b);
        public static implicit operator Point3d(Point3f p) => new Point3d(p);
        public bool Equals(Point3d o) => X == o.X && Y == o.Y && Z == o.Z;
        public override bool Equals(object? obj) => obj is Point3d p && Equals(p);
        public override int GetHashCode() => HashCode.Combine(X, Y, Z);
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "{0},{1},{2}", X, Y, Z);
    }

    public struct Point3f : IEquatable<Point3f>
    {
        public Point3f(float x, float y, float z) { X = x; Y = y; Z = z; }
        public float X { get; set; }
        public float Y { get; set; }
        public float Z { get; set; }
        public static explicit operator Point3f(Point3d p) => new Point3f((float)p.X, (float)p.Y, (float)p.Z);
        public bool Equals(Point3f o) => X == o.X && Y == o.Y && Z == o.Z;
        public override bool Equals(object? obj) => obj is Point3f p && Equals(p);
        public override int GetHashCode() => HashCode.Combine(X, Y, Z);
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "{0},{1},{2}", X, Y, Z);
    }

    public struct Point2d
    {
        public Point2d(double x, double y) { X = x; Y = y; }
        public double X { get; set; }
        public double Y { get; set; }
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "{0},{1}", X, Y);
    }

    public struct Vector3d : IEquatable<Vector3d>
    {
        public Vector3d(double x, double y, double z) { X = x; Y = y; Z = z; }
        public Vector3d(Vector3d v) : this(v.X, v.Y, v.Z) { }
        public Vector3d(Vector3f v) : this(v.X, v.Y, v.Z) { }
        public Vector3d(Point3d p) : this(p.X, p.Y, p.Z) { }
        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }
        public static Vector3d Zero => new Vector3d(0, 0, 0);
        public static Vector3d XAxis => new Vector3d(1, 0, 0);
        public static Vector3d YAxis => new Vector3d(0, 1, 0);
        public static Vector3d ZAxis => new Vector3d(0, 0, 1);
        public double Length => Math.Sqrt(X * X + Y * Y + Z * Z);
        /// <summary>Exactly zero in all three components.</summary>
        public bool IsZero => X == 0 && Y == 0 && Z == 0;

        /// <summary>Scales to length 1; false (and unchanged) for a zero or non-finite vector.</summary>
        public bool Unitize()
        {
            double len = Length;
            if (len == 0 || !double.IsFinite(len)) return false;
            X /= len; Y /= len; Z /= len;
            return true;
        }

        /// <summary>Rotates about an axis through the origin, right-hand rule (Rodrigues' formula).</summary>
        public bool Rotate(double angleRadians, Vector3d rotationAxis)
        {
            Vector3d k = rotationAxis;
            if (!k.Unitize() || !double.IsFinite(angleRadians)) return false;
            double c = Math.Cos(angleRadians), s = Math.Sin(angleRadians);
            Vector3d v = this;
            Vector3d r = v * c + CrossProduct(k, v) * s + k * ((k * v) * (1 - c));
            X = r.X; Y = r.Y; Z = r.Z;
            return true;
        }

        /// <summary>Unsigned angle in [0, pi]; RhinoMath.UnsetValue when either vector is zero.</summary>
        public static double VectorAngle(Vector3d a, Vector3d b)
        {
            if (!a.Unitize() || !b.Unitize()) return RhinoMath.UnsetValue;
            return Math.Atan2(CrossProduct(a, b).Length, a * b);
        }

        public static Vector3d CrossProduct(Vector3d a, Vector3d b) =>
            new Vector3d(a.Y * b.Z - a.Z * b.Y, a.Z * b.X - a.X * b.Z, a.X * b.Y - a.Y * b.X);

        /// <summary>A unit vector perpendicular to v (world X for a vertical v).</summary>
        internal static Vector3d PerpendicularTo(Vector3d v)
        {
            Vector3d p = Math.Abs(v.X) < 1e-12 && Math.Abs(v.Y) < 1e-12 ? XAxis : new Vector3d(-v.Y, v.X, 0);
            p.Unitize();
            return p;
        }

        public static Vector3d operator +(Vector3d a, Vector3d b) => new Vector3d(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        public static Vector3d operator -(Vector3d a, Vector3d b) => new Vector3d(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        public static Vector3d operator -(Vector3d v) => new Vector3d(-v.X, -v.Y, -v.Z);
        public static Vector3d operator *(Vector3d v, double t) => new Vector3d(v.X * t, v.Y * t, v.Z * t);
        public static Vector3d operator *(double t, Vector3d v) => v * t;
        public static Vector3d operator /(Vector3d v, double t) => new Vector3d(v.X / t, v.Y / t, v.Z / t);
        /// <summary>Dot product.</summary>
        public static double operator *(Vector3d a, Vector3d b) => a.X * b.X + a.Y * b.Y + a.Z * b.Z;
        public static bool operator ==(Vector3d a, Vector3d b) => a.Equals(b);
        public static bool operator !=(Vector3d a, Vector3d b) => !a.Equals(b);
        public bool Equals(Vector3d o) => X == o.X && Y == o.Y && Z == o.Z;
        public override bool Equals(object? obj) => obj is Vector3d v && Equals(v);
        public override int GetHashCode() => HashCode.Combine(X, Y, Z);
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "{0},{1},{2}", X, Y, Z);
    }

    public struct Vector3f
    {
        public Vector3f(float x, float y, float z) { X = x; Y = y; Z = z; }
        public float X { get; set; }
        public float Y { get; set; }
        public float Z { get; set; }
        public static implicit operator Vector3d(Vector3f v) => new Vector3d(v.X, v.Y, v.Z);
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "{0},{1},{2}", X, Y, Z);
    }

    public struct Interval
    {
        public Interval(double t0, double t1) { T0 = t0; T1 = t1; }
        public double T0 { get; set; }
        public double T1 { get; set; }
        public double Length => T1 - T0;
        public double Min => Math.Min(T0, T1);
        public double Max => Math.Max(T0, T1);
        public double ParameterAt(double normalizedParameter) => T0 + normalizedParameter * (T1 - T0);
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "{0},{1}", T0, T1);
    }

    /// <summary>A plane with an orthonormal frame. A default (new Plane()) plane has zero axes and is not valid.</summary>
    public struct Plane
    {
        /// <summary>Z = the unit normal; X is perpendicular to it (world X when the normal is world Z); Y = Z x X.</summary>
        public Plane(Point3d origin, Vector3d normal)
        {
            Origin = origin;
            Vector3d z = normal;
            if (!z.Unitize()) { XAxis = YAxis = ZAxis = Vector3d.Zero; return; }
            ZAxis = z;
            XAxis = Vector3d.PerpendicularTo(z);
            YAxis = Vector3d.CrossProduct(z, XAxis);
        }

        /// <summary>X = unit xDirection; Y = the part of yDirection perpendicular to X, unitized; Z = X x Y.</summary>
        public Plane(Point3d origin, Vector3d xDirection, Vector3d yDirection)
        {
            Origin = origin;
            Vector3d x = xDirection;
            Vector3d z = Vector3d.CrossProduct(xDirection, yDirection);
            if (!x.Unitize() || !z.Unitize()) { XAxis = YAxis = ZAxis = Vector3d.Zero; return; }
            XAxis = x; ZAxis = z; YAxis = Vector3d.CrossProduct(z, x);
        }

        public Plane(Point3d origin, Point3d xPoint, Point3d yPoint) : this(origin, xPoint - origin, yPoint - origin) { }

        public Point3d Origin { get; set; }
        public Vector3d XAxis { get; set; }
        public Vector3d YAxis { get; set; }
        public Vector3d ZAxis { get; set; }
        public Vector3d Normal => ZAxis;
        public static Plane WorldXY => new Plane(Point3d.Origin, Vector3d.XAxis, Vector3d.YAxis);
        public bool IsValid =>
            Math.Abs(XAxis.Length - 1) < 1e-9 && Math.Abs(YAxis.Length - 1) < 1e-9 && Math.Abs(ZAxis.Length - 1) < 1e-9 &&
            Math.Abs(XAxis * YAxis) < 1e-9 && Math.Abs(XAxis * ZAxis) < 1e-9 && Math.Abs(YAxis * ZAxis) < 1e-9;

        public Point3d PointAt(double u, double v) => Origin + XAxis * u + YAxis * v;
        public Point3d PointAt(double u, double v, double w) => Origin + XAxis * u + YAxis * v + ZAxis * w;

        /// <summary>Coordinates of a world point in this plane's frame (x, y, z).</summary>
        internal Point3d ToPlaneCoordinates(Point3d p)
        {
            Vector3d d = p - Origin;
            return new Point3d(d * XAxis, d * YAxis, d * ZAxis);
        }

        public bool Transform(Transform xform)
        {
            Point3d o = xform * Origin;
            Plane p = new Plane(o, xform * XAxis, xform * YAxis);
            this = p;
            return p.IsValid;
        }
    }

    public struct Line
    {
        public Line(Point3d from, Point3d to) { From = from; To = to; }
        public Line(Point3d start, Vector3d span) { From = start; To = start + span; }
        public Point3d From { get; set; }
        public Point3d To { get; set; }
        public Vector3d Direction => To - From;
        public double Length => From.DistanceTo(To);
        public Point3d PointAt(double t) => From + (To - From) * t;
    }

    public struct Circle
    {
        public Circle(Plane plane, double radius) { Plane = plane; Radius = radius; }
        /// <summary>A circle parallel to the world XY plane.</summary>
        public Circle(Point3d center, double radius)
        {
            Plane p = Plane.WorldXY;
            p.Origin = center;
            Plane = p; Radius = radius;
        }
        public Plane Plane { get; set; }
        public double Radius { get; set; }
        public Point3d Center => Plane.Origin;
        public Point3d PointAt(double t) => Plane.PointAt(Radius * Math.Cos(t), Radius * Math.Sin(t));

        public BoundingBox BoundingBox
        {
            get
            {
                Vector3d n = Plane.ZAxis;
                Vector3d e = new Vector3d(Radius * Math.Sqrt(Math.Max(0, 1 - n.X * n.X)),
                    Radius * Math.Sqrt(Math.Max(0, 1 - n.Y * n.Y)), Radius * Math.Sqrt(Math.Max(0, 1 - n.Z * n.Z)));
                return new BoundingBox(Center - e, Center + e);
            }
        }
    }

    public struct Sphere
    {
        public Sphere(Point3d center, double radius)
        {
            Plane p = Plane.WorldXY;
            p.Origin = center;
            EquatorialPlane = p; Radius = radius;
        }
        public Sphere(Plane equatorialPlane, double radius) { EquatorialPlane = equatorialPlane; Radius = radius; }
        public Plane EquatorialPlane { get; set; }
        public double Radius { get; set; }
        public Point3d Center => EquatorialPlane.Origin;
    }

    /// <summary>Axis-aligned box. Empty (Min greater than Max) is not valid; unions skip invalid boxes.</summary>
    public struct BoundingBox
    {
        public BoundingBox(Point3d min, Point3d max) { Min = min; Max = max; }
        public BoundingBox(double minX, double minY, double minZ, double maxX, double maxY, double maxZ)
            : this(new Point3d(minX, minY, minZ), new Point3d(maxX, maxY, maxZ)) { }
        public BoundingBox(IEnumerable<Point3d> points)
        {
            this = Empty;
            foreach (Point3d p in points) Union(p);
        }
        public Point3d Min { get; set; }
        public Point3d Max { get; set; }
        public static BoundingBox Empty => new BoundingBox(new Point3d(1, 0, 0), new Point3d(-1, 0, 0));
        public bool IsValid => Min.X <= Max.X && Min.Y <= Max.Y && Min.Z <= Max.Z &&
            double.IsFinite(Min.X) && double.IsFinite(Min.Y) && double.IsFinite(Min.Z) &&
            double.IsFinite(Max.X) && double.IsFinite(Max.Y) && double.IsFinite(Max.Z);
        public Point3d Center => new Point3d((Min.X + Max.X) / 2, (Min.Y + Max.Y) / 2, (Min.Z + Max.Z) / 2);
        public Vector3d Diagonal => Max - Min;
        public Point3d Corner(bool minX, bool minY, bool minZ) =>
            new Point3d(minX ? Min.X : Max.X, minY ? Min.Y : Max.Y, minZ ? Min.Z : Max.Z);

        public void Union(Point3d p)
        {
            if (!IsValid) { Min = p; Max = p; return; }
            Min = new Point3d(Math.Min(Min.X, p.X), Math.Min(Min.Y, p.Y), Math.Min(Min.Z, p.Z));
            Max = new Point3d(Math.Max(Max.X, p.X), Math.Max(Max.Y, p.Y), Math.Max(Max.Z, p.Z));
        }

        public void Union(BoundingBox other)
        {
            if (!other.IsValid) return;
            if (!IsValid) { this = other; return; }
            Union(other.Min); Union(other.Max);
        }

        public static BoundingBox Union(BoundingBox a, BoundingBox b) { a.Union(b); return a; }
        public override string ToString() => Min + " - " + Max;
    }

    public enum TransformSimilarityType { OrientationReversing = -1, NotSimilarity = 0, OrientationPreserving = 1 }

    /// <summary>A 4x4 matrix acting on column vectors: (a * b) applies b first, then a.</summary>
    public struct Transform : IEquatable<Transform>
    {
        public Transform(double diagonal) : this() { M00 = M11 = M22 = M33 = diagonal; }

        public double M00 { get; set; }
        public double M01 { get; set; }
        public double M02 { get; set; }
        public double M03 { get; set; }
        public double M10 { get; set; }
        public double M11 { get; set; }
        public double M12 { get; set; }
        public double M13 { get; set; }
        public double M20 { get; set; }
        public double M21 { get; set; }
        public double M22 { get; set; }
        public double M23 { get; set; }
        public double M30 { get; set; }
        public double M31 { get; set; }
        public double M32 { get; set; }
        public double M33 { get; set; }

        public double this[int row, int column]
        {
            get => (row * 4 + column) switch { 0 => M00, 1 => M01, 2 => M02, 3 => M03, 4 => M10, 5 => M11, 6 => M12, 7 => M13, 8 => M20, 9 => M21, 10 => M22, 11 => M23, 12 => M30, 13 => M31, 14 => M32, 15 => M33, _ => throw new IndexOutOfRangeException() };
            set
            {
                switch (row * 4 + column)
                {
                    case 0: M00 = value; break;
                    case 1: M01 = value; break;
                    case 2: M02 = value; break;
                    case 3: M03 = value; break;
                    case 4: M10 = value; break;
                    case 5: M11 = value; break;
                    case 6: M12 = value; break;
                    case 7: M13 = value; break;
                    case 8: M20 = value; break;
                    case 9: M21 = value; break;
                    case 10: M22 = value; break;
                    case 11: M23 = value; break;
                    case 12: M30 = value; break;
                    case 13: M31 = value; break;
                    case 14: M32 = value; break;
                    case 15: M33 = value; break;
                    default: throw new IndexOutOfRangeException();
                }
            }
        }

        public static Transform Identity => new Transform(1.0);
        public static Transform ZeroTransformation => new Transform(0.0);

        public static Transform Translation(Vector3d motion) => Translation(motion.X, motion.Y, motion.Z);
        public static Transform Translation(double dx, double dy, double dz)
        {
            Transform t = Identity;
            t[0, 3] = dx; t[1, 3] = dy; t[2, 3] = dz;
            return t;
        }

        /// <summary>Rotation by angleRadians about an axis through center (right-hand rule).</summary>
        public static Transform Rotation(double angleRadians, Vector3d rotationAxis, Point3d rotationCenter)
        {
            Transform t = Identity;
            Vector3d[] cols = { Vector3d.XAxis, Vector3d.YAxis, Vector3d.ZAxis };
            for (int c = 0; c < 3; c++)
            {
                Vector3d v = cols[c];
                v.Rotate(angleRadians, rotationAxis);
                t[0, c] = v.X; t[1, c] = v.Y; t[2, c] = v.Z;
            }
            return Translation(new Vector3d(rotationCenter)) * t * Translation(-new Vector3d(rotationCenter));
        }

        public static Transform Scale(Point3d anchor, double scaleFactor) =>
            Scale(new Plane(anchor, Vector3d.XAxis, Vector3d.YAxis), scaleFactor, scaleFactor, scaleFactor);

        /// <summary>Scaling along the plane's axes about its origin (non-uniform factors give a non-similarity).</summary>
        public static Transform Scale(Plane plane, double xScaleFactor, double yScaleFactor, double zScaleFactor)
        {
            Vector3d[] axes = { plane.XAxis, plane.YAxis, plane.ZAxis };
            double[] f = { xScaleFactor, yScaleFactor, zScaleFactor };
            Transform t = Identity;
            for (int r = 0; r < 3; r++)
                for (int c = 0; c < 3; c++)
                {
                    double s = 0;
                    for (int k = 0; k < 3; k++) s += f[k] * Comp(axes[k], r) * Comp(axes[k], c);
                    t[r, c] = s;
                }
            Vector3d o = new Vector3d(plane.Origin);
            return Translation(o) * t * Translation(-o);
        }

        /// <summary>Reflection in the plane through a point with the given normal.</summary>
        public static Transform Mirror(Point3d pointOnMirrorPlane, Vector3d normalToMirrorPlane)
        {
            Vector3d n = normalToMirrorPlane;
            n.Unitize();
            Transform t = Identity;
            for (int r = 0; r < 3; r++)
                for (int c = 0; c < 3; c++)
                    t[r, c] = (r == c ? 1 : 0) - 2 * Comp(n, r) * Comp(n, c);
            Vector3d o = new Vector3d(pointOnMirrorPlane);
            return Translation(o) * t * Translation(-o);
        }

        private static double Comp(Vector3d v, int i) => i == 0 ? v.X : i == 1 ? v.Y : v.Z;

        /// <summary>All entries finite and not the zero matrix.</summary>
        public bool IsValid
        {
            get
            {
                bool nonZero = false;
                for (int i = 0; i < 16; i++)
                {
                    double v = this[i / 4, i % 4];
                    if (!double.IsFinite(v)) return false;
                    if (v != 0) nonZero = true;
                }
                return nonZero;
            }
        }

        /// <summary>Similarity = affine with a linear part that is a uniform scale times a rotation (or a reflection).</summary>
        public TransformSimilarityType SimilarityType
        {
            get
            {
                if (!IsValid || this[3, 0] != 0 || this[3, 1] != 0 || this[3, 2] != 0 || this[3, 3] == 0)
                    return TransformSimilarityType.NotSimilarity;
                double w = this[3, 3];
                Vector3d c0 = new Vector3d(this[0, 0], this[1, 0], this[2, 0]) / w;
                Vector3d c1 = new Vector3d(this[0, 1], this[1, 1], this[2, 1]) / w;
                Vector3d c2 = new Vector3d(this[0, 2], this[1, 2], this[2, 2]) / w;
                double s2 = (c0 * c0 + c1 * c1 + c2 * c2) / 3;
                double tol = 1e-9 * s2;
                if (s2 == 0 || Math.Abs(c0 * c0 - s2) > tol || Math.Abs(c1 * c1 - s2) > tol || Math.Abs(c2 * c2 - s2) > tol ||
                    Math.Abs(c0 * c1) > tol || Math.Abs(c0 * c2) > tol || Math.Abs(c1 * c2) > tol)
                    return TransformSimilarityType.NotSimilarity;
                double det = Vector3d.CrossProduct(c0, c1) * c2;
                return det > 0 ? TransformSimilarityType.OrientationPreserving : TransformSimilarityType.OrientationReversing;
            }
        }

        public static Transform operator *(Transform a, Transform b)
        {
            Transform r = ZeroTransformation;
            for (int i = 0; i < 4; i++)
                for (int j = 0; j < 4; j++)
                {
                    double s = 0;
                    for (int k = 0; k < 4; k++) s += a[i, k] * b[k, j];
                    r[i, j] = s;
                }
            return r;
        }

        public static Point3d operator *(Transform t, Point3d p)
        {
            double x = t[0, 0] * p.X + t[0, 1] * p.Y + t[0, 2] * p.Z + t[0, 3];
            double y = t[1, 0] * p.X + t[1, 1] * p.Y + t[1, 2] * p.Z + t[1, 3];
            double z = t[2, 0] * p.X + t[2, 1] * p.Y + t[2, 2] * p.Z + t[2, 3];
            double w = t[3, 0] * p.X + t[3, 1] * p.Y + t[3, 2] * p.Z + t[3, 3];
            return w != 0 && w != 1 ? new Point3d(x / w, y / w, z / w) : new Point3d(x, y, z);
        }

        /// <summary>Applies the linear part only.</summary>
        public static Vector3d operator *(Transform t, Vector3d v) => new Vector3d(
            t[0, 0] * v.X + t[0, 1] * v.Y + t[0, 2] * v.Z,
            t[1, 0] * v.X + t[1, 1] * v.Y + t[1, 2] * v.Z,
            t[2, 0] * v.X + t[2, 1] * v.Y + t[2, 2] * v.Z);

        public static bool operator ==(Transform a, Transform b) => a.Equals(b);
        public static bool operator !=(Transform a, Transform b) => !a.Equals(b);

        /// <summary>Exact comparison of all 16 entries.</summary>
        public bool Equals(Transform other)
        {
            for (int r = 0; r < 4; r++)
                for (int c = 0; c < 4; c++)
                    if (this[r, c] != other[r, c]) return false;
            return true;
        }
        public override bool Equals(object? obj) => obj is Transform t && Equals(t);
        public override int GetHashCode()
        {
            HashCode h = new HashCode();
            for (int r = 0; r < 4; r++) for (int c = 0; c < 4; c++) h.Add(this[r, c]);
            return h.ToHashCode();
        }
    }
}
