/*
 * Tests the object analysis commands on a new document with the panel closed. Run feeds object
 * indices as typed input, counted in the order the objects were added, so "0 1" picks a and b.
 * Select replaces the analysed set, Add appends to it and Remove drops from it.
 * ObjectAnalysisCommand measures the set and leaves out deleted objects. Start keeps measurements
 * current when geometry is replaced, until Stop.
 */
using System;
using System.IO;
using System.Linq;
using Rhino;
using Rhino.Geometry;
using Xunit;

[Collection("Rhino document")]
public class ObjectAnalysisTests
{
    static DocumentSession NewSession(out RhinoDoc doc)
    {
        doc = new RhinoDoc();
        RhinoDoc.ActiveDoc = doc;
        Rhino.UI.Panels.ClosePanel(PanelManager.PanelId);
        return new DocumentSession(doc);
    }

    static void Run(LynxCommandBase command, string typed)
    {
        // A newline is added so the last typed entry is ended.
        RhinoApp.CommandLineIn = new StringReader(typed + "\n");
        command.Execute();
    }

    static Guid[] Analysed(DocumentSession s) => s.ObjectAnalysis.ObjectsToAdd.Select(o => o.ObjectId).ToArray();

    static double Value(DocumentSession s, Guid id, string label) =>
        s.ObjectAnalysis.mDictionaryObjetos[id].Where(i => i.Label == label).Select(i => i is NumberItem n ? n.Number : ((DoubleItem)i).Value).Single();

    [Fact]
    public void SelectAddRemoveShowAndAnalyse_ChangeTheAnalysedSet()
    {
        DocumentSession s = NewSession(out RhinoDoc doc);
        Guid a = doc.Objects.AddPoint(new Point3d(0, 0, 0)), b = doc.Objects.AddPoint(new Point3d(1, 0, 0)), c = doc.Objects.AddPoint(new Point3d(2, 0, 0));

        Run(new SelectObjectsCommand(s), "0 1");
        Assert.Equal(new[] { a, b }, Analysed(s));
        Run(new AddObjectsCommand(s), "1 2");
        Assert.Equal(new[] { a, b, c }, Analysed(s));
        Run(new RemoveObjectsCommand(s), "0");
        Assert.Equal(new[] { b, c }, Analysed(s));

        Run(new ShowObjectsCommand(s), "");
        // ShowObjectsCommand selects the analysed objects in the document.
        Assert.Equal(new[] { b, c }, doc.Objects.GetSelectedObjects(false, false).Select(o => o.Id));

        Run(new SelectObjectsCommand(s), "2");
        Assert.Equal(new[] { c }, Analysed(s));
        Run(new AddObjectsCommand(s), "1");
        // The set is now {c, b}. Deleting c leaves b alone in both the analysed list and
        // mDictionaryObjetos once the analysis runs.
        doc.Objects.Delete(c, true);
        Run(new ObjectAnalysisCommand(s), "");
        Assert.Equal(new[] { b }, Analysed(s));
        Assert.Equal(new[] { b }, s.ObjectAnalysis.mDictionaryObjetos.Keys);
    }

    [Fact]
    public void ObjectAnalysis_MeasuresVolumeAreaLengthAndPoints()
    {
        DocumentSession s = NewSession(out RhinoDoc doc);
        Guid box = doc.Objects.AddBrep(Brep.CreateFromBox(new BoundingBox(0, 0, 0, 2, 3, 4)));
        Guid line = doc.Objects.AddLine(new Line(new Point3d(0, 0, 0), new Point3d(3, 4, 0)));
        Guid cloud = doc.Objects.AddPointCloud(new PointCloud(Enumerable.Range(0, 7).Select(i => new Point3d(i, 0, 0))));

        Run(new AddObjectsCommand(s), "0 1 2");
        Run(new ObjectAnalysisCommand(s), "");

        // The 2 × 3 × 4 box has volume 24 and area 2(6 + 8 + 12) = 52. The line (0,0) to (3,4) has
        // length 5 and degree 1, and the cloud has 7 points.
        Assert.Equal(24, Value(s, box, "Volume"), 9);
        Assert.Equal(52, Value(s, box, "Area"), 9);
        Assert.Equal(5, Value(s, line, "Length"), 9);
        Assert.Equal(1, Value(s, line, "Degree"));
        Assert.Equal(7, Value(s, cloud, "Points"));
    }

    [Fact]
    public void RealTime_MeasuresAgainWhenAnObjectIsReplaced()
    {
        DocumentSession s = NewSession(out RhinoDoc doc);
        Guid line = doc.Objects.AddLine(new Line(new Point3d(0, 0, 0), new Point3d(3, 4, 0)));
        Run(new SelectObjectsCommand(s), "0");

        s.ObjectAnalysis.Start();
        try
        {
            Assert.Equal(5, Value(s, line, "Length"), 9);
            doc.Objects.Replace(line, new LineCurve(new Line(new Point3d(0, 0, 0), new Point3d(6, 8, 0))));
            RhinoApp.RaiseIdle();
            // The new line (0,0) to (6,8) is read as length 10 after RaiseIdle.
            Assert.Equal(10, Value(s, line, "Length"), 9);
        }
        finally
        {
            // Stop runs in finally, so the watcher is turned off even when an assertion fails.
            // AutoUpdate is false afterwards.
            s.ObjectAnalysis.Stop();
        }
        Assert.False(s.ObjectAnalysis.Watcher.AutoUpdate);
    }
}
