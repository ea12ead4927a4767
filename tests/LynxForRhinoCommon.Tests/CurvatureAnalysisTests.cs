/*
 * Drives the curvature analysis step by step in the order it needs: meshes for the brep, then
 * Gaussian and mean bounds over every entry in brepAnalyses, then false colours, which follow
 * those bounds. Analyse returns the analysis together with that brep's patch list, and the tests
 * read the patches' values and meshes by member name. One test checks the values on a sphere and a
 * box, one bakes all outputs into named groups, and one deactivates a session whose analyses never
 * ran.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Rhino;
using Rhino.DocObjects;
using Rhino.Geometry;
using Xunit;

// RunAnalysis and the command's Execute read the panel (WPF) and cannot run here: the tests drive
// the analysis's own per-brep classes (private, reached by name) and its bake methods.
[Collection("Rhino document")]
public class CurvatureAnalysisTests
{
    /// <summary>
    /// Covers public and private instance members, so Call and Get reach private methods, fields
    /// and properties alike.
    /// </summary>
    const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

    static object Call(object o, string name) => o.GetType().GetMethod(name, Any).Invoke(o, null);
    /// <summary>
    /// Tries a field first, then a property. A name that matches neither ends in a
    /// NullReferenceException.
    /// </summary>
    static object Get(object o, string name) => o.GetType().GetField(name, Any)?.GetValue(o) ?? o.GetType().GetProperty(name, Any).GetValue(o);

    // What RunAnalysis does for one brep, short of the panel: meshes, curvature, bounds, colours.
    static (CurvatureAnalysis, IList) Analyse(RhinoDoc doc, Brep brep)
    {
        CurvatureAnalysis a = new CurvatureAnalysis(new DocumentSession(doc), new List<TrackedObject>());
        // BrepAnalysis is private and nested, and its constructor takes the owning analysis.
        object b = Activator.CreateInstance(typeof(CurvatureAnalysis).GetNestedType("BrepAnalysis", BindingFlags.NonPublic), a);
        b.GetType().GetProperty("Brep").SetValue(b, brep);
        Call(b, "CreateMeshes");
        ((IList)Get(a, "brepAnalyses")).Add(b);
        Call(a, "ComputeGaussianBounds");
        Call(a, "ComputeMeanBounds");
        Call(b, "ApplyFalseColors");
        return (a, (IList)Get(b, "patches"));
    }

    /// <summary>
    /// Distinct collapses equal per-point values, so a surface of constant curvature yields a
    /// one-element array.
    /// </summary>
    static double[] Values(IList patches, string name) => patches.Cast<object>().SelectMany(p => (List<double>)Get(p, name)).Distinct().ToArray();

    [Fact]
    public void Curvature_OfASphereFace_IsOneOverRadius_AndOfAPlaneZero()
    {
        RhinoDoc doc = new RhinoDoc();
        IList sphere = Analyse(doc, Brep.CreateFromSphere(new Sphere(new Point3d(5, 0, 0), 2))).Item2;
        // For a radius of 2, Gaussian curvature is 1/r² = 0.25 and mean curvature is 1/r = 0.5.
        // The sign of the mean depends on the normal direction, hence Math.Abs.
        Assert.Equal(new[] { 0.25 }, Values(sphere, "GaussianValues"));
        Assert.Equal(new[] { 0.5 }, Values(sphere, "MeanValues").Select(Math.Abs));
        Assert.All(sphere.Cast<object>().SelectMany(p => (List<Point3d>)Get(p, "SurfacePoints")), p => Assert.Equal(2, p.DistanceTo(new Point3d(5, 0, 0)), 9));

        IList box = Analyse(doc, Brep.CreateFromBox(new BoundingBox(0, 0, 0, 1, 1, 1))).Item2;
        // The box's six planar faces give six patches, all with zero curvature.
        Assert.Equal(6, box.Count);
        Assert.Equal(new[] { 0.0 }, Values(box, "GaussianValues"));
        Assert.Equal(new[] { 0.0 }, Values(box, "MeanValues"));
    }

    [Fact]
    public void Apply_BakesMeshesColouredMeshesDotsAndClouds_InTheirGroups()
    {
        RhinoDoc doc = new RhinoDoc();
        (CurvatureAnalysis a, IList patches) = Analyse(doc, Brep.CreateFromSphere(new Sphere(Point3d.Origin, 1)));
        // The face count of the first base mesh sets how many text dots and cloud points are
        // expected.
        int faces = ((Mesh)Get(patches[0], "BaseMesh")).Faces.Count;

        a.AddBaseMeshes();
        a.AddGaussianFalseColorMeshes();
        a.AddMeanTextDots();
        a.AddGaussianPointClouds();

        // Each name, with its group's index, is now taken: Add refuses a group name already in use.
        Assert.All(new[] { "Lynx_CurvatureAnalysis_Mesh_0", "Lynx_CurvatureAnalysis_Gaussian_MeshFalseColors_1", "Lynx_CurvatureAnalysis_Main_Values_2" },
            n => Assert.Equal(-1, doc.Groups.Add(n)));
        // Groups 0 and 1 each hold one mesh, while group 2 holds one text dot per face.
        Assert.Equal(new[] { 1, 1, faces }, Enumerable.Range(0, 3).Select(g => doc.Groups.GroupMembers(g).Length));
        Mesh coloured = (Mesh)doc.Groups.GroupMembers(1)[0].Geometry;
        // The coloured mesh keeps the base mesh's faces and carries one colour per vertex.
        Assert.Equal((faces, coloured.Vertices.Count), (coloured.Faces.Count, coloured.VertexColors.Count));
        Assert.Equal(ObjectType.TextDot, doc.Groups.GroupMembers(2)[0].ObjectType);
        // The point cloud is the last object added and has one point per face.
        Assert.Equal(faces, ((PointCloud)doc.Objects.Last().Geometry).Count);
    }

    [Fact]
    public void Deactivate_AfterARunThatStoppedEarly_DoesNotThrow()
    {
        DocumentSession s = new DocumentSession(new RhinoDoc());
        s.CurvatureAnalysis = new CurvatureAnalysis(s, new List<TrackedObject>());
        s.OrientationAnalysis = new OrientationAnalysis(s, new List<TrackedObject>());
        // Deactivate(true) must not throw when the analyses were created but never run.
        s.Deactivate(true);
    }
}
