using System;
using System.Collections.Generic;
using System.Linq;
using Rhino;
using Rhino.Geometry;
using Xunit;

// RunAnalysis and the command's Execute read the panel (WPF) and cannot run here: the tests take
// the analysis's own chain below it (MeshBuilder, RebuildNormals, ComputeOrientation).
[Collection("Rhino document")]
public class OrientationAnalysisTests
{
    static List<Mesh> Meshes(RhinoDoc doc, params Guid[] ids)
    {
        RhinoDoc.ActiveDoc = doc;
        return MeshBuilder.MeshFromObjects(ids.Select(id => new TrackedObject { ObjectId = id }).ToList(), AnalysisMeshSettings.MeshParameters);
    }

    // Heading and tilt of every face whose normal points along the direction, as RunAnalysis gets them.
    static (double Alpha, double Beta, string Text) Faces(RhinoDoc doc, Mesh m, Vector3d dir)
    {
        m.RebuildNormals();
        double north = (Math.PI / 2) - RhinoMath.ToRadians(doc.Lights.Sun.North);
        return Enumerable.Range(0, m.Faces.Count).Where(i => (Vector3d)m.FaceNormals[i] * dir > 0.99)
            .Select(i => OrientationAnalysis.ComputeOrientation(m.Faces.GetFaceCenter(i), m.FaceNormals[i], north)).Distinct().Single();
    }

    [Fact]
    public void Orientation_OfABoxFace_IsItsHeadingFromTheSunsNorthAndItsTilt()
    {
        RhinoDoc doc = new RhinoDoc();
        doc.Lights.Sun.North = 0; // north along world X
        Mesh box = Meshes(doc, doc.Objects.AddBrep(Brep.CreateFromBox(new BoundingBox(0, 0, 0, 2, 3, 4))))[0];

        Assert.Equal((double.PositiveInfinity, 90.0, ""), Faces(doc, box, Vector3d.ZAxis));
        Assert.Equal((double.NegativeInfinity, -90.0, ""), Faces(doc, box, -Vector3d.ZAxis));
        Assert.Equal(180, Math.Abs(Faces(doc, box, Vector3d.XAxis).Alpha)); // facing the sun's north
        Assert.Equal((0.0, 0.0, "0"), Faces(doc, box, -Vector3d.XAxis));      // south
        Assert.Equal((90.0, 0.0, "90"), Faces(doc, box, Vector3d.YAxis));     // west, 90 degrees counterclockwise from north
        Assert.Equal((-90.0, 0.0, "-90"), Faces(doc, box, -Vector3d.YAxis));  // east
    }

    [Fact]
    public void Blocks_AreMeshedWherePlaced_AndMirroredOnesStillFaceOut()
    {
        RhinoDoc doc = new RhinoDoc();
        int def = doc.InstanceDefinitions.Add("b", "", Point3d.Origin, new GeometryBase[] { Brep.CreateFromBox(new BoundingBox(0, 0, 0, 1, 1, 1)) });
        int symbol = doc.InstanceDefinitions.Add("s", "", Point3d.Origin, new GeometryBase[] { new Point(Point3d.Origin) });
        List<Mesh> meshes = Meshes(doc,
            doc.Objects.AddInstanceObject(def, Transform.Identity),
            doc.Objects.AddInstanceObject(symbol, Transform.Identity), // nothing to mesh: left out
            doc.Objects.AddInstanceObject(def, Transform.Translation(10, 0, 0)),
            doc.Objects.AddInstanceObject(def, Transform.Mirror(new Point3d(0, 0, -1), Vector3d.ZAxis)));

        Assert.Equal(new[] { 0.0, 10, 0 }, meshes.Select(m => m.GetBoundingBox(true).Min.X));
        Mesh mirrored = meshes[2];
        mirrored.RebuildNormals();
        Assert.Equal(-3, mirrored.GetBoundingBox(true).Min.Z);
        Assert.All(Enumerable.Range(0, mirrored.Faces.Count).Where(i => mirrored.Faces.GetFaceCenter(i).Z > -2.001),
            i => Assert.Equal(1, mirrored.FaceNormals[i].Z, 6)); // its top faces up
    }
}
