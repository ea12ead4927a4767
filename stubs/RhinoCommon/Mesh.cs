// Stand-in for the Rhino host's API (RhinoCommon): written from the plug-in's calls; not the real program.
// Meshes: vertices, faces (a triangle stores D == C), vertex colours, face normals, meshing parameters.
using System;
using System.Collections.Generic;
using System.Linq;
using Rhino.DocObjects;
using Rhino.Geometry.Collections;

namespace Rhino.Geometry
{
    public struct MeshFace
    {
        public MeshFace(int a, int b, int c) : this(a, b, c, c) { }
        public MeshFace(int a, int b, int c, int d) { A = a; B = b; C = c; D = d; }
        public int A { get; set; }
        public int B { get; set; }
        public int C { get; set; }
        public int D { get; set; }
        public bool IsTriangle => C == D;
        public bool IsQuad => C != D;
        /// <summary>The same face with the opposite winding.</summary>
        public MeshFace Flip() => IsTriangle ? new MeshFace(A, C, B) : new MeshFace(A, D, C, B);
    }

    /// <summary>
    /// How Mesh.CreateFromBrep tessellates each face into a grid of quads (triangles at collapsed edges such as
    /// sphere poles). The grid counts come from, in order: GridAngle and Tolerance (curved faces) and
    /// MaximumEdgeLength, none splitting edges below MinimumEdgeLength; GridAspectRatio; GridMinCount (raise the
    /// quad count); GridMaxCount (cap it). SimplePlanes gives one quad per plane face. RefineGrid, JaggedSeams
    /// and RelativeTolerance are kept but do not change the result.
    /// </summary>
    public class MeshingParameters
    {
        public double GridAngle { get; set; } = RhinoMath.ToRadians(20);
        public double GridAspectRatio { get; set; } = 6;
        public int GridMinCount { get; set; }
        public int GridMaxCount { get; set; }
        public double MaximumEdgeLength { get; set; }
        public double MinimumEdgeLength { get; set; } = 0.0001;
        public double Tolerance { get; set; }
        public double RelativeTolerance { get; set; }
        public bool RefineGrid { get; set; } = true;
        public bool JaggedSeams { get; set; }
        public bool SimplePlanes { get; set; }

        public static MeshingParameters Default => new MeshingParameters();

        /// <summary>A denser set (new instance on each read).</summary>
        public static MeshingParameters DefaultAnalysisMesh => new MeshingParameters
        {
            GridAngle = RhinoMath.ToRadians(10), GridAspectRatio = 0, GridMinCount = 16, RelativeTolerance = 0.65,
        };

        public MeshingParameters Duplicate() => (MeshingParameters)MemberwiseClone();
    }

    public class Mesh : GeometryBase
    {
        public Mesh()
        {
            Vertices = new MeshVertexList();
            Faces = new MeshFaceList(this);
            VertexColors = new MeshVertexColorList();
            FaceNormals = new MeshFaceNormalList(this);
        }

        public MeshVertexList Vertices { get; }
        public MeshFaceList Faces { get; }
        public MeshVertexColorList VertexColors { get; }
        /// <summary>Unit face normals following the winding; filled by RebuildNormals or FaceNormals.ComputeFaceNormals.</summary>
        public MeshFaceNormalList FaceNormals { get; }
        public override ObjectType ObjectType => ObjectType.Mesh;

        /// <summary>Adds the other mesh's vertices and faces (face indices offset by this mesh's vertex count).
        /// Colours are kept only when both meshes have one colour per vertex; face normals only when both had them.</summary>
        public void Append(Mesh other)
        {
            int offset = Vertices.Count;
            bool keepColors = VertexColors.Count == Vertices.Count && other.VertexColors.Count == other.Vertices.Count;
            bool keepNormals = FaceNormals.Count == Faces.Count && other.FaceNormals.Count == other.Faces.Count;
            List<Vector3f> otherNormals = other.FaceNormals.Items.ToList();
            List<System.Drawing.Color> otherColors = other.VertexColors.Items.ToList();
            foreach (Point3f v in other.Vertices.Items.ToList()) Vertices.Add(v);
            foreach (MeshFace f in other.Faces.Items.ToList())
                Faces.AddFace(new MeshFace(f.A + offset, f.B + offset, f.C + offset, f.D + offset));
            if (keepColors) VertexColors.Items.AddRange(otherColors); else VertexColors.Clear();
            if (keepNormals) FaceNormals.Items.AddRange(otherNormals); else FaceNormals.Items.Clear();
        }

        /// <summary>Reverses the face winding (faceOrientation) and/or negates the stored face normals (faceNormals).
        /// Vertex normals are not kept by this stand-in.</summary>
        public void Flip(bool vertexNormals, bool faceNormals, bool faceOrientation)
        {
            if (faceOrientation)
                for (int i = 0; i < Faces.Count; i++) Faces.Items[i] = Faces.Items[i].Flip();
            if (faceNormals)
                for (int i = 0; i < FaceNormals.Count; i++)
                {
                    Vector3f n = FaceNormals.Items[i];
                    FaceNormals.Items[i] = new Vector3f(-n.X, -n.Y, -n.Z);
                }
        }

        public void RebuildNormals() => FaceNormals.ComputeFaceNormals();

        /// <summary>No naked edges: with vertices at the same position taken as one, every edge is shared by two or more faces.</summary>
        public bool IsClosed
        {
            get
            {
                if (Faces.Count == 0) return false;
                Dictionary<Point3f, int> ids = new Dictionary<Point3f, int>();
                int Id(int vi) { Point3f p = Vertices[vi]; if (!ids.TryGetValue(p, out int k)) ids[p] = k = ids.Count; return k; }
                Dictionary<(int, int), int> edges = new Dictionary<(int, int), int>();
                foreach (MeshFace f in Faces.Items)
                {
                    int[] c = f.IsTriangle ? new[] { f.A, f.B, f.C } : new[] { f.A, f.B, f.C, f.D };
                    for (int i = 0; i < c.Length; i++)
                    {
                        int a = Id(c[i]), b = Id(c[(i + 1) % c.Length]);
                        if (a == b) continue;
                        (int, int) key = (Math.Min(a, b), Math.Max(a, b));
                        edges[key] = edges.TryGetValue(key, out int n) ? n + 1 : 1;
                    }
                }
                return edges.Values.All(n => n >= 2);
            }
        }

        private IEnumerable<(Point3d a, Point3d b, Point3d c)> Triangles() =>
            Faces.Items.SelectMany(f => f.IsTriangle
                ? new[] { ((Point3d)Vertices[f.A], (Point3d)Vertices[f.B], (Point3d)Vertices[f.C]) }
                : new[] { ((Point3d)Vertices[f.A], (Point3d)Vertices[f.B], (Point3d)Vertices[f.C]), ((Point3d)Vertices[f.A], (Point3d)Vertices[f.C], (Point3d)Vertices[f.D]) });

        internal double Area() => Triangles().Sum(t => Vector3d.CrossProduct(t.b - t.a, t.c - t.a).Length / 2);
        /// <summary>Signed: positive when the faces wind counterclockwise seen from outside.</summary>
        internal double Volume() => Triangles().Sum(t => new Vector3d(t.a) * Vector3d.CrossProduct(new Vector3d(t.b), new Vector3d(t.c))) / 6;

        public override bool Transform(Transform xform)
        {
            for (int i = 0; i < Vertices.Count; i++) Vertices[i] = (Point3f)(xform * (Point3d)Vertices[i]);
            if (FaceNormals.Count > 0) FaceNormals.ComputeFaceNormals();
            return true;
        }

        public override GeometryBase Duplicate()
        {
            Mesh m = new Mesh();
            m.Append(this);
            return m;
        }

        internal override IEnumerable<Point3d> BoxPoints() => Vertices.Items.Select(v => (Point3d)v);

        /// <summary>One mesh per brep face (so mesh i belongs to brep.Surfaces[i]), tessellated per the parameters.</summary>
        public static Mesh[] CreateFromBrep(Brep brep, MeshingParameters meshingParameters)
        {
            MeshingParameters mp = meshingParameters ?? MeshingParameters.Default;
            return brep.FaceList.Select(f => f.UnderlyingSurface().Tessellate(mp, f.OrientationIsReversed)).ToArray();
        }

        /// <summary>A planar grid mesh of xCount by yCount quads over the plane's extents.</summary>
        public static Mesh CreateFromPlane(Plane plane, Interval xInterval, Interval yInterval, int xCount, int yCount)
        {
            PlaneSurface s = new PlaneSurface(plane, xInterval, yInterval);
            return s.GridMesh(Math.Max(1, xCount), Math.Max(1, yCount), false);
        }
    }
}

namespace Rhino.Geometry.Collections
{
    public class MeshVertexList
    {
        internal readonly List<Point3f> Items = new List<Point3f>();
        internal MeshVertexList() { }
        public int Count => Items.Count;
        public Point3f this[int index] { get => Items[index]; set => Items[index] = value; }
        public int Add(Point3f vertex) { Items.Add(vertex); return Items.Count - 1; }
        public int Add(Point3d vertex) => Add((Point3f)vertex);
        public int Add(double x, double y, double z) => Add(new Point3d(x, y, z));
    }

    public class MeshFaceList
    {
        private readonly Mesh owner;
        internal readonly List<MeshFace> Items = new List<MeshFace>();
        internal MeshFaceList(Mesh owner) { this.owner = owner; }
        public int Count => Items.Count;
        public MeshFace this[int index] { get => Items[index]; set => Items[index] = value; }
        public int AddFace(MeshFace face) { Items.Add(face); return Items.Count - 1; }
        public int AddFace(int vertex1, int vertex2, int vertex3) => AddFace(new MeshFace(vertex1, vertex2, vertex3));
        public int AddFace(int vertex1, int vertex2, int vertex3, int vertex4) => AddFace(new MeshFace(vertex1, vertex2, vertex3, vertex4));

        /// <summary>Mean of the face's distinct vertices (three for a triangle, four for a quad).</summary>
        public Point3d GetFaceCenter(int faceIndex)
        {
            MeshFace f = Items[faceIndex];
            Point3d a = owner.Vertices[f.A], b = owner.Vertices[f.B], c = owner.Vertices[f.C], d = owner.Vertices[f.D];
            return f.IsTriangle ? (a + b + c) / 3.0 : (a + b + c + d) / 4.0;
        }

        /// <summary>The four corners; for a triangle the fourth equals the third.</summary>
        public bool GetFaceVertices(int faceIndex, out Point3f a, out Point3f b, out Point3f c, out Point3f d)
        {
            a = b = c = d = default;
            if (faceIndex < 0 || faceIndex >= Items.Count) return false;
            MeshFace f = Items[faceIndex];
            a = owner.Vertices[f.A]; b = owner.Vertices[f.B]; c = owner.Vertices[f.C]; d = owner.Vertices[f.D];
            return true;
        }

        /// <summary>Unit normal by the right-hand rule over the winding (quads: cross product of the diagonals).</summary>
        internal Vector3d NormalOf(MeshFace f)
        {
            Point3d a = owner.Vertices[f.A], b = owner.Vertices[f.B], c = owner.Vertices[f.C], d = owner.Vertices[f.D];
            Vector3d n = f.IsTriangle ? Vector3d.CrossProduct(b - a, c - a) : Vector3d.CrossProduct(c - a, d - b);
            n.Unitize();
            return n;
        }
    }

    public class MeshFaceNormalList
    {
        private readonly Mesh owner;
        internal readonly List<Vector3f> Items = new List<Vector3f>();
        internal MeshFaceNormalList(Mesh owner) { this.owner = owner; }
        public int Count => Items.Count;
        public Vector3f this[int index] => Items[index];

        public bool ComputeFaceNormals()
        {
            Items.Clear();
            foreach (MeshFace f in owner.Faces.Items)
            {
                Vector3d n = owner.Faces.NormalOf(f);
                Items.Add(new Vector3f((float)n.X, (float)n.Y, (float)n.Z));
            }
            return true;
        }
    }

    public class MeshVertexColorList
    {
        internal readonly List<System.Drawing.Color> Items = new List<System.Drawing.Color>();
        public int Count => Items.Count;
        public System.Drawing.Color this[int index] { get => Items[index]; set => Items[index] = value; }
        public int Add(System.Drawing.Color color) { Items.Add(color); return Items.Count - 1; }
        public void Clear() => Items.Clear();
    }
}
