// Stand-in for the Rhino host's API (RhinoCommon): written from the plug-in's calls; not the real program.
// Rhino.Display: conduits are called on Redraw, but nothing is drawn (DisplayPipeline calls do nothing).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Versioning;
using Rhino.Geometry;

namespace Rhino.Display
{
    public enum CullFaceMode { DrawFrontAndBack = 0, DrawFrontFaces = 1, DrawBackFaces = 2 }

    public enum PointStyle { Simple, ControlPoint, RoundControlPoint, ActivePoint, RoundActivePoint, X, RoundSimple }

    /// <summary>Colour by hue (fraction 0..1 of the colour wheel), saturation and luminance, each 0..1.</summary>
    public struct ColorHSL
    {
        public ColorHSL(double hue, double saturation, double luminance) : this(1.0, hue, saturation, luminance) { }
        public ColorHSL(double alpha, double hue, double saturation, double luminance) { A = alpha; H = hue; S = saturation; L = luminance; }
        public double A { get; set; }
        public double H { get; set; }
        public double S { get; set; }
        public double L { get; set; }

        public System.Drawing.Color ToArgbColor()
        {
            double h = H - Math.Floor(H), s = Math.Clamp(S, 0, 1), l = Math.Clamp(L, 0, 1);
            double q = l < 0.5 ? l * (1 + s) : l + s - l * s, p = 2 * l - q;
            double Channel(double t)
            {
                t -= Math.Floor(t);
                double c = t < 1.0 / 6 ? p + (q - p) * 6 * t : t < 0.5 ? q : t < 2.0 / 3 ? p + (q - p) * (2.0 / 3 - t) * 6 : p;
                return Math.Round(Math.Clamp(c, 0, 1) * 255);
            }
            return System.Drawing.Color.FromArgb((int)Math.Round(Math.Clamp(A, 0, 1) * 255),
                (int)Channel(h + 1.0 / 3), (int)Channel(h), (int)Channel(h - 1.0 / 3));
        }
    }

    /// <summary>
    /// Draws into views. While Enabled, ViewTable.Redraw calls CalculateBoundingBox, PostDrawObjects and
    /// DrawForeground, in that order. An exception from a conduit is written to the command line, not thrown.
    /// </summary>
    public class DisplayConduit
    {
        private static readonly List<DisplayConduit> enabled = new List<DisplayConduit>();
        private static bool drawing;

        protected DisplayConduit() { }

        public bool Enabled
        {
            get => enabled.Contains(this);
            set { if (value && !enabled.Contains(this)) enabled.Add(this); else if (!value) enabled.Remove(this); }
        }

        protected virtual void CalculateBoundingBox(CalculateBoundingBoxEventArgs e) { }
        protected virtual void PostDrawObjects(DrawEventArgs e) { }
        protected virtual void DrawForeground(DrawEventArgs e) { }

        internal static void DrawAll(RhinoView view)
        {
            if (drawing) return; // a Redraw from inside a conduit does not recurse
            drawing = true;
            try
            {
                foreach (DisplayConduit c in enabled.ToList())
                {
                    try
                    {
                        // The stub runs all three channels for one conduit before moving on to the
                        // next. Rhino's pipeline runs each channel as a separate stage across all
                        // enabled conduits. It calls CalculateBoundingBox on every conduit before
                        // any of them gets PostDrawObjects, and calls DrawForeground last, so code
                        // that depends on cross-conduit ordering behaves differently here.
                        c.CalculateBoundingBox(new CalculateBoundingBoxEventArgs(view));
                        c.PostDrawObjects(new DrawEventArgs(view));
                        c.DrawForeground(new DrawEventArgs(view));
                    }
                    catch (Exception ex)
                    {
                        RhinoApp.WriteLine("Display conduit error: " + ex);
                    }
                }
            }
            finally { drawing = false; }
        }
    }

    public class DrawEventArgs : EventArgs
    {
        internal DrawEventArgs(RhinoView view) { Viewport = view.ActiveViewport; RhinoDoc = view.Document; }
        /// <summary>
        /// Each DrawEventArgs here gets its own new DisplayPipeline that draws nothing. In
        /// RhinoCommon, Display is the pipeline of the view being drawn, so every call on it shows
        /// up in that view.
        /// </summary>
        public DisplayPipeline Display { get; } = new DisplayPipeline();
        public RhinoViewport Viewport { get; }
        public RhinoDoc RhinoDoc { get; }
    }

    public class CalculateBoundingBoxEventArgs : DrawEventArgs
    {
        private BoundingBox box = BoundingBox.Empty;
        internal CalculateBoundingBoxEventArgs(RhinoView view) : base(view) { }
        /// <summary>The union of the boxes included so far.</summary>
        public BoundingBox BoundingBox => box;
        public void IncludeBoundingBox(BoundingBox box) => this.box.Union(box);
    }

    /// <summary>Draw calls are accepted and ignored.</summary>
    public class DisplayPipeline
    {
        internal DisplayPipeline() { }
        public void Draw2dText(string text, System.Drawing.Color color, Point2d screenCoordinate, bool middleJustified, int height) { }
        public void Draw2dText(string text, System.Drawing.Color color, Point3d worldCoordinate, bool middleJustified, int height) { }
        public void DrawCircle(Circle circle, System.Drawing.Color color) { }
        public void DrawCircle(Circle circle, System.Drawing.Color color, int thickness) { }
        public void DrawDot(Point3d worldPosition, string text) { }
        public void DrawDot(Point3d worldPosition, string text, System.Drawing.Color dotColor, System.Drawing.Color textColor) { }
        public void DrawDottedPolyline(IEnumerable<Point3d> points, System.Drawing.Color color, bool close) { }
        public void DrawLine(Line line, System.Drawing.Color color) { }
        public void DrawLine(Line line, System.Drawing.Color color, int thickness) { }
        public void DrawMeshFalseColors(Mesh mesh) { }
        public void DrawMeshWires(Mesh mesh, System.Drawing.Color color) { }
        public void DrawPoint(Point3d point, PointStyle style, int radius, System.Drawing.Color color) { }
        public void DrawPointCloud(PointCloud cloud, int size, System.Drawing.Color color) { }
        public void DrawText(TextEntity text, System.Drawing.Color color) { }
        public void PushCullFaceMode(CullFaceMode mode) { }
        public void PopCullFaceMode() { }
    }

    public class RhinoViewport
    {
        private readonly RhinoDoc doc;
        internal RhinoViewport(RhinoDoc doc) { this.doc = doc; }
        /// <summary>Screen rectangle of the viewport, in pixels.</summary>
        public System.Drawing.Rectangle Bounds { get; set; } = new System.Drawing.Rectangle(0, 0, 1200, 800);
        /// <summary>True when some object is selected (there is something to zoom to).</summary>
        public bool ZoomExtentsSelected() => doc.Objects.GetSelectedObjects(false, false).Any();
    }

    public class RhinoView
    {
        internal RhinoView(RhinoDoc doc) { Document = doc; ActiveViewport = new RhinoViewport(doc); }
        public RhinoDoc Document { get; }
        public RhinoViewport ActiveViewport { get; }

        /// <summary>A blank bitmap the size of the viewport.</summary>
        [SupportedOSPlatform("windows")]
        public System.Drawing.Bitmap CaptureToBitmap() =>
            new System.Drawing.Bitmap(Math.Max(1, ActiveViewport.Bounds.Width), Math.Max(1, ActiveViewport.Bounds.Height));
    }
}
