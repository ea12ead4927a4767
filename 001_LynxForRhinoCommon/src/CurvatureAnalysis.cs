/*
 * Holds the shared state of a curvature analysis: filter ranges, visible-face counts, conduits,
 * value bounds and label steps. It also maps curvature values to colors. Bounds come from the
 * values collected across all patches; the label step follows the visible count, and colors run by
 * hue from blue at the minimum to red at the maximum. Range tests count the faces they accept,
 * which is how the filter resets rebuild the visible counts.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

internal partial class CurvatureAnalysis : ComponentBase
{

    // CurvatureAnalysis For Max and Min Curvatures
    private (double, double) gaussianRange = (0.0, 0.0);
    private (double, double) meanRange = (0.0, 0.0);

    // CurvatureAnalysis General
    private int gaussianVisibleCount = 0;
    private int meanVisibleCount = 0;

    private Rhino.Geometry.BoundingBox boundingBox;
    private TitleConduit titleConduit;
    private MeshConduit meshConduit;
    private WireConduit wireConduit;
    private PointConduit pointConduit;
    private TextConduit textConduit;
    private ColoredTextConduit coloredTextConduit;
    private DotConduit dotConduit;
    private ColoredDotConduit coloredDotConduit;


    /// <summary>
    /// Sets how many decimals the labels, text dots and conduits keep when rounding.
    /// </summary>
    public int DecimalPlaces = 3;
    private List<TrackedObject> trackedObjects = new List<TrackedObject>();
    private List<BrepAnalysis> brepAnalyses = new List<BrepAnalysis>();

    // CurvatureAnalysis For Boundaries
    private readonly Color maskColor = Color.FromArgb(75, 75, 75);
    private double gaussianMin, gaussianMid, gaussianMax, gaussianSpan;
    private double meanMin, meanMid, meanMax, meanSpan;

    private int gaussianStep = 1;
    private int meanStep = 1;
    /// <summary>
    /// The label step aims at roughly this many labels, however many faces are visible.
    /// </summary>
    private readonly int stepDivisor = 1_000;

    //Data
    private List<double> allGaussianValues = new List<double>();
    private List<double> allMeanValues = new List<double>();



    /// <summary>
    /// Keeps a reference to the given list rather than a copy, so later changes to that list affect
    /// which objects are analyzed and shown.
    /// </summary>
    public CurvatureAnalysis(DocumentSession session, List<TrackedObject> items)
    {
        State = session;
        trackedObjects = items;
    }
    #region Publics

    public (double, double) GaussianRange { get => gaussianRange; set => gaussianRange = value; }
    public (double, double) MeanRange { get => meanRange; set => meanRange = value; }

    #endregion

    #region Privates

    /// <summary>
    /// Divides the visible count by the step divisor and rounds halves away from zero, never going
    /// below 1. For example, 2,500 faces give 2.5, which rounds to 3; 400 faces give 0.4, which
    /// rounds to 0 and is raised to 1.
    /// </summary>
    private void UpdateGaussianStep()
    {
        gaussianStep = (int)Math.Round((double)gaussianVisibleCount / stepDivisor, MidpointRounding.AwayFromZero);

        if (gaussianStep < 1)
            gaussianStep = 1;
    }

    private void UpdateMeanStep()
    {
        meanStep = (int)Math.Round((double)meanVisibleCount / stepDivisor, MidpointRounding.AwayFromZero);

        if (meanStep < 1)
            meanStep = 1;
    }

    /// <summary>
    /// Throws when no values were collected. For a minimum of -2 and a maximum of 6, the span is 8
    /// and the midpoint is 2.
    /// </summary>
    private void ComputeGaussianBounds()
    {
        gaussianMin = allGaussianValues.Min();
        gaussianMax = allGaussianValues.Max();

        gaussianSpan = gaussianMax - gaussianMin;
        gaussianMid = gaussianMin + (gaussianSpan / 2.0);
    }

    private void ComputeMeanBounds()
    {
        meanMin = allMeanValues.Min();
        meanMax = allMeanValues.Max();

        meanSpan = meanMax - meanMin;
        meanMid = meanMin + (meanSpan / 2.0);
    }

    /// <summary>
    /// Shows the raw unrounded bounds and sets the range control's limits and both handles to the
    /// full extent, so every face starts inside the range.
    /// </summary>
    private void UpdateGaussianLegend()
    {
        LynxForRhinoCommon.Views.LynxForRhinoCommonView.AnalisisCurvatura_CurvaturaGaussiana_Leyenda_ValorMinimo.Text = gaussianMin.ToString();
        LynxForRhinoCommon.Views.LynxForRhinoCommonView.AnalisisCurvatura_CurvaturaGaussiana_Leyenda_ValorMedio.Text = gaussianMid.ToString();
        LynxForRhinoCommon.Views.LynxForRhinoCommonView.AnalisisCurvatura_CurvaturaGaussiana_Leyenda_ValorMaximo.Text = gaussianMax.ToString();

        LynxForRhinoCommon.Views.LynxForRhinoCommonView.AnalisisCurvatura_CurvaturaGaussiana_Rango.Alnovia_Minimum = gaussianMin;
        LynxForRhinoCommon.Views.LynxForRhinoCommonView.AnalisisCurvatura_CurvaturaGaussiana_Rango.Alnovia_LowerValue = gaussianMin;
        LynxForRhinoCommon.Views.LynxForRhinoCommonView.AnalisisCurvatura_CurvaturaGaussiana_Rango.Alnovia_UpperValue = gaussianMax;
        LynxForRhinoCommon.Views.LynxForRhinoCommonView.AnalisisCurvatura_CurvaturaGaussiana_Rango.Alnovia_Maximum = gaussianMax;

    }

    private void UpdateMeanLegend()
    {
        LynxForRhinoCommon.Views.LynxForRhinoCommonView.AnalisisCurvatura_CurvaturaPrincipal_Leyenda_ValorMinimo.Text = meanMin.ToString();
        LynxForRhinoCommon.Views.LynxForRhinoCommonView.AnalisisCurvatura_CurvaturaPrincipal_Leyenda_ValorMedio.Text = meanMid.ToString();
        LynxForRhinoCommon.Views.LynxForRhinoCommonView.AnalisisCurvatura_CurvaturaPrincipal_Leyenda_ValorMaximo.Text = meanMax.ToString();

        LynxForRhinoCommon.Views.LynxForRhinoCommonView.AnalisisCurvatura_CurvaturaPrincipal_Rango.Alnovia_Minimum = meanMin;
        LynxForRhinoCommon.Views.LynxForRhinoCommonView.AnalisisCurvatura_CurvaturaPrincipal_Rango.Alnovia_LowerValue = meanMin;
        LynxForRhinoCommon.Views.LynxForRhinoCommonView.AnalisisCurvatura_CurvaturaPrincipal_Rango.Alnovia_UpperValue = meanMax;
        LynxForRhinoCommon.Views.LynxForRhinoCommonView.AnalisisCurvatura_CurvaturaPrincipal_Rango.Alnovia_Maximum = meanMax;

    }

    /// <summary>
    /// Both ends are inclusive. The count side effect is what gives ResetGaussianFilter its visible
    /// total.
    /// </summary>
    private bool IsInGaussianRange(double value, (double, double) range)
    {

        (double lower, double upper) = range;

        if (value >= lower && value <= upper)
        {
            gaussianVisibleCount++;
            return true;
        }

        return false;
    }
    private bool IsInMeanRange(double value, (double, double) range)
    {

        (double lower, double upper) = range;

        if (value >= lower && value <= upper)
        {
            meanVisibleCount++;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Maps the minimum to hue 0.667 (blue) and the maximum to hue 0 (red), linearly, at full
    /// saturation and half lightness. With a minimum of -2 and a span of 8, a value of 2 gives c =
    /// 4 and h = 0.667 - 0.3335 = 0.3335, which is green. A zero span makes every face that same
    /// middle hue.
    /// </summary>
    private Color GetGaussianColor(double value)
    {

        double h;
        double c;

        if (gaussianSpan == 0)
        {
            h = 0.3335;
        }
        else
        {
            c = (value - gaussianMin);
            h = c * (0.667 / gaussianSpan);
            h = 0.667 - h;
        }
        return new Rhino.Display.ColorHSL(h, 1, 0.5).ToArgbColor();
    }
    private Color GetMeanColor(double value)
    {

        double h;
        double c;

        if (meanSpan == 0)
        {
            h = 0.3335;
        }
        else
        {
            c = (value - meanMin);
            h = c * (0.667 / meanSpan);
            h = 0.667 - h;
        }
        return new Rhino.Display.ColorHSL(h, 1, 0.5).ToArgbColor();
    }

    /// <summary>
    /// Faces outside the active range are drawn in the fixed dark gray mask color; in-range faces
    /// keep their curvature color.
    /// </summary>
    private Color GetMaskedColor(Color color, bool condition)
    {
        if (!condition)
            return maskColor;

        return color;
    }


    #endregion

    public override void Start()
    {
        // Do Nothing
    }

    public override void Stop()
    {
        // Do Nothing
    }

    public override void Discard()
    {
        // Do Nothing
    }

    public override void Refresh()
    {
        // Do Nothing
    }

    /// <summary>
    /// Turning the component off only hides the conduits; the analysis data is kept.
    /// </summary>
    public override void SwitchOff()
    {
        DisableAllConduits();
    }

}
