// Stand-in for the Rhino application: reads a plain-text scene into the document, one object a line,
// with the stand-in's own creators:
//   point x,y,z
//   box x,y,z x,y,z            (two opposite corners)
//   sphere x,y,z radius
//   mesh x,y,z x,y,z x,y,z [x,y,z]   (one face)
//   sun north latitude
// Blank lines and lines starting with # are skipped.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Rhino;
using Rhino.Geometry;

static class Scene
{
    public static void Load(RhinoDoc doc, string path)
    {
        foreach (string raw in File.ReadAllLines(path))
        {
            string[] words = raw.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#"))
                continue;
            switch (words[0])
            {
                case "point":
                    doc.Objects.AddPoint(Point(words[1]));
                    break;
                case "box":
                    doc.Objects.AddBrep(Brep.CreateFromBox(new BoundingBox(Point(words[1]), Point(words[2])))!);
                    break;
                case "sphere":
                    doc.Objects.AddBrep(Brep.CreateFromSphere(new Sphere(Point(words[1]), Number(words[2]))));
                    break;
                case "mesh":
                    Mesh mesh = new Mesh();
                    foreach (string word in words.Skip(1))
                        mesh.Vertices.Add(Point(word));
                    if (mesh.Vertices.Count == 4)
                        mesh.Faces.AddFace(0, 1, 2, 3);
                    else
                        mesh.Faces.AddFace(0, 1, 2);
                    doc.Objects.AddMesh(mesh);
                    break;
                case "sun":
                    doc.Lights.Sun.North = Number(words[1]);
                    doc.Lights.Sun.Latitude = Number(words[2]);
                    break;
                default:
                    throw new InvalidDataException("unknown scene line: " + raw);
            }
        }
    }

    private static double Number(string text) => double.Parse(text, CultureInfo.InvariantCulture);

    private static Point3d Point(string text)
    {
        double[] xyz = text.Split(',').Select(Number).ToArray();
        return new Point3d(xyz[0], xyz[1], xyz[2]);
    }
}
