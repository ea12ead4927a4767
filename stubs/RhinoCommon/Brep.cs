// Stand-in for the Rhino host's API (RhinoCommon): written from the plug-in's calls; not the real program.
// Surfaces (a plane patch, a sphere patch, a straight extrusion of a polyline) and breps made of faces.
using System;
using System.Collections.Generic;
using System.Linq;
using Rhino.DocObjects;

namespace Rhino.Geometry
{
    /// <summary>
    /// Only Gaussian and Mean are kept here, while RhinoCommon's SurfaceCurvature also gives the
    /// principal curvatures and their directions (Kappa, Direction), the evaluation point and the
    /// normal.
    /// </summary>
    public class SurfaceCurvature
    {
        internal SurfaceCurvature(double gaussian, double mean) { Gaussian = gaussian; Mean = mean; }
        public double Gaussian { get; }
        public double Mean { get; }
    }

    public abstract class Surface : GeometryBase
    {
        public override ObjectType ObjectType => ObjectType.Surface;
        /// <summary>Parameter range: direction 0 is u, 1 is v.</summary>
        public abstract Interval Domain(int direction);
        public abstract Point3d PointAt(double u, double v);
        /// <summary>Unit normal; its direction follows the surface's own parameterization.</summary>
        public abstract Vector3d NormalAt(double u, double v);
        /// <summary>Parameters of the closest point inside the domain.</summary>
        public abstract bool ClosestPoint(Point3d testPoint, out double u, out double v);
        /// <summary>Curvatures signed against NormalAt: positive where the surface bends toward the normal.</summary>
        public abstract SurfaceCurvature CurvatureAt(double u, double v);

        /// <summary>A brep with this surface (a copy) as its single face.</summary>
        public virtual Brep ToBrep()
        {
            Brep b = new Brep();
            b.FaceList.Add(new BrepFace((Surface)Duplicate(), false));
            return b;
        }

        internal virtual bool IsPlanar => false;
        internal abstract double Area();
        /// <summary>Integral of PointAt . NormalAt over the surface (three times its signed volume contribution).</summary>
        internal abstract double PositionFlux();
        /// <summary>Approximate lengths of the u and v sides, for grid counts.</summary>
        internal abstract (double u, double v) EdgeLengths();

        /// <summary>Counts needed by the shape (angle/tolerance for curved faces) and MaximumEdgeLength.</summary>
        internal virtual (int u, int v) ShapeCounts(MeshingParameters mp) => (1, 1);

        internal Mesh Tessellate(MeshingParameters mp, bool reversed)
        {
            (double lu, double lv) = EdgeLengths();
            lu = Math.Max(lu, 1e-12); lv = Math.Max(lv, 1e-12);
            int nu = 1, nv = 1;
            if (!(IsPlanar && mp.SimplePlanes))
            {
                (nu, nv) = ShapeCounts(mp);
                if (mp.MaximumEdgeLength > 0)
                {
                    nu = Math.Max(nu, (int)Math.Ceiling(lu / mp.MaximumEdgeLength));
                    nv = Math.Max(nv, (int)Math.Ceiling(lv / mp.MaximumEdgeLength));
                }
                if (mp.MinimumEdgeLength > 0)
                {
                    nu = Math.Min(nu, Math.Max(1, (int)Math.Floor(lu / mp.MinimumEdgeLength)));
                    nv = Math.Min(nv, Math.Max(1, (int)Math.Floor(lv / mp.MinimumEdgeLength)));
                }
                nu = Math.Min(nu, 4096); nv = Math.Min(nv, 4096);
                if (mp.GridAspectRatio > 0)
                {
                    if (lu / nu > mp.GridAspectRatio * (lv / nv)) nu = (int)Math.Ceiling(lu / (mp.GridAspectRatio * lv / nv));
                    else if (lv / nv > mp.GridAspectRatio * (lu / nu)) nv = (int)Math.Ceiling(lv / (mp.GridAspectRatio * lu / nu));
                    nu = Math.Min(nu, 4096); nv = Math.Min(nv, 4096);
                }
                if (mp.GridMinCount > 0)
                    while (nu * nv < mp.GridMinCount) { if (lu / nu >= lv / nv) nu++; else nv++; }
                if (mp.GridMaxCount > 0)
                    while (nu * nv > mp.GridMaxCount && (nu > 1 || nv > 1))
                    {
                        if (nv == 1 || (nu > 1 && lu / nu <= lv / nv)) nu--; else nv--;
                    }
            }
            return GridMesh(nu, nv, reversed);
        }

        /// <summary>nu x nv quads over the domain, wound so the normal follows NormalAt (against it when reversed).
        /// A row of grid points that collapses to one point (a sphere pole) becomes one vertex and its quads triangles.</summary>
        internal Mesh GridMesh(int nu, int nv, bool reversed)
        {
            Interval du = Domain(0), dv = Domain(1);
            (double lu, double lv) = EdgeLengths();
            double tol = 1e-9 * (1 + Math.Max(lu, lv));
            Mesh m = new Mesh();
            int[,] idx = new int[nu + 1, nv + 1];
            for (int j = 0; j <= nv; j++)
            {
                double v = dv.ParameterAt(j / (double)nv);
                Point3d[] row = Enumerable.Range(0, nu + 1).Select(i => PointAt(du.ParameterAt(i / (double)nu), v)).ToArray();
                bool collapsed = row.All(p => p.DistanceTo(row[0]) <= tol);
                int shared = collapsed ? m.Vertices.Add(row[0]) : -1;
                for (int i = 0; i <= nu; i++) idx[i, j] = collapsed ? shared : m.Vertices.Add(row[i]);
            }
            for (int j = 0; j < nv; j++)
                for (int i = 0; i < nu; i++)
                {
                    int p00 = idx[i, j], p10 = idx[i + 1, j], p11 = idx[i + 1, j + 1], p01 = idx[i, j + 1];
                    int[] q = reversed ? new[] { p00, p01, p11, p10 } : new[] { p00, p10, p11, p01 };
                    List<int> d = q.Distinct().ToList();
                    if (d.Count == 4) m.Faces.AddFace(d[0], d[1], d[2], d[3]);
                    else if (d.Count == 3) m.Faces.AddFace(d[0], d[1], d[2]);
                }
            m.FaceNormals.ComputeFaceNormals();
            return m;
        }

        /// <summary>Closest point to p on o + s*a + t*b with s in ds, t in dt (exact when a and b are perpendicular).</summary>
        internal static (double s, double t) ClosestOnPatch(Point3d o, Vector3d a, Vector3d b, Interval ds, Interval dt, Point3d p)
        {
            Vector3d d = p - o;
            double aa = a * a, bb = b * b, ab = a * b, ad = a * d, bd = b * d;
            double det = aa * bb - ab * ab;
            double s = det > 0 ? (ad * bb - bd * ab) / det : (aa > 0 ? ad / aa : ds.Min);
            s = Math.Clamp(s, ds.Min, ds.Max);
            double t = bb > 0 ? Math.Clamp((bd - s * ab) / bb, dt.Min, dt.Max) : dt.Min;
            s = aa > 0 ? Math.Clamp((ad - t * ab) / aa, ds.Min, ds.Max) : s;
            return (s, t);
        }
    }

    /// <summary>A plane patch: PointAt(u, v) = Origin + u * X + v * Y over the two extents.</summary>
    public class PlaneSurface : Surface
    {
        private Point3d o;
        private Vector3d xa, ya;
        private Interval du, dv;

        public PlaneSurface(Plane plane, Interval xExtents, Interval yExtents)
        {
            o = plane.Origin; xa = plane.XAxis; ya = plane.YAxis; du = xExtents; dv = yExtents;
        }

        /// <summary>The parallelogram origin + [0,1]*uEdge + [0,1]*vEdge, parameters in length units.</summary>
        internal PlaneSurface(Point3d origin, Vector3d uEdge, Vector3d vEdge)
        {
            o = origin; du = new Interval(0, uEdge.Length); dv = new Interval(0, vEdge.Length);
            xa = uEdge; xa.Unitize(); ya = vEdge; ya.Unitize();
        }

        public override Interval Domain(int direction) => direction == 0 ? du : dv;
        public override Point3d PointAt(double u, double v) => o + xa * u + ya * v;
        public override Vector3d NormalAt(double u, double v) { Vector3d n = Vector3d.CrossProduct(xa, ya); n.Unitize(); return n; }
        public override bool ClosestPoint(Point3d testPoint, out double u, out double v)
        {
            (u, v) = ClosestOnPatch(o, xa, ya, du, dv, testPoint);
            return true;
        }
        public override SurfaceCurvature CurvatureAt(double u, double v) => new SurfaceCurvature(0, 0);
        public override bool Transform(Transform xform) { o = xform * o; xa = xform * xa; ya = xform * ya; return true; }
        public override GeometryBase Duplicate() => (PlaneSurface)MemberwiseClone();
        internal override bool IsPlanar => true;
        internal override double Area() => Vector3d.CrossProduct(xa, ya).Length * Math.Abs(du.Length * dv.Length);
        internal override double PositionFlux() => new Vector3d(o) * NormalAt(0, 0) * Area();
        internal override (double u, double v) EdgeLengths() => (xa.Length * Math.Abs(du.Length), ya.Length * Math.Abs(dv.Length));
        internal override IEnumerable<Point3d> BoxPoints()
        {
            yield return PointAt(du.T0, dv.T0); yield return PointAt(du.T1, dv.T0);
            yield return PointAt(du.T1, dv.T1); yield return PointAt(du.T0, dv.T1);
        }
    }

    /// <summary>
    /// A sphere patch: u is longitude, v latitude (radians) about the sphere's equatorial plane,
    /// PointAt = Center + R * (cos v cos u X + cos v sin u Y + sin v Z). The normal points outward for a right-handed
    /// frame (inward after a mirror), so the mean curvature is -1/R outward (+1/R inward); Gaussian is 1/R^2.
    /// Only similarity transforms apply.
    /// </summary>
    public class SphereSurface : Surface
    {
        private Point3d c;
        private double r;
        private Vector3d x, y, z;
        private Interval du, dv;

        public SphereSurface(Sphere sphere) : this(sphere, new Interval(0, 2 * Math.PI), new Interval(-Math.PI / 2, Math.PI / 2)) { }
        public SphereSurface(Sphere sphere, Interval longitude, Interval latitude)
        {
            c = sphere.Center; r = sphere.Radius; du = longitude; dv = latitude;
            x = sphere.EquatorialPlane.XAxis; y = sphere.EquatorialPlane.YAxis; z = sphere.EquatorialPlane.ZAxis;
        }

        public Point3d Center => c;
        public double Radius => r;
        private double Side => Vector3d.CrossProduct(x, y) * z >= 0 ? 1 : -1;
        public override Interval Domain(int direction) => direction == 0 ? du : dv;
        public override Point3d PointAt(double u, double v) =>
            c + (x * (Math.Cos(v) * Math.Cos(u)) + y * (Math.Cos(v) * Math.Sin(u)) + z * Math.Sin(v)) * r;
        public override Vector3d NormalAt(double u, double v) { Vector3d n = (PointAt(u, v) - c) * Side; n.Unitize(); return n; }
        public override SurfaceCurvature CurvatureAt(double u, double v) => new SurfaceCurvature(1 / (r * r), -Side / r);

        public override bool ClosestPoint(Point3d testPoint, out double u, out double v)
        {
            Vector3d d = testPoint - c;
            double lx = d * x, ly = d * y, lz = d * z;
            u = Math.Atan2(ly, lx);
            v = Math.Atan2(lz, Math.Sqrt(lx * lx + ly * ly));
            double lo = du.Min, hi = du.Max;
            while (u < lo) u += 2 * Math.PI;
            while (u >= lo + 2 * Math.PI) u -= 2 * Math.PI;
            if (u > hi) u = (u - hi) <= (lo + 2 * Math.PI - u) ? hi : lo;
            v = Math.Clamp(v, dv.Min, dv.Max);
            return true;
        }

        public override bool IsDeformable => false;
        public override bool Transform(Transform xform)
        {
            if (xform.SimilarityType == TransformSimilarityType.NotSimilarity) return false;
            double scale = (xform * x).Length;
            c = xform * c; r *= scale;
            x = xform * x / scale; y = xform * y / scale; z = xform * z / scale;
            return true;
        }
        public override GeometryBase Duplicate() => (SphereSurface)MemberwiseClone();
        internal override (double u, double v) EdgeLengths() => (r * Math.Abs(du.Length), r * Math.Abs(dv.Length));
        internal override double Area() => Math.Abs(r * r * du.Length * (Math.Sin(dv.T1) - Math.Sin(dv.T0)));

        internal override double PositionFlux()
        {
            // P . N = Side * (C . n + r) with n the outward unit vector; integrate n dA = n r^2 cos v du dv.
            double cc = (dv.T1 - dv.T0) / 2 + (Math.Sin(2 * dv.T1) - Math.Sin(2 * dv.T0)) / 4;
            double sc = (Math.Sin(dv.T1) * Math.Sin(dv.T1) - Math.Sin(dv.T0) * Math.Sin(dv.T0)) / 2;
            Vector3d nInt = (x * (cc * (Math.Sin(du.T1) - Math.Sin(du.T0))) + y * (cc * (Math.Cos(du.T0) - Math.Cos(du.T1))) + z * (sc * (du.T1 - du.T0))) * (r * r);
            double sign = Math.Sign(du.Length * dv.Length);
            return Side * (new Vector3d(c) * nInt * sign + r * Area());
        }

        internal override (int u, int v) ShapeCounts(MeshingParameters mp)
        {
            double a = mp.GridAngle > 0 ? Math.Min(mp.GridAngle, Math.PI / 2) : Math.PI / 2;
            if (mp.Tolerance > 0 && mp.Tolerance < r) a = Math.Min(a, 2 * Math.Acos(1 - mp.Tolerance / r));
            return (Math.Max(1, (int)Math.Ceiling(Math.Abs(du.Length) / a - 1e-9)), Math.Max(1, (int)Math.Ceiling(Math.Abs(dv.Length) / a - 1e-9)));
        }

        /// <summary>A dense sample pushed slightly outward, so its box encloses the patch.</summary>
        internal override IEnumerable<Point3d> BoxPoints()
        {
            const int n = 128;
            double grow = 1 / Math.Cos(0.75 * Math.Max(Math.Abs(du.Length), Math.Abs(dv.Length)) / n);
            for (int i = 0; i <= n; i++)
                for (int j = 0; j <= n; j++)
                    yield return c + (PointAt(du.ParameterAt(i / (double)n), dv.ParameterAt(j / (double)n)) - c) * grow;
        }
    }

    /// <summary>
    /// A polyline profile moved straight along a height vector. u runs along the profile (segment index plus
    /// fraction), v along the height. ToBrep gives one plane face per segment, plus two caps when capped and
    /// the closed profile is a parallelogram (other capped profiles get no caps in this stand-in).
    /// </summary>
    public class Extrusion : Surface
    {
        private List<Point3d> pts;
        private Vector3d dir;
        private bool capped;

        private Extrusion(List<Point3d> profile, Vector3d direction, bool cap) { pts = profile; dir = direction; capped = cap; }

        /// <summary>Extrudes a LineCurve or PolylineCurve along its plane's normal (null for other curves).
        /// A closed profile is taken counterclockwise about the extrusion direction, so side normals point outward.</summary>
        public static Extrusion? Create(Curve planarCurve, double height, bool cap)
        {
            List<Point3d> p = planarCurve switch
            {
                LineCurve l => new List<Point3d> { l.Line.From, l.Line.To },
                PolylineCurve pl => pl.Points.ToList(),
                _ => new List<Point3d>(),
            };
            if (p.Count < 2 || height == 0) return null;
            Vector3d n = Vector3d.Zero;
            for (int i = 0; i < p.Count; i++)
            {
                Point3d a = p[i], b = p[(i + 1) % p.Count];
                n += new Vector3d((a.Y - b.Y) * (a.Z + b.Z), (a.Z - b.Z) * (a.X + b.X), (a.X - b.X) * (a.Y + b.Y));
            }
            if (!n.Unitize())
            {
                Vector3d d = p[p.Count - 1] - p[0];
                d.Unitize();
                n = Vector3d.ZAxis - d * (Vector3d.ZAxis * d);
                if (!n.Unitize()) n = Vector3d.PerpendicularTo(d);
            }
            bool closed = p.Count > 3 && p[0] == p[p.Count - 1];
            if (height < 0 && closed) p.Reverse();
            return new Extrusion(p, n * height, cap && closed);
        }

        public override ObjectType ObjectType => ObjectType.Extrusion;
        private int Segments => pts.Count - 1;
        private Vector3d UnitDir { get { Vector3d d = dir; d.Unitize(); return d; } }
        public override Interval Domain(int direction) => direction == 0 ? new Interval(0, Segments) : new Interval(0, dir.Length);

        public override Point3d PointAt(double u, double v)
        {
            int i = Math.Clamp((int)Math.Floor(u), 0, Segments - 1);
            return pts[i] + (pts[i + 1] - pts[i]) * (u - i) + UnitDir * v;
        }

        public override Vector3d NormalAt(double u, double v)
        {
            int i = Math.Clamp((int)Math.Floor(u), 0, Segments - 1);
            Vector3d n = Vector3d.CrossProduct(pts[i + 1] - pts[i], dir);
            n.Unitize();
            return n;
        }

        public override bool ClosestPoint(Point3d testPoint, out double u, out double v)
        {
            u = v = 0;
            double best = double.MaxValue;
            for (int i = 0; i < Segments; i++)
            {
                (double s, double t) = ClosestOnPatch(pts[i], pts[i + 1] - pts[i], dir, new Interval(0, 1), new Interval(0, 1), testPoint);
                double dist = (pts[i] + (pts[i + 1] - pts[i]) * s + dir * t).DistanceTo(testPoint);
                if (dist < best) { best = dist; u = i + s; v = t * dir.Length; }
            }
            return true;
        }

        public override SurfaceCurvature CurvatureAt(double u, double v) => new SurfaceCurvature(0, 0);

        public override Brep ToBrep()
        {
            Brep b = new Brep();
            for (int i = 0; i < Segments; i++)
                b.FaceList.Add(new BrepFace(new PlaneSurface(pts[i], pts[i + 1] - pts[i], dir), false));
            if (capped && pts.Count == 5 && (pts[0] + new Vector3d(pts[2]) - new Vector3d(pts[1]) - new Vector3d(pts[3])).DistanceTo(Point3d.Origin) < 1e-9 * (1 + dir.Length))
            {
                b.FaceList.Add(new BrepFace(new PlaneSurface(pts[0], pts[3] - pts[0], pts[1] - pts[0]), false));
                b.FaceList.Add(new BrepFace(new PlaneSurface(pts[0] + dir, pts[1] - pts[0], pts[3] - pts[0]), false));
            }
            return b;
        }

        public override bool Transform(Transform xform)
        {
            for (int i = 0; i < pts.Count; i++) pts[i] = xform * pts[i];
            dir = xform * dir;
            return true;
        }
        public override GeometryBase Duplicate() => new Extrusion(new List<Point3d>(pts), dir, capped);
        internal override (double u, double v) EdgeLengths()
        {
            double len = 0;
            for (int i = 0; i < Segments; i++) len += pts[i].DistanceTo(pts[i + 1]);
            return (len, dir.Length);
        }
        internal override (int u, int v) ShapeCounts(MeshingParameters mp) => (Segments, 1);
        internal override double Area() => Enumerable.Range(0, Segments).Sum(i => Vector3d.CrossProduct(pts[i + 1] - pts[i], dir).Length);
        internal override double PositionFlux() =>
            Enumerable.Range(0, Segments).Sum(i => new Vector3d(pts[i]) * NormalAt(i, 0) * Vector3d.CrossProduct(pts[i + 1] - pts[i], dir).Length);
        internal override IEnumerable<Point3d> BoxPoints() => pts.Concat(pts.Select(p => p + dir));
    }

    /// <summary>
    /// In RhinoCommon a BrepFace is itself a surface (it derives from SurfaceProxy), so it can be
    /// evaluated directly. Here it is a plain wrapper, and its geometry is reached only through
    /// UnderlyingSurface().
    /// </summary>
    public class BrepFace
    {
        private readonly Surface surface;
        internal BrepFace(Surface surface, bool reversed) { this.surface = surface; OrientationIsReversed = reversed; }
        public Surface UnderlyingSurface() => surface;
        /// <summary>True when the face's outward side is opposite the surface normal.</summary>
        public bool OrientationIsReversed { get; internal set; }
    }

    public class Brep : GeometryBase
    {
        internal readonly List<BrepFace> FaceList = new List<BrepFace>();

        public Collections.BrepSurfaceList Surfaces => new Collections.BrepSurfaceList(this);
        public Collections.BrepFaceList Faces => new Collections.BrepFaceList(this);
        public override ObjectType ObjectType => ObjectType.Brep;

        /// <summary>Reverses the orientation of every face.</summary>
        public void Flip()
        {
            foreach (BrepFace f in FaceList) f.OrientationIsReversed = !f.OrientationIsReversed;
        }

        /// <summary>Within tolerance of a face counts as inside unless strictlyIn; otherwise a ray is cast
        /// through a fine tessellation and the crossings are counted (meaningful for closed breps).</summary>
        public bool IsPointInside(Point3d point, double tolerance, bool strictlyIn)
        {
            foreach (BrepFace f in FaceList)
            {
                Surface s = f.UnderlyingSurface();
                s.ClosestPoint(point, out double u, out double v);
                if (s.PointAt(u, v).DistanceTo(point) <= tolerance) return !strictlyIn;
            }
            Vector3d ray = new Vector3d(0.5377, 0.2693, 0.7991);
            MeshingParameters mp = new MeshingParameters { GridAngle = RhinoMath.ToRadians(5), GridMinCount = 64 };
            int hits = 0;
            foreach (Mesh m in Mesh.CreateFromBrep(this, mp))
                foreach (MeshFace f in m.Faces.Items)
                {
                    hits += RayHits(point, ray, m.Vertices[f.A], m.Vertices[f.B], m.Vertices[f.C]);
                    if (f.IsQuad) hits += RayHits(point, ray, m.Vertices[f.A], m.Vertices[f.C], m.Vertices[f.D]);
                }
            return hits % 2 == 1;
        }

        private static int RayHits(Point3d o, Vector3d d, Point3d a, Point3d b, Point3d c)
        {
            Vector3d e1 = b - a, e2 = c - a, p = Vector3d.CrossProduct(d, e2);
            double det = e1 * p;
            if (Math.Abs(det) < 1e-15) return 0;
            Vector3d s = o - a;
            double u = (s * p) / det;
            if (u < 0 || u > 1) return 0;
            Vector3d q = Vector3d.CrossProduct(s, e1);
            double v = (d * q) / det;
            if (v < 0 || u + v > 1) return 0;
            return (e2 * q) / det > 0 ? 1 : 0;
        }

        /// <summary>Closed: every edge of every face (sampled) lies on an edge of another face or on a seam of its own;
        /// edges collapsed to a point (sphere poles) need no partner.</summary>
        public bool IsSolid
        {
            get
            {
                // RhinoCommon decides IsSolid from the brep's topology, where each edge must be
                // shared by two faces. This stub has no edges or trims. It samples five points
                // along each side of each face's parameter rectangle and accepts a point that lies
                // on the face's own opposite side, or on a side of another face. So untrimmed
                // faces that merely touch along their borders can count as closed here.
                if (FaceList.Count == 0) return false;
                List<Surface> srf = FaceList.Select(f => f.UnderlyingSurface()).ToList();
                double tol = 1e-7 * (1 + GetBoundingBox(true).Diagonal.Length);
                for (int f = 0; f < srf.Count; f++)
                {
                    Interval du = srf[f].Domain(0), dv = srf[f].Domain(1);
                    (double, double) EdgeParam(int e, double t) => e switch
                    {
                        0 => (du.T0, dv.ParameterAt(t)), 1 => (du.T1, dv.ParameterAt(t)),
                        2 => (du.ParameterAt(t), dv.T0), _ => (du.ParameterAt(t), dv.T1),
                    };
                    for (int e = 0; e < 4; e++)
                    {
                        Point3d At(double t) { (double u, double v) = EdgeParam(e, t); return srf[f].PointAt(u, v); }
                        if (At(0).DistanceTo(At(1)) < tol && At(0).DistanceTo(At(0.5)) < tol) continue;
                        for (int k = 1; k <= 5; k++)
                        {
                            (double u, double v) = EdgeParam(e, k / 6.0);
                            Point3d p = srf[f].PointAt(u, v);
                            (double su, double sv) = EdgeParam(e ^ 1, k / 6.0);
                            bool matched = srf[f].PointAt(su, sv).DistanceTo(p) < tol;
                            for (int g = 0; g < srf.Count && !matched; g++)
                            {
                                if (g == f) continue;
                                srf[g].ClosestPoint(p, out double gu, out double gv);
                                matched = srf[g].PointAt(gu, gv).DistanceTo(p) < tol && OnBoundary(srf[g], gu, gv);
                            }
                            if (!matched) return false;
                        }
                    }
                }
                return true;
            }
        }

        private static bool OnBoundary(Surface s, double u, double v)
        {
            Interval du = s.Domain(0), dv = s.Domain(1);
            double tu = 1e-7 * (1 + Math.Abs(du.Length)), tv = 1e-7 * (1 + Math.Abs(dv.Length));
            return Math.Abs(u - du.T0) < tu || Math.Abs(u - du.T1) < tu || Math.Abs(v - dv.T0) < tv || Math.Abs(v - dv.T1) < tv;
        }

        internal double Area() => FaceList.Sum(f => f.UnderlyingSurface().Area());
        /// <summary>Signed: positive when the faces point outward.</summary>
        internal double Volume() => FaceList.Sum(f => (f.OrientationIsReversed ? -1 : 1) * f.UnderlyingSurface().PositionFlux()) / 3;

        public override bool IsDeformable => FaceList.All(f => f.UnderlyingSurface().IsDeformable);

        public override bool Transform(Transform xform)
        {
            if (xform.SimilarityType == TransformSimilarityType.NotSimilarity && !IsDeformable) return false;
            foreach (BrepFace f in FaceList) f.UnderlyingSurface().Transform(xform);
            return true;
        }

        public override GeometryBase Duplicate()
        {
            Brep b = new Brep();
            foreach (BrepFace f in FaceList) b.FaceList.Add(new BrepFace((Surface)f.UnderlyingSurface().Duplicate(), f.OrientationIsReversed));
            return b;
        }

        internal override IEnumerable<Point3d> BoxPoints() => FaceList.SelectMany(f => f.UnderlyingSurface().BoxPoints());

        /// <summary>Six plane faces with outward normals (null for an invalid box).</summary>
        public static Brep? CreateFromBox(BoundingBox box)
        {
            if (!box.IsValid) return null;
            Point3d a = box.Min, h = box.Max;
            Vector3d dx = new Vector3d(h.X - a.X, 0, 0), dy = new Vector3d(0, h.Y - a.Y, 0), dz = new Vector3d(0, 0, h.Z - a.Z);
            Brep b = new Brep();
            void Face(Point3d o, Vector3d u, Vector3d v) => b.FaceList.Add(new BrepFace(new PlaneSurface(o, u, v), false));
            Face(a, dy, dx);        // bottom, -Z
            Face(a + dz, dx, dy);   // top, +Z
            Face(a, dx, dz);        // front, -Y
            Face(a + dy, dz, dx);   // back, +Y
            Face(a, dz, dy);        // left, -X
            Face(a + dx, dy, dz);   // right, +X
            return b;
        }

        /// <summary>One sphere face with outward normal.</summary>
        public static Brep CreateFromSphere(Sphere sphere) => new SphereSurface(sphere).ToBrep();

        public static Brep CreateFromSurface(Surface surface) => surface.ToBrep();
    }
}

namespace Rhino.Geometry
{
    /// <summary>
    /// Only Area is computed here, while RhinoCommon's AreaMassProperties also gives the centroid,
    /// the error estimates and the moments of inertia.
    /// </summary>
    public class AreaMassProperties
    {
        private AreaMassProperties(double area) { Area = area; }
        public double Area { get; }
        public static AreaMassProperties? Compute(Brep brep) => brep == null ? null : new AreaMassProperties(brep.Area());
        public static AreaMassProperties? Compute(Mesh mesh) => mesh == null ? null : new AreaMassProperties(mesh.Area());
    }

    /// <summary>Volume enclosed by the faces (signed: positive when the faces point outward).</summary>
    public class VolumeMassProperties
    {
        private VolumeMassProperties(double volume) { Volume = volume; }
        /// <summary>
        /// Only Volume is exposed here, while RhinoCommon's VolumeMassProperties also gives the
        /// centroid, the error estimates and the moments of inertia.
        /// </summary>
        public double Volume { get; }
        public static VolumeMassProperties? Compute(Brep brep) => brep == null ? null : new VolumeMassProperties(brep.Volume());
        public static VolumeMassProperties? Compute(Mesh mesh) => mesh == null ? null : new VolumeMassProperties(mesh.Volume());
    }
}

namespace Rhino.Geometry.Collections
{
    public class BrepSurfaceList
    {
        private readonly Brep brep;
        internal BrepSurfaceList(Brep brep) { this.brep = brep; }
        public int Count => brep.FaceList.Count;
        public Surface this[int index] => brep.FaceList[index].UnderlyingSurface();
    }

    public class BrepFaceList
    {
        private readonly Brep brep;
        internal BrepFaceList(Brep brep) { this.brep = brep; }
        public int Count => brep.FaceList.Count;
        public BrepFace this[int index] => brep.FaceList[index];
    }
}
