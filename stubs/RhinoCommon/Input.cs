// Stand-in for the Rhino host's API (RhinoCommon): written from the plug-in's calls; not the real program.
//
// Command-line input. Every prompt prints its text (RhinoApp.WriteLine) and reads the next line from
// RhinoApp.CommandLineIn (Console.In unless the host sets another TextReader). Line grammar (numbers use
// the invariant culture, '.' decimals; surrounding blanks are ignored):
//   (end of input) or "Esc"        Escape: GetResult.Cancel, CommandResult() Result.Cancel.
//   (empty line)                   Enter: GetResult.Nothing / Result.Nothing when the prompt accepts
//                                  nothing (AcceptNothing(true), GetString(acceptNothing: true)), else Cancel.
//   x,y,z  or  x,y                 A point (z = 0 when left out): GetResult.Point. GetPoint raises
//                                  DynamicDraw once for that point before returning.
//   Name=value                     An option of GetPoint (name matched case-insensitively, a unique prefix
//                                  is enough): sets the OptionDouble, GetResult.Option. A value outside
//                                  the option's limits is refused and the prompt asks again.
//   id id ...                      GetObject: object ids (Guid) or 0-based indices into
//                                  RhinoDoc.ActiveDoc.Objects (addition order), separated by blanks,
//                                  commas or semicolons. Hidden objects and objects the GeometryFilter
//                                  excludes are skipped; the picked ones become selected.
//                                  GetResult.Object. Objects selected before the prompt are not used.
//   any text                       RhinoGet.GetString: the text itself.
// RhinoGet.GetRectangle reads two point lines (opposite corners); the rectangle lies in the world XY
// plane at the first corner's height. A line that does not fit the prompt is reported and read again.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Rhino.Commands;
using Rhino.Display;
using Rhino.DocObjects;
using Rhino.Geometry;

namespace Rhino.Input
{
    public enum GetResult { NoResult = 0, Cancel = 1, Nothing = 2, Option = 3, Number = 4, Point = 6, Object = 12, String = 13 }

    public static class RhinoGet
    {
        /// <summary>Success with the typed text; Nothing for an empty line when acceptNothing (text unchanged); Cancel.</summary>
        public static Result GetString(string prompt, bool acceptNothing, ref string outputString)
        {
            RhinoApp.WriteLine(prompt);
            string? line = LineInput.Read(out bool escape);
            if (escape || line == null) return Result.Cancel;
            if (line.Length == 0) return acceptNothing ? Result.Nothing : Result.Cancel;
            outputString = line;
            return Result.Success;
        }

        /// <summary>Corners in order (x1,y1), (x2,y1), (x2,y2), (x1,y2) at the first corner's z.</summary>
        public static Result GetRectangle(out Point3d[] corners)
        {
            corners = Array.Empty<Point3d>();
            Point3d[] picked = new Point3d[2];
            for (int i = 0; i < 2; i++)
            {
                RhinoApp.WriteLine(i == 0 ? "First corner of rectangle" : "Other corner");
                while (true)
                {
                    string? line = LineInput.Read(out bool escape);
                    if (escape || line == null || line.Length == 0) return Result.Cancel;
                    if (LineInput.TryParsePoint(line, out picked[i])) break;
                    RhinoApp.WriteLine("Point expected as x,y,z");
                }
            }
            double z = picked[0].Z;
            corners = new[]
            {
                new Point3d(picked[0].X, picked[0].Y, z), new Point3d(picked[1].X, picked[0].Y, z),
                new Point3d(picked[1].X, picked[1].Y, z), new Point3d(picked[0].X, picked[1].Y, z),
            };
            return Result.Success;
        }
    }

    internal static class LineInput
    {
        /// <summary>The next trimmed line; null with escape set for end of input or "Esc".</summary>
        public static string? Read(out bool escape)
        {
            string? line = RhinoApp.CommandLineIn.ReadLine()?.Trim();
            escape = line == null || string.Equals(line, "Esc", StringComparison.OrdinalIgnoreCase);
            return escape ? null : line;
        }

        public static bool TryParseNumber(string s, out double value) =>
            double.TryParse(s.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out value);

        public static bool TryParsePoint(string s, out Point3d point)
        {
            point = default;
            string[] parts = s.Split(',');
            if (parts.Length < 2 || parts.Length > 3) return false;
            double[] v = new double[3];
            for (int i = 0; i < parts.Length; i++)
                if (!TryParseNumber(parts[i], out v[i])) return false;
            point = new Point3d(v[0], v[1], v[2]);
            return true;
        }
    }
}

namespace Rhino.Input.Custom
{
    public class OptionDouble
    {
        private readonly double lower = double.NegativeInfinity, upper = double.PositiveInfinity;
        public OptionDouble(double initialValue) { CurrentValue = initialValue; }
        public OptionDouble(double initialValue, double lowerLimit, double upperLimit) : this(initialValue)
        {
            lower = lowerLimit; upper = upperLimit;
        }
        public double CurrentValue { get; set; }
        internal bool Accepts(double value) => value >= lower && value <= upper;
    }

    public class GetPointDrawEventArgs : DrawEventArgs
    {
        internal GetPointDrawEventArgs(RhinoView view, Point3d currentPoint) : base(view) { CurrentPoint = currentPoint; }
        public Point3d CurrentPoint { get; }
    }

    public class GetPoint
    {
        private string prompt = string.Empty;
        private bool acceptNothing;
        private readonly List<(string name, OptionDouble option)> options = new List<(string, OptionDouble)>();
        private Point3d point;
        private GetResult result = GetResult.NoResult;

        public event EventHandler<GetPointDrawEventArgs>? DynamicDraw;

        public void SetCommandPrompt(string prompt) { this.prompt = prompt; }
        public void AcceptNothing(bool enable) { acceptNothing = enable; }

        /// <summary>Returns the option's 1-based index.</summary>
        public int AddOptionDouble(string englishName, ref OptionDouble numberValue)
        {
            options.Add((englishName, numberValue));
            return options.Count;
        }

        public Point3d Point() => point;

        public Result CommandResult() => result == GetResult.Cancel || result == GetResult.NoResult ? Result.Cancel : Result.Success;

        public GetResult Get()
        {
            string opts = string.Join(" ", options.Select(o => o.name + "=" + o.option.CurrentValue.ToString(CultureInfo.InvariantCulture)));
            RhinoApp.WriteLine(options.Count > 0 ? $"{prompt} ( {opts} )" : prompt);
            while (true)
            {
                string? line = LineInput.Read(out bool escape);
                if (escape || line == null) return result = GetResult.Cancel;
                if (line.Length == 0) return result = acceptNothing ? GetResult.Nothing : GetResult.Cancel;
                int eq = line.IndexOf('=');
                if (eq > 0)
                {
                    string name = line.Substring(0, eq).Trim();
                    var matches = options.Where(o => o.name.Equals(name, StringComparison.OrdinalIgnoreCase)).ToList();
                    if (matches.Count == 0) matches = options.Where(o => o.name.StartsWith(name, StringComparison.OrdinalIgnoreCase)).ToList();
                    if (matches.Count == 1 && LineInput.TryParseNumber(line.Substring(eq + 1), out double value) && matches[0].option.Accepts(value))
                    {
                        matches[0].option.CurrentValue = value;
                        return result = GetResult.Option;
                    }
                    RhinoApp.WriteLine("Invalid option: " + line);
                    continue;
                }
                if (LineInput.TryParsePoint(line, out point))
                {
                    RhinoView view = RhinoDoc.ActiveDoc.Views.ActiveView;
                    DynamicDraw?.Invoke(this, new GetPointDrawEventArgs(view, point));
                    return result = GetResult.Point;
                }
                RhinoApp.WriteLine("Point expected as x,y,z: " + line);
            }
        }
    }

    public class GetObject
    {
        private string prompt = string.Empty;
        private readonly List<ObjRef> picked = new List<ObjRef>();
        private GetResult result = GetResult.NoResult;

        public void SetCommandPrompt(string prompt) { this.prompt = prompt; }
        public bool ReferenceObjectSelect { get; set; } = true;
        public bool SubObjectSelect { get; set; } = true;
        /// <summary>Kinds accepted (None or AnyObject: all). Brep also accepts extrusion objects.</summary>
        public ObjectType GeometryFilter { get; set; } = ObjectType.AnyObject;
        public int ObjectCount => picked.Count;
        public ObjRef Object(int index) => picked[index];
        public Result CommandResult() => result == GetResult.Cancel || result == GetResult.NoResult ? Result.Cancel : Result.Success;

        private bool Passes(RhinoObject o)
        {
            if (GeometryFilter == ObjectType.None || GeometryFilter == ObjectType.AnyObject) return true;
            ObjectType t = o.ObjectType == ObjectType.Extrusion ? ObjectType.Extrusion | ObjectType.Brep | ObjectType.Surface : o.ObjectType;
            return (t & GeometryFilter) != 0;
        }

        /// <summary>One line of ids or indices; at least minimumNumber must be accepted, at most maximumNumber
        /// (when above 0) are kept. An empty line cancels.</summary>
        public GetResult GetMultiple(int minimumNumber, int maximumNumber)
        {
            picked.Clear();
            RhinoApp.WriteLine(prompt);
            RhinoDoc doc = RhinoDoc.ActiveDoc;
            while (true)
            {
                string? line = LineInput.Read(out bool escape);
                if (escape || line == null || line.Length == 0) return result = GetResult.Cancel;
                List<RhinoObject> all = doc.Objects.ToList();
                List<RhinoObject> chosen = new List<RhinoObject>();
                foreach (string token in line.Split(new[] { ' ', '\t', ',', ';' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    RhinoObject? o = Guid.TryParse(token, out Guid id) ? doc.Objects.Find(id)
                        : int.TryParse(token, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i) && i >= 0 && i < all.Count ? all[i] : null;
                    if (o == null || o.IsHidden || !Passes(o)) { RhinoApp.WriteLine("Not selectable: " + token); continue; }
                    if (!chosen.Contains(o)) chosen.Add(o);
                }
                if (maximumNumber > 0 && chosen.Count > maximumNumber) chosen = chosen.Take(maximumNumber).ToList();
                if (chosen.Count == 0 || chosen.Count < minimumNumber)
                {
                    RhinoApp.WriteLine($"Select at least {Math.Max(1, minimumNumber)} object(s)");
                    continue;
                }
                foreach (RhinoObject o in chosen)
                {
                    if (o.SelectionState == 0) o.SelectionState = 1;
                    picked.Add(new ObjRef(doc, o.Id));
                }
                return result = GetResult.Object;
            }
        }
    }
}
