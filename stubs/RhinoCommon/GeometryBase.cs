// Stand-in for the Rhino host's API (RhinoCommon): written from the plug-in's calls; not the real program.
// Rhino.Geometry objects other than meshes and surfaces: GeometryBase, Point, PointCloud, text, curves, block references.
using System;
using System.Collections.Generic;
using System.Linq;
using Rhino.Collections;
using Rhino.DocObjects;

namespace Rhino.Geometry
{
    public abstract class GeometryBase
    {
        public abstract ObjectType ObjectType { get; }

        /// <summary>Applies the transform in place; false when this kind of geometry cannot take it.</summary>
        public abstract bool Transform(Transform xform);

        public abstract GeometryBase Duplicate();

        /// <summary>True when the geometry can take any affine transform (always, except circles and spheres).</summary>
        public virtual bool IsDeformable => true;

        /// <summary>False when the geometry cannot be made deformable in place (circles and spheres stay as they are).</summary>
        public virtual bool MakeDeformable() => IsDeformable;

        /// <summary>Points whose box encloses the geometry (exactly or with a small margin).</summary>
        internal abstract IEnumerable<Point3d> BoxPoints();

        /// <summary>
        /// The accurate flag is ignored in this stub. The box always spans BoxPoints, so a
        /// NurbsCurve gets the box of its control points. That box can be larger than the tight box
        /// Rhino returns when accurate is true.
        /// </summary>
        public BoundingBox GetBoundingBox(bool accurate) => new BoundingBox(BoxPoints());

        /// <summary>Box in the plane's coordinates. An invalid plane (e.g. new Plane()) is taken as the world frame.</summary>
        public BoundingBox GetBoundingBox(Plane plane)
        {
            if (!plane.IsValid) return GetBoundingBox(true);
            return new BoundingBox(BoxPoints().Select(plane.ToPlaneCoordinates));
        }
    }

    public class Point : GeometryBase
    {
        public Point(Point3d location) { Location = location; }
        public Point3d Location { get; set; }
        public override ObjectType ObjectType => ObjectType.Point;
        public override bool Transform(Transform xform) { Location = xform * Location; return true; }
        public override GeometryBase Duplicate() => new Point(Location);
        internal override IEnumerable<Point3d> BoxPoints() { yield return Location; }
    }

    public class PointCloud : GeometryBase
    {
        private readonly List<Point3d> points = new List<Point3d>();
        private readonly List<System.Drawing.Color> colors = new List<System.Drawing.Color>();

        public PointCloud() { }
        public PointCloud(IEnumerable<Point3d> points) { this.points.AddRange(points); }
        public int Count => points.Count;
        /// <summary>True when every point has a colour.</summary>
        public bool ContainsColors => points.Count > 0 && colors.Count == points.Count;
        public void Add(Point3d point) { points.Add(point); }
        public void Add(Point3d point, System.Drawing.Color color)
        {
            // Points added earlier without a colour get Color.Empty.
            while (colors.Count < points.Count) colors.Add(System.Drawing.Color.Empty);
            points.Add(point);
            colors.Add(color);
        }
        public Point3d[] GetPoints() => points.ToArray();
        public System.Drawing.Color[] GetColors() => ContainsColors ? colors.ToArray() : Array.Empty<System.Drawing.Color>();
        public override ObjectType ObjectType => ObjectType.PointSet;
        public override bool Transform(Transform xform)
        {
            for (int i = 0; i < points.Count; i++) points[i] = xform * points[i];
            return true;
        }
        public override GeometryBase Duplicate()
        {
            PointCloud c = new PointCloud(points);
            c.colors.AddRange(colors);
            return c;
        }
        internal override IEnumerable<Point3d> BoxPoints() => points;
    }

    public class TextEntity : GeometryBase
    {
        public string PlainText { get; set; } = string.Empty;
        public double TextHeight { get; set; } = 1.0;
        public Plane Plane { get; set; } = Plane.WorldXY;
        public TextJustification Justification { get; set; } = TextJustification.None;
        public override ObjectType ObjectType => ObjectType.Annotation;
        public override bool Transform(Transform xform)
        {
            Plane p = Plane;
            bool ok = p.Transform(xform);
            Plane = p;
            return ok;
        }
        public override GeometryBase Duplicate() =>
            new TextEntity { PlainText = PlainText, TextHeight = TextHeight, Plane = Plane, Justification = Justification };
        /// <summary>
        /// The box of a text entity here is only its plane origin, a single point. In Rhino, the
        /// box covers the extent of the text.
        /// </summary>
        internal override IEnumerable<Point3d> BoxPoints() { yield return Plane.Origin; }
    }

    public class TextDot : GeometryBase
    {
        public TextDot(string text, Point3d location) { Text = text; Point = location; }
        public string Text { get; set; }
        public Point3d Point { get; set; }
        public override ObjectType ObjectType => ObjectType.TextDot;
        public override bool Transform(Transform xform) { Point = xform * Point; return true; }
        public override GeometryBase Duplicate() => new TextDot(Text, Point);
        internal override IEnumerable<Point3d> BoxPoints() { yield return Point; }
    }

    /// <summary>An open or closed chain of points (Rhino.Collections.Point3dList).</summary>
    public class Polyline : Point3dList
    {
        public Polyline() { }
        public Polyline(IEnumerable<Point3d> points) : base(points) { }
        public bool IsClosed => Count > 2 && this[0] == this[Count - 1];
    }

    public abstract class Curve : GeometryBase
    {
        public override ObjectType ObjectType => ObjectType.Curve;
        public abstract NurbsCurve ToNurbsCurve();
        public virtual double GetLength() => ToNurbsCurve().GetLength();
    }

    public class LineCurve : Curve
    {
        public LineCurve(Line line) { Line = line; }
        public Line Line { get; set; }
        public override bool Transform(Transform xform) { Line = new Line(xform * Line.From, xform * Line.To); return true; }
        public override GeometryBase Duplicate() => new LineCurve(Line);
        public override NurbsCurve ToNurbsCurve() => new NurbsCurve(1, new[] { Line.From, Line.To }, null);
        public override double GetLength() => Line.Length;
        internal override IEnumerable<Point3d> BoxPoints() { yield return Line.From; yield return Line.To; }
    }

    public class PolylineCurve : Curve
    {
        public PolylineCurve(IEnumerable<Point3d> points) { Points = new Polyline(points); }
        internal Polyline Points { get; private set; }
        public Polyline ToPolyline() => new Polyline(Points);
        public bool IsClosed => Points.IsClosed;
        public override bool Transform(Transform xform)
        {
            for (int i = 0; i < Points.Count; i++) Points[i] = xform * Points[i];
            return true;
        }
        public override GeometryBase Duplicate() => new PolylineCurve(Points);
        public override NurbsCurve ToNurbsCurve() => new NurbsCurve(1, Points, null);
        public override double GetLength() => Enumerable.Range(1, Math.Max(0, Points.Count - 1)).Sum(i => Points[i - 1].DistanceTo(Points[i]));
        internal override IEnumerable<Point3d> BoxPoints() => Points;
    }

    /// <summary>A circle: it keeps its exact shape, so only similarity transforms apply to it.</summary>
    public class ArcCurve : Curve
    {
        public ArcCurve(Circle circle) { Circle = circle; }
        public Circle Circle { get; private set; }
        public override bool IsDeformable => false;
        public override bool Transform(Transform xform)
        {
            if (xform.SimilarityType == TransformSimilarityType.NotSimilarity) return false;
            double r = (xform * Circle.Plane.XAxis).Length * Circle.Radius;
            Plane p = Circle.Plane;
            if (!p.Transform(xform)) return false;
            Circle = new Circle(p, r);
            return true;
        }
        public override GeometryBase Duplicate() => new ArcCurve(Circle);
        /// <summary>The rational quadratic 9-point circle.</summary>
        public override NurbsCurve ToNurbsCurve()
        {
            Point3d[] pts = new Point3d[9];
            double[] w = new double[9];
            for (int i = 0; i < 9; i++)
            {
                double a = i * Math.PI / 4;
                double s = i % 2 == 0 ? 1 : Math.Sqrt(2);
                pts[i] = Circle.Plane.PointAt(Circle.Radius * s * Math.Cos(a), Circle.Radius * s * Math.Sin(a));
                w[i] = i % 2 == 0 ? 1 : Math.Sqrt(0.5);
            }
            return new NurbsCurve(2, pts, w, new double[] { 0, 0, 0, 1, 1, 2, 2, 3, 3, 4, 4, 4 });
        }
        public override double GetLength() => 2 * Math.PI * Circle.Radius;
        internal override IEnumerable<Point3d> BoxPoints() { BoundingBox b = Circle.BoundingBox; yield return b.Min; yield return b.Max; }
    }

    /// <summary>Control points, weights, degree and a clamped knot vector (degree 1 curves: uniform knots);
    /// any affine transform moves the control points.</summary>
    public class NurbsCurve : Curve
    {
        private readonly double[] knots; // full clamped vector, Points.Count + Degree + 1 values

        internal NurbsCurve(int degree, IEnumerable<Point3d> points, double[]? weights, double[]? knots = null)
        {
            Degree = degree;
            Points = new Point3dList(points);
            Weights = weights ?? Enumerable.Repeat(1.0, Points.Count).ToArray();
            this.knots = knots ?? Enumerable.Range(0, Points.Count + 2).Select(i => (double)Math.Clamp(i - 1, 0, Points.Count - 1)).ToArray();
        }
        public int Degree { get; }
        public Point3dList Points { get; }
        public double[] Weights { get; }

        /// <summary>Rational de Boor evaluation.</summary>
        public Point3d PointAt(double t)
        {
            int n = Points.Count, p = Degree, span = p;
            while (span < n - 1 && t >= knots[span + 1]) span++;
            Vector3d[] v = new Vector3d[p + 1];
            double[] w = new double[p + 1];
            for (int j = 0; j <= p; j++)
            {
                int i = j + span - p;
                w[j] = Weights[i];
                v[j] = new Vector3d(Points[i]) * w[j];
            }
            for (int r = 1; r <= p; r++)
                for (int j = p; j >= r; j--)
                {
                    int i = j + span - p;
                    double den = knots[i + p - r + 1] - knots[i];
                    double a = den == 0 ? 0 : (t - knots[i]) / den;
                    v[j] = v[j - 1] * (1 - a) + v[j] * a;
                    w[j] = w[j - 1] * (1 - a) + w[j] * a;
                }
            return Point3d.Origin + v[p] / w[p];
        }

        /// <summary>Sum of 1024 chords per knot span.</summary>
        public override double GetLength()
        {
            double len = 0;
            for (int s = Degree; s < Points.Count; s++)
            {
                double t0 = knots[s], t1 = knots[s + 1];
                if (t1 <= t0) continue;
                Point3d prev = PointAt(t0);
                for (int k = 1; k <= 1024; k++)
                {
                    Point3d q = PointAt(t0 + (t1 - t0) * k / 1024);
                    len += prev.DistanceTo(q);
                    prev = q;
                }
            }
            return len;
        }

        public override bool Transform(Transform xform)
        {
            for (int i = 0; i < Points.Count; i++) Points[i] = xform * Points[i];
            return true;
        }
        public override GeometryBase Duplicate() => new NurbsCurve(Degree, Points, (double[])Weights.Clone(), (double[])knots.Clone());
        public override NurbsCurve ToNurbsCurve() => (NurbsCurve)Duplicate();
        internal override IEnumerable<Point3d> BoxPoints() => Points;
    }

    /// <summary>A block reference: the id of an instance definition plus the placing transform.</summary>
    public class InstanceReferenceGeometry : GeometryBase
    {
        public InstanceReferenceGeometry(Guid instanceDefinitionId, Transform transform)
        {
            ParentIdefId = instanceDefinitionId;
            Xform = transform;
        }
        public Guid ParentIdefId { get; }
        public Transform Xform { get; private set; }
        public override ObjectType ObjectType => ObjectType.InstanceReference;
        public override bool Transform(Transform xform) { Xform = xform * Xform; return true; }
        public override GeometryBase Duplicate() => new InstanceReferenceGeometry(ParentIdefId, Xform);
        /// <summary>
        /// The box of a block reference here is only the transformed origin of the block. In Rhino,
        /// the box covers the transformed geometry of the instance definition.
        /// </summary>
        internal override IEnumerable<Point3d> BoxPoints() { yield return Xform * Point3d.Origin; }
    }
}
