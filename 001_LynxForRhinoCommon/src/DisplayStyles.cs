/*
 * Holds shared display settings as static properties that any code can read or overwrite at run
 * time; each property wraps a private static field whose initializer supplies the default. Setters
 * store values without checks, so a change is seen by every later reader, and PointSize or
 * LineWidth accept zero or negative numbers.
 */
using Rhino.Display;
using System.Drawing;

internal class DisplayStyles
{
    public static Color PrimaryColor
    {
        get
        {
            return primaryColor;
        }
        set
        {
            primaryColor = value;
        }
    }
    public static Color SecondaryColor
    {
        get
        {
            return secondaryColor;
        }
        set
        {
            secondaryColor = value;
        }
    }
    public static Color SelectedColor
    {
        get
        {
            return selectedColor;
        }
        set
        {
            selectedColor = value;
        }
    }
    public static Color NeutralColor
    {
        get
        {
            return neutralColor;
        }
        set
        {
            neutralColor = value;
        }
    }
    public static Color ColorBake
    {
        get
        {
            return bakeColor;
        }
        set
        {
            bakeColor = value;
        }
    }
    public static Color WarningColor
    {
        get
        {
            return warningColor;
        }
        set
        {
            warningColor = value;
        }
    }
    public static Color DimColor
    {
        get
        {
            return dimColor;
        }
        set
        {
            dimColor = value;
        }
    }
    public static Color HighlightColor
    {
        get
        {
            return highlightColor;
        }
        set
        {
            highlightColor = value;
        }
    }
    public static PointStyle PointMarkerStyle
    {
        get
        {
            return pointMarkerStyle;
        }
        set
        {
            pointMarkerStyle = value;
        }
    }
    public static int PointSize
    {
        get
        {
            return pointSize;
        }
        set
        {
            pointSize = value;
        }
    }
    public static Color SelectionColor
    {
        get
        {
            return selectionColor;
        }
        set
        {
            selectionColor = value;
        }
    }
    public static int LineWidth
    {
        get
        {
            return lineWidth;
        }
        set
        {
            lineWidth = value;
        }
    }
    public static Color HoverColor
    {
        get
        {
            return hoverColor;
        }
        set
        {
            hoverColor = value;
        }
    }
    public static Color LabelColor
    {
        get
        {
            return labelColor;
        }
        set
        {
            labelColor = value;
        }
    }
    /// <summary>
    /// Every color here uses alpha 255, so it is fully opaque; the other three arguments are red,
    /// green and blue.
    /// </summary>
    private static Color primaryColor = Color.FromArgb(255, 200, 150, 50);
    private static Color secondaryColor = Color.FromArgb(255, 135, 121, 78);
    /// <summary>
    /// Static field initializers run in textual order, so this reads secondaryColor already set on
    /// the line above and starts as 135,121,78. Color is a struct, so the value is copied: later
    /// setting SecondaryColor leaves SelectedColor unchanged. Moving this line above secondaryColor
    /// would give the default Color instead.
    /// </summary>
    private static Color selectedColor = SecondaryColor;
    private static Color neutralColor = Color.FromArgb(255, 100, 100, 100);
    /// <summary>
    /// Same value as neutralColor but a separate field, so changing one leaves the other as it was.
    /// </summary>
    private static Color bakeColor = Color.FromArgb(255, 100, 100, 100);
    private static Color warningColor = Color.FromArgb(255, 176, 113, 0);
    private static Color dimColor = Color.FromArgb(255, 75, 75, 75);
    private static Color highlightColor = Color.FromArgb(255, 75, 75, 150);
    private static PointStyle pointMarkerStyle = PointStyle.RoundSimple;
    private static int pointSize = 3;
    private static Color selectionColor = Color.FromArgb(255, 100, 0, 0);
    private static int lineWidth = 2;
    /// <summary>
    /// Matches selectionColor by value only; the two are set independently.
    /// </summary>
    private static Color hoverColor = Color.FromArgb(255, 100, 0, 0);
    /// <summary>
    /// Starts equal to dimColor, again as an independent copy.
    /// </summary>
    private static Color labelColor = Color.FromArgb(255, 75, 75, 75);
}
