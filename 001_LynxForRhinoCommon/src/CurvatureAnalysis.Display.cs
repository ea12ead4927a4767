/*
 * Turns the tracked document objects into per-face curvature data and shows it in the viewports
 * while the command waits for Enter. RunAnalysis gathers Breps, either directly or from exploded
 * block instances, where extrusions are converted. It meshes each face and samples Gaussian and
 * mean curvature at every mesh face. It then sets the bounds, legend, label step and false colors,
 * and finally enables the conduits chosen by the panel checkboxes. The conduits read the owner's
 * brepAnalyses, boundingBox, step fields and DecimalPlaces on every redraw, so each MeshPatch list
 * must stay index-aligned with its mesh faces. The filter resets rebuild the visibility masks, and
 * the Add methods copy the current state into document objects.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

internal partial class CurvatureAnalysis
{

    #region Publics

    /// <summary>
    /// Conduit output only changes on a redraw, so a change to a range, step or conduit flag is not
    /// visible until this runs.
    /// </summary>
    public void RedrawView()
    {
        State.Document.Views.Redraw();
    }

    /// <summary>
    /// Rebuilds every Gaussian mask from the current GaussianRange and recomputes the label step
    /// from the number of faces left visible; any exception is swallowed after a console message,
    /// which can leave some patches filtered and others not.
    /// </summary>
    public void ResetGaussianFilter()
    {

        try
        {

            // The count must start at zero because IsInGaussianRange adds one for each in-range
            // face while the masks rebuild, so after the loop it equals the visible faces across
            // all Breps.
            gaussianVisibleCount = 0; gaussianStep = 1;
            foreach (BrepAnalysis item in brepAnalyses)
                item.ApplyGaussianFilter();

            // Must follow the loop, since the step is derived from the freshly counted visible
            // faces.
            UpdateGaussianStep();

        }
        catch
        {
            Rhino.RhinoApp.WriteLine("Lynx4D:: Error in lyCurvatureAnalysis command.");
        }

    }

    /// <summary>
    /// Mean counterpart of ResetGaussianFilter: zeroes the counter, lets IsInMeanRange recount
    /// visible faces while each mask is rebuilt, then recomputes meanStep.
    /// </summary>
    public void ResetMeanFilter()
    {

        try
        {

            meanVisibleCount = 0; meanStep = 1;
            foreach (BrepAnalysis item in brepAnalyses)
                item.ApplyMeanFilter();

            UpdateMeanStep();

        }
        catch
        {
            Rhino.RhinoApp.WriteLine("Lynx4D:: Error in lyCurvatureAnalysis command.");
        }

    }

    /// <summary>
    /// Returns true once the analysis has been shown and the user has pressed Enter, and false when
    /// there is nothing to analyze or any step throws. The conduits exist and draw only during the
    /// blocking prompt; afterwards they are switched off again.
    /// </summary>
    public bool RunAnalysis()
    {

        try
        {

            Rhino.RhinoApp.WriteLine("Lynx4D:: processing...");

            State.Document.Objects.UnselectAll();

            foreach (TrackedObject trackedObject in trackedObjects)
            {

                Rhino.DocObjects.ObjRef objRef = new Rhino.DocObjects.ObjRef(trackedObject.ObjectId);

                if (objRef is null) continue;

                // When the object yields no Brep, only block instances are explored further; every
                // other object type is skipped.
                Rhino.Geometry.Brep brep = objRef.Brep();

                if (brep is not null)
                {
                    AddBrep(brep, trackedObject.ObjectId);
                }
                else
                {

                    if (objRef.Object() is not Rhino.DocObjects.InstanceObject instance)
                        continue;


                    // Of the exploded pieces, Breps are added as they are, extrusions are
                    // converted with ToBrep, and anything else is ignored. Each piece is keyed to
                    // the instance's id, so hiding and showing act on the whole instance.
                    foreach (Rhino.Geometry.GeometryBase geometry in InstanceExploder.ExplodeInstance(instance))
                    {

                        if (geometry is Rhino.Geometry.Brep brp)
                        {
                            AddBrep(brp, trackedObject.ObjectId);
                            continue;
                        }

                        if (geometry is not Rhino.Geometry.Extrusion extrusion) continue;

                        AddBrep(extrusion.ToBrep(), trackedObject.ObjectId);

                    }

                }

            }

            // An empty list means no conduits were created, which the null check in
            // DisableAllConduits depends on later.
            if (brepAnalyses.Count <= 0)
            {
                Rhino.RhinoApp.WriteLine("Lynx4D:: lyCurvatureAnalysis command cancelled. There aren't Breps, Surfaces, Polysurfaces and/or Extrusions to analyze. Help: lySelObjects command.");
                return false;
            }

            // Bounds must come before the legend, which displays min, mid and max, and before
            // ApplyFalseColors, whose color mapping reads the min and span. If no Brep produced
            // patches, the value lists are empty, Min throws, and control goes to the catch block.
            ComputeGaussianBounds();
            ComputeMeanBounds();
            UpdateGaussianLegend();
            UpdateMeanLegend();

            // At this point every sampled face was counted once by ComputeCurvature, so the steps
            // reflect the full face count; for example, 2,600 faces give a step of 3.
            UpdateGaussianStep();
            UpdateMeanStep();


            LynxForRhinoCommon.Views.LynxForRhinoCommonView.AnalisisCurvatura_Comun_Redondeo.Alnovia_Value = 3;

            // Colors are computed only now because they depend on the bounds set just above.
            foreach (BrepAnalysis item in brepAnalyses)
                item.ApplyFalseColors();

            // The box covers all document objects and is captured once. Each conduit adds it in
            // CalculateBoundingBox so the view's clipping range takes in what they draw.
            boundingBox = State.Document.Objects.BoundingBox;

            // Fresh conduits are built on each run, each holding a reference to this analysis so
            // it can read the shared lists and fields while drawing.
            titleConduit = new TitleConduit();
            meshConduit = new MeshConduit(this);
            wireConduit = new WireConduit(this);
            pointConduit = new PointConduit(this);
            textConduit = new TextConduit(this);
            coloredTextConduit = new ColoredTextConduit(this);
            dotConduit = new DotConduit(this);
            coloredDotConduit = new ColoredDotConduit(this);


            titleConduit.Enabled = true;
            // The mesh, wire and point layers each follow their own checkbox; the null-forgiving
            // operator assumes the checkboxes are never in the indeterminate state.
            meshConduit.Enabled = LynxForRhinoCommon.Views.LynxForRhinoCommonView.AnalisisCurvatura_Comun_VisibilidadConducto_ColoresFalsosDeMalla.IsChecked!.Value;
            wireConduit.Enabled = LynxForRhinoCommon.Views.LynxForRhinoCommonView.AnalisisCurvatura_Comun_VisibilidadConducto_AlambreDeMalla.IsChecked!.Value;
            pointConduit.Enabled = LynxForRhinoCommon.Views.LynxForRhinoCommonView.AnalisisCurvatura_Comun_VisibilidadConducto_PuntoColor.IsChecked!.Value;

            // At most one of the four value conduits is enabled: the type checkbox chooses screen
            // text or dots, and the color checkbox chooses black or curvature-colored output.
            if (LynxForRhinoCommon.Views.LynxForRhinoCommonView.AnalisisCurvatura_Comun_Conducto_Valores_EstaHabilitado.IsChecked!.Value)
            {

                if (LynxForRhinoCommon.Views.LynxForRhinoCommonView.AnalisisCurvatura_Comun_Conducto_Valores_Tipo_Text.IsChecked!.Value)
                {
                    if (LynxForRhinoCommon.Views.LynxForRhinoCommonView.AnalisisCurvatura_Comun_Conducto_Valores_Color_Negro.IsChecked!.Value)
                    {
                        textConduit.Enabled = true;
                    }
                    else
                    {
                        coloredTextConduit.Enabled = true;
                    }
                }
                else
                {
                    if (LynxForRhinoCommon.Views.LynxForRhinoCommonView.AnalisisCurvatura_Comun_Conducto_Valores_Color_Negro.IsChecked!.Value)
                    {
                        dotConduit.Enabled = true;
                    }
                    else
                    {
                        coloredDotConduit.Enabled = true;
                    }
                }
            }

            State.Document.Views.Redraw();
            // The control panel is usable only while the prompt below is waiting, so its toggles
            // and filters act on live conduits.
            LynxForRhinoCommon.Views.LynxForRhinoCommonView.AnalisisCurvatura_PanelControles.IsEnabled = true;

            string sEscribe = string.Empty;

            // Blocks until the user presses Enter; the typed string is not used. While it waits,
            // panel actions can change the ranges, steps and enabled conduits.
            Rhino.Input.RhinoGet.GetString("Lynx4D:: lyCurvatureAnalysis command enabled. Press <Enter> to continue", true, ref sEscribe);

            LynxForRhinoCommon.Views.LynxForRhinoCommonView.AnalisisCurvatura_PanelControles.IsEnabled = false;

            DisableAllConduits();

            // Makes the tracked objects visible again in case AddBrep hid them.
            foreach (TrackedObject trackedObject in trackedObjects)
                State.Document.Objects.Show(trackedObject.ObjectId, false);

            State.Document.Views.Redraw();

            return true;

        }
        catch
        {
            // The cleanup mirrors the normal exit, so a failure does not leave conduits drawing or
            // the panel enabled.
            DisableAllConduits();
            ShowSelectedObjects();
            LynxForRhinoCommon.Views.LynxForRhinoCommonView.AnalisisCurvatura_PanelControles.IsEnabled = false;
            Rhino.RhinoApp.WriteLine("Lynx4D:: Error in lyCurvatureAnalysis command.");
            return false;
        }

    }

    /// <summary>
    /// Adds each patch's base mesh to the document, with one new group per analyzed Brep. Each
    /// group name carries the current group count as a suffix, so with four groups already present
    /// the next name ends in _4.
    /// </summary>
    public void AddBaseMeshes()
    {

        foreach (BrepAnalysis item in brepAnalyses)
        {

            int intGroup;
            intGroup = State.Document.Groups.Add("Lynx_CurvatureAnalysis_Mesh_" + State.Document.Groups.Count);

            foreach (MeshPatch value in item.patches)
            {
                Guid guid = State.Document.Objects.Add(value.BaseMesh);
                State.Document.Groups.AddToGroup(intGroup, guid);
            }

        }

    }

    /// <summary>
    /// Bakes the Gaussian false-color meshes. After a filter these are the masked versions, because
    /// ApplyGaussianMask replaces GaussianFalseColorMesh.
    /// </summary>
    public void AddGaussianFalseColorMeshes()
    {

        foreach (BrepAnalysis item in brepAnalyses)
        {

            int intGroup;
            intGroup = State.Document.Groups.Add("Lynx_CurvatureAnalysis_Gaussian_MeshFalseColors_" + State.Document.Groups.Count);

            foreach (MeshPatch value in item.patches)
            {
                Guid guid = State.Document.Objects.Add(value.GaussianFalseColorMesh);
                State.Document.Groups.AddToGroup(intGroup, guid);
            }

        }

    }

    /// <summary>
    /// Mean counterpart of AddGaussianFalseColorMeshes, with the same per-Brep grouping.
    /// </summary>
    public void AddMeanFalseColorMeshes()
    {

        foreach (BrepAnalysis item in brepAnalyses)
        {

            int intGroup;
            intGroup = State.Document.Groups.Add("Lynx_CurvatureAnalysis_Main_MeshFalseColors_" + State.Document.Groups.Count);

            foreach (MeshPatch value in item.patches)
            {
                Guid guid = State.Document.Objects.Add(value.MeanFalseColorMesh);
                State.Document.Groups.AddToGroup(intGroup, guid);
            }

        }

    }

    /// <summary>
    /// Builds one point cloud per Brep from every visible face and ignores the label step. Points
    /// use the unmasked colors and are placed on the surface rather than at the face centers. The
    /// clouds are not grouped.
    /// </summary>
    public void AddGaussianPointClouds()
    {

        foreach (BrepAnalysis item in brepAnalyses)
        {

            Rhino.Geometry.PointCloud cloud = new Rhino.Geometry.PointCloud();

            foreach (MeshPatch value in item.patches)
            {
                // FaceCenters, GaussianVisible, SurfacePoints and GaussianColors are filled in
                // step, so a single index addresses the same face in all four lists.
                for (int i = 0; i < value.FaceCenters.Count; i++)
                    if (value.GaussianVisible[i])
                        cloud.Add(value.SurfacePoints[i], value.GaussianColors[i]);
            }

            State.Document.Objects.Add(cloud);

        }

    }

    public void AddMeanPointClouds()
    {

        foreach (BrepAnalysis item in brepAnalyses)
        {

            Rhino.Geometry.PointCloud cloud = new Rhino.Geometry.PointCloud();

            foreach (MeshPatch value in item.patches)
            {
                for (int i = 0; i < value.FaceCenters.Count; i++)
                    if (value.MeanVisible[i])
                        cloud.Add(value.SurfacePoints[i], value.MeanColors[i]);
            }

            State.Document.Objects.Add(cloud);

        }


    }

    /// <summary>
    /// Adds a text dot for every gaussianStep-th face, starting again at face 0 in each patch. With
    /// a step of 3, faces 0, 3, 6 and so on are sampled, and only those that are currently visible
    /// get a dot.
    /// </summary>
    public void AddGaussianTextDots()
    {

        foreach (BrepAnalysis item in brepAnalyses)
        {

            int intGroup;
            intGroup = State.Document.Groups.Add("Lynx_CurvatureAnalysis_Gaussian_Values_" + State.Document.Groups.Count);

            foreach (MeshPatch value in item.patches)
                for (int i = 0; i < value.FaceCenters.Count; i += gaussianStep)
                    if (value.GaussianVisible[i])
                    {
                        // The label is the curvature rounded to DecimalPlaces, so with 3 places a
                        // value of 0.012345 reads 0.012.
                        Guid guid = State.Document.Objects.AddTextDot(text: Math.Round(value.GaussianValues[i], DecimalPlaces).ToString(), location: value.SurfacePoints[i]);
                        State.Document.Groups.AddToGroup(intGroup, guid);
                    }

        }

    }

    /// <summary>
    /// Same sampling as AddGaussianTextDots, but each dot takes its face's unmasked curvature color
    /// through its object attributes.
    /// </summary>
    public void AddGaussianColoredTextDots()
    {

        foreach (BrepAnalysis item in brepAnalyses)
        {

            int intGroup;
            intGroup = State.Document.Groups.Add("Lynx_CurvatureAnalysis_Gaussian_Values_" + State.Document.Groups.Count);

            foreach (MeshPatch value in item.patches)
                for (int i = 0; i < value.FaceCenters.Count; i += gaussianStep)
                    if (value.GaussianVisible[i])
                    {

                        Rhino.DocObjects.ObjectAttributes objectAttributes = new Rhino.DocObjects.ObjectAttributes();
                        objectAttributes.ObjectColor = value.GaussianColors[i];
                        // Without ColorFromObject the dot would take its color from its layer and
                        // ignore ObjectColor.
                        objectAttributes.ColorSource = Rhino.DocObjects.ObjectColorSource.ColorFromObject;
                        Guid guid = State.Document.Objects.AddTextDot(text: Math.Round(value.GaussianValues[i], DecimalPlaces).ToString(), location: value.SurfacePoints[i], attributes: objectAttributes);
                        State.Document.Groups.AddToGroup(intGroup, guid);
                    }

        }

    }

    /// <summary>
    /// Mean counterpart of AddGaussianTextDots, sampled with meanStep.
    /// </summary>
    public void AddMeanTextDots()
    {

        foreach (BrepAnalysis item in brepAnalyses)
        {

            int intGroup;
            intGroup = State.Document.Groups.Add("Lynx_CurvatureAnalysis_Main_Values_" + State.Document.Groups.Count);

            foreach (MeshPatch value in item.patches)
                for (int i = 0; i < value.FaceCenters.Count; i += meanStep)
                    if (value.MeanVisible[i])
                    {
                        Guid guid = State.Document.Objects.AddTextDot(text: Math.Round(value.MeanValues[i], DecimalPlaces).ToString(), location: value.SurfacePoints[i]);
                        State.Document.Groups.AddToGroup(intGroup, guid);
                    }

        }

    }

    /// <summary>
    /// Mean counterpart of AddGaussianColoredTextDots, sampled with meanStep.
    /// </summary>
    public void AddMeanColoredTextDots()
    {

        foreach (BrepAnalysis item in brepAnalyses)
        {

            int intGroup;
            intGroup = State.Document.Groups.Add("Lynx_CurvatureAnalysis_Main_Values_" + State.Document.Groups.Count);

            foreach (MeshPatch value in item.patches)
                for (int i = 0; i < value.FaceCenters.Count; i += meanStep)
                    if (value.MeanVisible[i])
                    {

                        Rhino.DocObjects.ObjectAttributes objectAttributes = new Rhino.DocObjects.ObjectAttributes();
                        objectAttributes.ObjectColor = value.MeanColors[i];
                        objectAttributes.ColorSource = Rhino.DocObjects.ObjectColorSource.ColorFromObject;
                        Guid guid = State.Document.Objects.AddTextDot(text: Math.Round(value.MeanValues[i], DecimalPlaces).ToString(), location: value.SurfacePoints[i], attributes: objectAttributes);
                        State.Document.Groups.AddToGroup(intGroup, guid);
                    }

        }

    }

    #endregion

    /// <summary>
    /// Switches off all eight conduits; this is used by SwitchOff and by both exits of RunAnalysis.
    /// </summary>
    public void DisableAllConduits()
    {

        // A run that stopped before its conduits were made has none to switch off.
        if (titleConduit is null) return;
        titleConduit.Enabled = false;
        meshConduit.Enabled = false;
        wireConduit.Enabled = false;
        pointConduit.Enabled = false;
        textConduit.Enabled = false;
        coloredTextConduit.Enabled = false;
        dotConduit.Enabled = false;
        coloredDotConduit.Enabled = false;

    }

    /// <summary>
    /// This method and the other single-conduit toggles below assume RunAnalysis has already
    /// created the conduits; called earlier, they throw NullReferenceException.
    /// </summary>
    public void EnableTitle()
    {
        titleConduit.Enabled = true;
    }

    public void DisableTitle()
    {
        titleConduit.Enabled = false;
    }

    /// <summary>
    /// Despite the name, this shows all tracked objects, reversing the hiding done by AddBrep or
    /// HideSelectedObjects.
    /// </summary>
    public void ShowSelectedObjects()
    {

        foreach (TrackedObject trackedObject in trackedObjects)
            State.Document.Objects.Show(trackedObject.ObjectId, false);

    }
    public void HideSelectedObjects()
    {

        foreach (TrackedObject trackedObject in trackedObjects)
            State.Document.Objects.Hide(trackedObject.ObjectId, false);
    }

    public void EnableFalseColorMesh()
    {
        meshConduit.Enabled = true;
    }

    public void DisableFalseColorMesh()
    {
        meshConduit.Enabled = false;
    }

    public void EnableWires()
    {
        wireConduit.Enabled = true;
    }

    public void DisableWires()
    {
        wireConduit.Enabled = false;
    }

    public void EnablePoints()
    {
        pointConduit.Enabled = true;
    }

    public void DisablePoints()
    {
        pointConduit.Enabled = false;
    }


    /// <summary>
    /// The four value conduits are treated as exclusive. Each Show method below enables exactly one
    /// of them and disables the other three; this method disables all four.
    /// </summary>
    public void HideValueDisplays()
    {
        textConduit.Enabled = false;
        coloredTextConduit.Enabled = false;
        dotConduit.Enabled = false;
        coloredDotConduit.Enabled = false;
    }

    public void ShowBlackValues()
    {
        textConduit.Enabled = true;
        coloredTextConduit.Enabled = false;
        dotConduit.Enabled = false;
        coloredDotConduit.Enabled = false;
    }

    public void ShowColoredValues()
    {
        textConduit.Enabled = false;
        coloredTextConduit.Enabled = true;
        dotConduit.Enabled = false;
        coloredDotConduit.Enabled = false;
    }

    public void ShowBlackDots()
    {
        textConduit.Enabled = false;
        coloredTextConduit.Enabled = false;
        dotConduit.Enabled = true;
        coloredDotConduit.Enabled = false;
    }

    public void ShowColoredDots()
    {
        textConduit.Enabled = false;
        coloredTextConduit.Enabled = false;
        dotConduit.Enabled = false;
        coloredDotConduit.Enabled = true;
    }

    /// <summary>
    /// Hides the source object when the objects checkbox is off. An instance that explodes into
    /// several Breps is hidden once per piece. The result of CreateMeshes is ignored, so a Brep
    /// that failed to mesh is still added, with no patches.
    /// </summary>
    private void AddBrep(Rhino.Geometry.Brep brep, Guid guid)
    {

        if (!LynxForRhinoCommon.Views.LynxForRhinoCommonView.AnalisisCurvatura_Comun_VisibilidadConducto_Objetos.IsChecked!.Value)
            State.Document.Objects.Hide(guid, false);

        BrepAnalysis analysis = new BrepAnalysis(this)
        {
            Brep = brep,
        };
        analysis.CreateMeshes();

        brepAnalyses.Add(analysis);
    }

    #region Internal Classes

    /// <summary>
    /// Draws a fixed screen-space caption 10 pixels in from the viewport's left edge and 40 pixels
    /// down from its top. Its empty CalculateBoundingBox adds nothing to the scene extents.
    /// </summary>
    private class TitleConduit : Rhino.Display.DisplayConduit
    {
        protected override void CalculateBoundingBox(Rhino.Display.CalculateBoundingBoxEventArgs e)
        {
        }

        protected override void PostDrawObjects(Rhino.Display.DrawEventArgs e)
        {
            System.Drawing.Rectangle rectangle = e.Viewport.Bounds;
            double left = rectangle.Left + 10;
            double top = rectangle.Top;
            Rhino.Geometry.Point2d point = new Rhino.Geometry.Point2d(left, top + 40.0);

            e.Display.Draw2dText("Curvature Analysis", DisplayStyles.SelectedColor, point, false, 16);
        }

    }

    /// <summary>
    /// Draws either the Gaussian or the mean false-color meshes. Gaussian is used only when its
    /// checkbox is exactly true; an unchecked or null state shows mean.
    /// </summary>
    private class MeshConduit : Rhino.Display.DisplayConduit
    {

        private CurvatureAnalysis owner;

        public MeshConduit(CurvatureAnalysis value)
        {
            owner = value;
        }

        protected override void CalculateBoundingBox(Rhino.Display.CalculateBoundingBoxEventArgs e)
        {

            e.IncludeBoundingBox(owner.boundingBox);

        }

        protected override void PostDrawObjects(Rhino.Display.DrawEventArgs e)
        {

            // Both sides of each face are drawn. The pushed cull mode must be popped at the end,
            // or every later drawing in the pipeline would inherit it.
            e.Display.PushCullFaceMode(Rhino.Display.CullFaceMode.DrawFrontAndBack);

            if (LynxForRhinoCommon.Views.LynxForRhinoCommonView.AnalisisCurvatura_Comun_Tipo_CurvaturaGaussiana.IsChecked == true)
            {

                foreach (BrepAnalysis item in owner.brepAnalyses)
                    foreach (MeshPatch value in item.patches)
                        e.Display.DrawMeshFalseColors(value.GaussianFalseColorMesh);

            }
            else
            {

                foreach (BrepAnalysis item in owner.brepAnalyses)
                    foreach (MeshPatch value in item.patches)
                        e.Display.DrawMeshFalseColors(value.MeanFalseColorMesh);

            }

            e.Display.PopCullFaceMode();

        }

    }

    /// <summary>
    /// Overlays the base mesh edges in black on every patch. The curvature type plays no part here.
    /// </summary>
    private class WireConduit : Rhino.Display.DisplayConduit
    {

        private CurvatureAnalysis owner;

        public WireConduit(CurvatureAnalysis value)
        {
            owner = value;
        }

        protected override void CalculateBoundingBox(Rhino.Display.CalculateBoundingBoxEventArgs e)
        {
            e.IncludeBoundingBox(owner.boundingBox);
        }

        protected override void PostDrawObjects(Rhino.Display.DrawEventArgs e)
        {

            foreach (BrepAnalysis item in owner.brepAnalyses)
                foreach (MeshPatch value in item.patches)
                    e.Display.DrawMeshWires(value.BaseMesh, System.Drawing.Color.Black);

        }

    }

    /// <summary>
    /// Draws a 2-pixel point at each visible face's surface point in its unmasked color. Every face
    /// is drawn, without step sampling.
    /// </summary>
    private class PointConduit : Rhino.Display.DisplayConduit
    {

        private CurvatureAnalysis owner;

        public PointConduit(CurvatureAnalysis value)
        {
            owner = value;
        }

        protected override void CalculateBoundingBox(Rhino.Display.CalculateBoundingBoxEventArgs e)
        {

            e.IncludeBoundingBox(owner.boundingBox);

        }

        protected override void PostDrawObjects(Rhino.Display.DrawEventArgs e)
        {

            if (LynxForRhinoCommon.Views.LynxForRhinoCommonView.AnalisisCurvatura_Comun_Tipo_CurvaturaGaussiana.IsChecked == true)
            {

                foreach (BrepAnalysis item in owner.brepAnalyses)
                    foreach (MeshPatch value in item.patches)
                        for (int i = 0; i < value.FaceCenters.Count; i++)
                            if (value.GaussianVisible[i])
                                e.Display.DrawPoint(value.SurfacePoints[i], Rhino.Display.PointStyle.Simple, 2, value.GaussianColors[i]);

            }
            else
            {

                foreach (BrepAnalysis item in owner.brepAnalyses)
                    foreach (MeshPatch value in item.patches)
                        for (int i = 0; i < value.FaceCenters.Count; i++)
                            if (value.MeanVisible[i])
                                e.Display.DrawPoint(value.SurfacePoints[i], Rhino.Display.PointStyle.Simple, 2, value.MeanColors[i]);

            }

        }

    }

    /// <summary>
    /// Draws black, centered, size-12 screen text at every step-th visible surface point. The step
    /// and decimal places are read from the owner on each redraw, so changes appear after a redraw.
    /// </summary>
    private class TextConduit : Rhino.Display.DisplayConduit
    {

        private CurvatureAnalysis owner;

        public TextConduit(CurvatureAnalysis value)
        {
            owner = value;
        }

        protected override void CalculateBoundingBox(Rhino.Display.CalculateBoundingBoxEventArgs e)
        {
            e.IncludeBoundingBox(owner.boundingBox);
        }

        protected override void PostDrawObjects(Rhino.Display.DrawEventArgs e)
        {

            if (LynxForRhinoCommon.Views.LynxForRhinoCommonView.AnalisisCurvatura_Comun_Tipo_CurvaturaGaussiana.IsChecked == true)
            {

                foreach (BrepAnalysis item in owner.brepAnalyses)
                    foreach (MeshPatch value in item.patches)
                        for (int i = 0; i < value.FaceCenters.Count; i += owner.gaussianStep)
                            if (value.GaussianVisible[i])
                                e.Display.Draw2dText(Math.Round(value.GaussianValues[i], owner.DecimalPlaces).ToString(), Color.Black, value.SurfacePoints[i], true, 12);

            }
            else
            {

                foreach (BrepAnalysis item in owner.brepAnalyses)
                    foreach (MeshPatch value in item.patches)
                        for (int i = 0; i < value.FaceCenters.Count; i += owner.meanStep)
                            if (value.MeanVisible[i])
                                e.Display.Draw2dText(Math.Round(value.MeanValues[i], owner.DecimalPlaces).ToString(), Color.Black, value.SurfacePoints[i], true, 12);
            }

        }

    }

    /// <summary>
    /// Same sampling and layout as TextConduit, but each label is drawn in its face's unmasked
    /// curvature color.
    /// </summary>
    private class ColoredTextConduit : Rhino.Display.DisplayConduit
    {

        private CurvatureAnalysis owner;

        public ColoredTextConduit(CurvatureAnalysis value)
        {
            owner = value;
        }

        protected override void CalculateBoundingBox(Rhino.Display.CalculateBoundingBoxEventArgs e)
        {
            e.IncludeBoundingBox(owner.boundingBox);
        }

        protected override void PostDrawObjects(Rhino.Display.DrawEventArgs e)
        {

            if (LynxForRhinoCommon.Views.LynxForRhinoCommonView.AnalisisCurvatura_Comun_Tipo_CurvaturaGaussiana.IsChecked == true)
            {

                foreach (BrepAnalysis item in owner.brepAnalyses)
                    foreach (MeshPatch value in item.patches)
                        for (int i = 0; i < value.FaceCenters.Count; i += owner.gaussianStep)
                            if (value.GaussianVisible[i])
                                e.Display.Draw2dText(Math.Round(value.GaussianValues[i], owner.DecimalPlaces).ToString(), value.GaussianColors[i], value.SurfacePoints[i], true, 12);

            }
            else
            {

                foreach (BrepAnalysis item in owner.brepAnalyses)
                    foreach (MeshPatch value in item.patches)
                        for (int i = 0; i < value.FaceCenters.Count; i += owner.meanStep)
                            if (value.MeanVisible[i])
                                e.Display.Draw2dText(Math.Round(value.MeanValues[i], owner.DecimalPlaces).ToString(), value.MeanColors[i], value.SurfacePoints[i], true, 12);

            }
        }

    }

    /// <summary>
    /// Draws the rounded values as dots in the display's default dot colors, sampled by the current
    /// step.
    /// </summary>
    private class DotConduit : Rhino.Display.DisplayConduit
    {

        private CurvatureAnalysis owner;

        public DotConduit(CurvatureAnalysis value)
        {
            owner = value;
        }

        protected override void CalculateBoundingBox(Rhino.Display.CalculateBoundingBoxEventArgs e)
        {
            e.IncludeBoundingBox(owner.boundingBox);
        }

        protected override void PostDrawObjects(Rhino.Display.DrawEventArgs e)
        {

            if (LynxForRhinoCommon.Views.LynxForRhinoCommonView.AnalisisCurvatura_Comun_Tipo_CurvaturaGaussiana.IsChecked == true)
            {

                foreach (BrepAnalysis item in owner.brepAnalyses)
                    foreach (MeshPatch value in item.patches)
                        for (int i = 0; i < value.FaceCenters.Count; i += owner.gaussianStep)
                            if (value.GaussianVisible[i])
                                e.Display.DrawDot(value.SurfacePoints[i], Math.Round(value.GaussianValues[i], owner.DecimalPlaces).ToString());

            }
            else
            {

                foreach (BrepAnalysis item in owner.brepAnalyses)
                    foreach (MeshPatch value in item.patches)
                        for (int i = 0; i < value.FaceCenters.Count; i += owner.meanStep)
                            if (value.MeanVisible[i])
                                e.Display.DrawDot(value.SurfacePoints[i], Math.Round(value.MeanValues[i], owner.DecimalPlaces).ToString());

            }

        }
    }

    /// <summary>
    /// Draws dots filled with each face's unmasked curvature color and with black text, sampled by
    /// the current step.
    /// </summary>
    private class ColoredDotConduit : Rhino.Display.DisplayConduit
    {

        private CurvatureAnalysis owner;

        public ColoredDotConduit(CurvatureAnalysis value)
        {
            owner = value;
        }

        protected override void CalculateBoundingBox(Rhino.Display.CalculateBoundingBoxEventArgs e)
        {
            e.IncludeBoundingBox(owner.boundingBox);
        }

        protected override void PostDrawObjects(Rhino.Display.DrawEventArgs e)
        {

            if (LynxForRhinoCommon.Views.LynxForRhinoCommonView.AnalisisCurvatura_Comun_Tipo_CurvaturaGaussiana.IsChecked == true)
            {

                foreach (BrepAnalysis item in owner.brepAnalyses)
                    foreach (MeshPatch value in item.patches)
                        for (int i = 0; i < value.FaceCenters.Count; i += owner.gaussianStep)
                            if (value.GaussianVisible[i])
                                e.Display.DrawDot(value.SurfacePoints[i], Math.Round(value.GaussianValues[i], owner.DecimalPlaces).ToString(), value.GaussianColors[i], Color.Black);

            }
            else
            {

                foreach (BrepAnalysis item in owner.brepAnalyses)
                    foreach (MeshPatch value in item.patches)
                        for (int i = 0; i < value.FaceCenters.Count; i += owner.meanStep)
                            if (value.MeanVisible[i])
                                e.Display.DrawDot(value.SurfacePoints[i], Math.Round(value.MeanValues[i], owner.DecimalPlaces).ToString(), value.MeanColors[i], Color.Black);

            }

        }

    }

    /// <summary>
    /// Holds one Brep and one MeshPatch per Brep face, and passes color and filter requests on to
    /// every patch.
    /// </summary>
    private class BrepAnalysis
    {

        private CurvatureAnalysis owner;

        private Rhino.Geometry.Brep brep;

        public BrepAnalysis(CurvatureAnalysis value)
        {
            owner = value;
        }

        public Rhino.Geometry.Brep Brep { get => brep; set => brep = value; }
        public List<MeshPatch> patches = new List<MeshPatch>();
        /// <summary>
        /// Meshes the Brep with the preview settings. It succeeds only when there is exactly one
        /// mesh per face, so that face i pairs with mesh i; otherwise it returns false and builds
        /// no patches. A null mesh array also fails here, since an int never equals null.
        /// </summary>
        public bool CreateMeshes()
        {

            if (Brep is null)
                return false;

            Rhino.Geometry.Collections.BrepFaceList faces = Brep.Faces;

            if (faces.Count == 0) return false;

            Rhino.Geometry.Mesh[] meshes = Rhino.Geometry.Mesh.CreateFromBrep(Brep, PreviewMeshSettings.MeshParameters);

            if (faces.Count != meshes?.Count())
                return false;

            for (int i = 0; i < faces.Count; i++)
            {

                // Curvature is sampled on the face's underlying surface, which is matched to each
                // mesh face by closest point.
                Rhino.Geometry.Surface surface = faces[i].UnderlyingSurface();
                Rhino.Geometry.Mesh mesh = meshes[i];

                MeshPatch item = new MeshPatch(owner)
                {
                    Surface = surface,
                    BaseMesh = mesh,
                };
                item.ComputeCurvature();
                patches.Add(item);

            }

            return true;

        }
        public void ApplyFalseColors()
        {

            foreach (MeshPatch item in patches)
                item.ComputeFalseColors();

        }

        public void ApplyGaussianFilter()
        {

            foreach (MeshPatch item in patches)
                item.ApplyGaussianMask();

        }

        public void ApplyMeanFilter()
        {

            foreach (MeshPatch item in patches)
                item.ApplyMeanMask();

        }
    }

    /// <summary>
    /// Per-face data for one Brep face. Every list is indexed by the base mesh face index, so every
    /// list must keep one entry per mesh face.
    /// </summary>
    private class MeshPatch
    {

        private CurvatureAnalysis owner;

        private Rhino.Geometry.Surface surface;
        private Rhino.Geometry.Mesh baseMesh;
        private Rhino.Geometry.Mesh gaussianFalseColorMesh;
        private Rhino.Geometry.Mesh meanFalseColorMesh;

        private List<Rhino.Geometry.Point3d> faceCenters = new List<Rhino.Geometry.Point3d>();
        private List<Rhino.Geometry.Point3d> surfacePoints = new List<Rhino.Geometry.Point3d>();


        private List<double> gaussianValues = new List<double>();
        private List<double> meanValues = new List<double>();


        private List<bool> gaussianVisible = new List<bool>();
        private List<bool> meanVisible = new List<bool>();

        private List<Color> gaussianColors = new List<Color>();
        private List<Color> meanColors = new List<Color>();
        private List<Color> gaussianMaskedColors = new List<Color>();
        private List<Color> meanMaskedColors = new List<Color>();


        public MeshPatch(CurvatureAnalysis value)
        {
            owner = value;
        }

        public Rhino.Geometry.Surface Surface { get => surface; set => surface = value; }
        public Rhino.Geometry.Mesh BaseMesh { get => baseMesh; set => baseMesh = value; }
        public Rhino.Geometry.Mesh GaussianFalseColorMesh { get => gaussianFalseColorMesh; set => gaussianFalseColorMesh = value; }
        public Rhino.Geometry.Mesh MeanFalseColorMesh { get => meanFalseColorMesh; set => meanFalseColorMesh = value; }
        public List<Rhino.Geometry.Point3d> FaceCenters { get => faceCenters; set => faceCenters = value; }
        public List<Rhino.Geometry.Point3d> SurfacePoints { get => surfacePoints; set => surfacePoints = value; }
        public List<double> GaussianValues { get => gaussianValues; set => gaussianValues = value; }
        public List<double> MeanValues { get => meanValues; set => meanValues = value; }
        public List<bool> GaussianVisible { get => gaussianVisible; set => gaussianVisible = value; }
        public List<bool> MeanVisible { get => meanVisible; set => meanVisible = value; }
        public List<Color> GaussianColors { get => gaussianColors; set => gaussianColors = value; }
        public List<Color> MeanColors { get => meanColors; set => meanColors = value; }
        public List<Color> GaussianMaskedColors { get => gaussianMaskedColors; set => gaussianMaskedColors = value; }
        public List<Color> MeanMaskedColors { get => meanMaskedColors; set => meanMaskedColors = value; }

        /// <summary>
        /// For each mesh face, finds the closest (u, v) on the surface to the face center and
        /// samples curvature there, rounding to 15 decimal places. The values are stored both
        /// locally and in the owner's global lists, and the owner's visible counts go up by one per
        /// face. Each call appends, so calling it twice would duplicate every entry.
        /// </summary>
        public bool ComputeCurvature()
        {

            for (int i = 0; i < BaseMesh.Faces.Count; i++)
            {

                Rhino.Geometry.MeshFace face = BaseMesh.Faces[i];
                Rhino.Geometry.Point3d point = BaseMesh.Faces.GetFaceCenter(i);

                this.FaceCenters.Add(point);

                Surface.ClosestPoint(point, out double u, out double v);

                Rhino.Geometry.SurfaceCurvature cur = Surface.CurvatureAt(u: u, v: v);


                var gaussian = Math.Round(cur.Gaussian, 15);
                var mean = Math.Round(cur.Mean, 15);

                // Labels and points sit on the surface point rather than on the flat face center,
                // which can lie off a curved surface.
                var surfacePoint = Surface.PointAt(u: u, v: v);

                this.SurfacePoints.Add(surfacePoint);
                this.GaussianValues.Add(gaussian);
                this.MeanValues.Add(mean);

                this.GaussianVisible.Add(true);
                this.MeanVisible.Add(true);

                owner.allGaussianValues.Add(gaussian);
                owner.allMeanValues.Add(mean);

                owner.gaussianVisibleCount++;
                owner.meanVisibleCount++;

            }

            return true;
        }

        /// <summary>
        /// Requires the owner's bounds to be set, because the color mapping uses its min and span.
        /// Each call appends one color per face and starts the masked lists as full copies, so
        /// nothing is hidden before the first filter. The color lists are then passed to
        /// MeshBuilder.ApplyFaceColors to produce the two false-color meshes.
        /// </summary>
        public bool ComputeFalseColors()
        {

            for (int i = 0; i < BaseMesh.Faces.Count; i++)
            {

                Color gaussianColor = owner.GetGaussianColor(GaussianValues[i]);
                Color meanColor = owner.GetMeanColor(MeanValues[i]);

                this.GaussianColors.Add(gaussianColor);
                this.MeanColors.Add(meanColor);
                this.GaussianMaskedColors.Add(gaussianColor);
                this.MeanMaskedColors.Add(meanColor);

            }

            this.GaussianFalseColorMesh = MeshBuilder.ApplyFaceColors(BaseMesh, GaussianColors);
            this.MeanFalseColorMesh = MeshBuilder.ApplyFaceColors(BaseMesh, MeanColors);

            return true;
        }

        /// <summary>
        /// Replaces the visibility and masked-color lists rather than clearing them. Each face is
        /// tested against the owner's GaussianRange, and every in-range face adds one to the
        /// owner's visible count. Out-of-range faces get the mask color. GaussianColors itself is
        /// never changed, so applying a wider range later brings back the original colors.
        /// </summary>
        public bool ApplyGaussianMask()
        {

            GaussianVisible = new List<bool>();
            GaussianMaskedColors = new List<Color>();

            for (int i = 0; i < BaseMesh.Faces.Count; i++)
            {

                double gaussiana = GaussianValues[i];

                bool cond = owner.IsInGaussianRange(value: gaussiana, owner.GaussianRange);
                Color color = owner.GetMaskedColor(color: GaussianColors[i], cond);

                GaussianVisible.Add(cond);
                GaussianMaskedColors.Add(color);

            }
            GaussianFalseColorMesh = MeshBuilder.ApplyFaceColors(BaseMesh, GaussianMaskedColors);


            return true;
        }

        /// <summary>
        /// Mean counterpart of ApplyGaussianMask, using MeanRange and the mean colors.
        /// </summary>
        public bool ApplyMeanMask()
        {

            MeanVisible = new List<bool>();
            MeanMaskedColors = new List<Color>();

            for (int i = 0; i < BaseMesh.Faces.Count; i++)
            {

                double principal = MeanValues[i];

                bool cond = owner.IsInMeanRange(value: principal, owner.MeanRange);
                Color color = owner.GetMaskedColor(color: MeanColors[i], cond);

                MeanVisible.Add(cond);
                MeanMaskedColors.Add(color);

            }

            MeanFalseColorMesh = MeshBuilder.ApplyFaceColors(BaseMesh, MeanMaskedColors);

            return true;
        }
    }

    #endregion


}
