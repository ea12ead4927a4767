// Stand-in for the Rhino host's API (RhinoCommon): written from the plug-in's calls; not the real program.
// The document (RhinoDoc) and its tables; Rhino.Render.Sun.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Rhino.DocObjects;
using Rhino.DocObjects.Tables;
using Rhino.Geometry;

namespace Rhino
{
    /// <summary>
    /// A model. The host sets ActiveDoc (reading it when none is set makes a new unsaved document).
    /// Static events fire from the tables: DeselectAllObjects (UnselectAll), DeleteRhinoObject (Delete),
    /// ReplaceRhinoObject (Replace), LayerTableEvent (Layers.Add).
    /// </summary>
    public sealed class RhinoDoc : IDisposable
    {
        private static RhinoDoc? active;

        /// <summary>An unsaved document (Path and Name null), or one saved at the given .3dm path.</summary>
        public RhinoDoc(string? path = null)
        {
            Path = path;
            Name = path == null ? null : System.IO.Path.GetFileName(path);
            Objects = new ObjectTable(this);
            Groups = new GroupTable(this);
            Lights = new LightTable(this);
            Views = new ViewTable(this);
            Layers = new LayerTable(this);
            InstanceDefinitions = new InstanceDefinitionTable(this);
        }

        [AllowNull]
        public static RhinoDoc ActiveDoc
        {
            get => active ??= new RhinoDoc();
            set => active = value;
        }

        /// <summary>Full path of the saved file; null while unsaved.</summary>
        public string? Path { get; }
        /// <summary>File name of the saved file; null while unsaved.</summary>
        public string? Name { get; }
        /// <summary>False once disposed.</summary>
        public bool IsAvailable { get; private set; } = true;

        public ObjectTable Objects { get; }
        public GroupTable Groups { get; }
        public LightTable Lights { get; }
        public ViewTable Views { get; }
        public LayerTable Layers { get; }
        public InstanceDefinitionTable InstanceDefinitions { get; }

        public static event EventHandler<RhinoDeselectAllObjectsEventArgs>? DeselectAllObjects;
        public static event EventHandler<RhinoObjectEventArgs>? DeleteRhinoObject;
        public static event EventHandler<RhinoReplaceObjectEventArgs>? ReplaceRhinoObject;
        public static event EventHandler<LayerTableEventArgs>? LayerTableEvent;

        internal void OnDeselectAll(int count) => DeselectAllObjects?.Invoke(this, new RhinoDeselectAllObjectsEventArgs(this, count));
        internal void OnDelete(RhinoObject obj) => DeleteRhinoObject?.Invoke(this, new RhinoObjectEventArgs(obj));
        internal void OnReplace(RhinoObject oldObj, RhinoObject newObj) => ReplaceRhinoObject?.Invoke(this, new RhinoReplaceObjectEventArgs(this, oldObj, newObj));
        internal void OnLayerTable(LayerTableEventArgs e) => LayerTableEvent?.Invoke(this, e);

        public void Dispose()
        {
            IsAvailable = false;
            if (active == this) active = null;
        }
    }
}

namespace Rhino.DocObjects.Tables
{
    public class ObjectTable : IEnumerable<RhinoObject>
    {
        private readonly RhinoDoc doc;
        private readonly List<RhinoObject> objects = new List<RhinoObject>();
        internal ObjectTable(RhinoDoc doc) { this.doc = doc; }

        /// <summary>Objects not deleted, in the order they were added (GetObject indices count in this order).</summary>
        public int Count => objects.Count;
        public IEnumerator<RhinoObject> GetEnumerator() => objects.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        public RhinoObject? Find(Guid objectId) => objects.FirstOrDefault(o => o.Id == objectId);

        /// <summary>Union of the boxes of all objects, hidden ones included.</summary>
        public BoundingBox BoundingBox
        {
            get
            {
                BoundingBox box = BoundingBox.Empty;
                foreach (RhinoObject o in objects) box.Union(o.GetBoundingBox());
                return box;
            }
        }

        /// <summary>Adds a copy of the geometry; Guid.Empty for null geometry.</summary>
        public Guid Add(GeometryBase geometry) => Add(geometry, null);

        public Guid Add(GeometryBase geometry, ObjectAttributes? attributes)
        {
            if (geometry == null) return Guid.Empty;
            ObjectAttributes a = attributes?.Duplicate() ?? new ObjectAttributes();
            Guid id = a.ObjectId != Guid.Empty && Find(a.ObjectId) == null ? a.ObjectId : Guid.NewGuid();
            a.ObjectId = id;
            objects.Add(RhinoObject.Create(doc, id, geometry.Duplicate(), a));
            return id;
        }

        public Guid AddPoint(Point3d point) => Add(new Point(point));
        public Guid AddPointCloud(PointCloud cloud) => Add(cloud);
        public Guid AddMesh(Mesh mesh) => Add(mesh);
        public Guid AddBrep(Brep brep) => Add(brep);
        public Guid AddCircle(Circle circle) => Add(new ArcCurve(circle));
        public Guid AddLine(Line line) => Add(new LineCurve(line));
        public Guid AddTextDot(string text, Point3d location) => Add(new TextDot(text, location));
        public Guid AddTextDot(string text, Point3d location, ObjectAttributes attributes) => Add(new TextDot(text, location), attributes);

        /// <summary>A plane patch (or a mesh when asMesh) from the plane's origin: width along X, height along Y.</summary>
        public Guid AddPictureFrame(Plane plane, string texturePath, bool asMesh, double width, double height, bool selfIllumination, bool embedBitmap)
        {
            PlaneSurface s = new PlaneSurface(plane, new Interval(0, width), new Interval(0, height));
            ObjectAttributes a = new ObjectAttributes { Name = texturePath };
            return asMesh ? Add(Mesh.CreateFromPlane(plane, new Interval(0, width), new Interval(0, height), 1, 1), a) : Add(s.ToBrep(), a);
        }

        /// <summary>Places the block definition at the given index; Guid.Empty for a bad index.</summary>
        public Guid AddInstanceObject(int instanceDefinitionIndex, Transform instanceXform)
        {
            InstanceDefinition? d = doc.InstanceDefinitions[instanceDefinitionIndex];
            return d == null ? Guid.Empty : Add(new InstanceReferenceGeometry(d.Id, instanceXform));
        }

        public bool Delete(Guid objectId, bool quiet)
        {
            RhinoObject? o = Find(objectId);
            if (o == null) return false;
            objects.Remove(o);
            o.IsDeleted = true;
            o.SelectionState = 0;
            doc.OnDelete(o);
            return true;
        }

        /// <summary>A new object (new RuntimeSerialNumber, same id, attributes and state) takes the old one's place.</summary>
        public bool Replace(Guid objectId, GeometryBase geometry)
        {
            RhinoObject? old = Find(objectId);
            if (old == null || geometry == null) return false;
            RhinoObject n = RhinoObject.Create(doc, objectId, geometry.Duplicate(), old.Attributes);
            n.IsHidden = old.IsHidden;
            n.SelectionState = old.SelectionState;
            objects[objects.IndexOf(old)] = n;
            old.IsDeleted = true;
            doc.OnReplace(old, n);
            return true;
        }

        /// <summary>Hides (and deselects) the object; false for an unknown id.</summary>
        public bool Hide(Guid objectId, bool ignoreLayerMode)
        {
            RhinoObject? o = Find(objectId);
            if (o == null) return false;
            o.IsHidden = true;
            o.SelectionState = 0;
            return true;
        }

        public bool Show(Guid objectId, bool ignoreLayerMode)
        {
            RhinoObject? o = Find(objectId);
            if (o == null) return false;
            o.IsHidden = false;
            return true;
        }

        /// <summary>Selects persistently; false for unknown or hidden objects.</summary>
        public bool Select(Guid objectId) => Select(objectId, true);

        public bool Select(Guid objectId, bool select)
        {
            RhinoObject? o = Find(objectId);
            if (o == null || (select && o.IsHidden)) return false;
            o.SelectionState = select ? 2 : 0;
            return true;
        }

        public int UnselectAll() => UnselectAll(false);

        /// <summary>Deselects objects (keeping persistent selections when ignorePersistentSelections), raises
        /// RhinoDoc.DeselectAllObjects and returns how many were deselected.</summary>
        public int UnselectAll(bool ignorePersistentSelections)
        {
            int count = 0;
            foreach (RhinoObject o in objects)
                if (o.SelectionState == 1 || (o.SelectionState == 2 && !ignorePersistentSelections)) { o.SelectionState = 0; count++; }
            doc.OnDeselectAll(count);
            return count;
        }

        public IEnumerable<RhinoObject> GetSelectedObjects(bool includeLights, bool includeGrips) =>
            objects.Where(o => o.SelectionState != 0).ToList();
    }

    /// <summary>Named groups of object ids. Group names are unique: Add returns -1 for a name already used.</summary>
    public class GroupTable
    {
        private readonly RhinoDoc doc;
        private readonly List<(string name, List<Guid> members)> groups = new List<(string, List<Guid>)>();
        internal GroupTable(RhinoDoc doc) { this.doc = doc; }

        public int Count => groups.Count;

        public int Add(string groupName)
        {
            if (groups.Any(g => string.Equals(g.name, groupName, StringComparison.OrdinalIgnoreCase))) return -1;
            groups.Add((groupName, new List<Guid>()));
            return groups.Count - 1;
        }

        public bool AddToGroup(int groupIndex, Guid objectId)
        {
            if (groupIndex < 0 || groupIndex >= groups.Count || doc.Objects.Find(objectId) == null) return false;
            if (!groups[groupIndex].members.Contains(objectId)) groups[groupIndex].members.Add(objectId);
            return true;
        }

        public RhinoObject[] GroupMembers(int groupIndex) =>
            groupIndex < 0 || groupIndex >= groups.Count ? Array.Empty<RhinoObject>()
            : groups[groupIndex].members.Select(doc.Objects.Find).OfType<RhinoObject>().ToArray();
    }

    public class LightTable
    {
        internal LightTable(RhinoDoc doc) { Sun = new Rhino.Render.Sun(doc); }
        public Rhino.Render.Sun Sun { get; }
    }

    /// <summary>Views of the document: one active view. Redraw draws every enabled display conduit into it.</summary>
    public class ViewTable
    {
        internal ViewTable(RhinoDoc doc) { ActiveView = new Rhino.Display.RhinoView(doc); }
        public Rhino.Display.RhinoView ActiveView { get; }
        public void Redraw() => Rhino.Display.DisplayConduit.DrawAll(ActiveView);
    }

    public enum LayerTableEventType { Added = 0, Deleted = 1, Undeleted = 2, Modified = 3, Sorted = 4, Current = 5 }

    public class LayerTableEventArgs : EventArgs
    {
        internal LayerTableEventArgs(RhinoDoc document, LayerTableEventType eventType, int layerIndex)
        {
            Document = document; EventType = eventType; LayerIndex = layerIndex;
        }
        public RhinoDoc Document { get; }
        public LayerTableEventType EventType { get; }
        public int LayerIndex { get; }
    }

    /// <summary>Layer names and colours only; Add raises RhinoDoc.LayerTableEvent.</summary>
    public class LayerTable
    {
        private readonly RhinoDoc doc;
        private readonly List<(string name, System.Drawing.Color color)> layers = new List<(string, System.Drawing.Color)>();
        internal LayerTable(RhinoDoc doc) { this.doc = doc; }
        public int Count => layers.Count;

        public int Add(string layerName, System.Drawing.Color layerColor)
        {
            layers.Add((layerName, layerColor));
            doc.OnLayerTable(new LayerTableEventArgs(doc, LayerTableEventType.Added, layers.Count - 1));
            return layers.Count - 1;
        }
    }

    public class InstanceDefinitionTable
    {
        private readonly RhinoDoc doc;
        private readonly List<InstanceDefinition> definitions = new List<InstanceDefinition>();
        internal InstanceDefinitionTable(RhinoDoc doc) { this.doc = doc; }

        public int Count => definitions.Count;
        public InstanceDefinition? this[int index] => index >= 0 && index < definitions.Count ? definitions[index] : null;
        public InstanceDefinition? FindId(Guid id) => definitions.FirstOrDefault(d => d.Id == id);

        /// <summary>Copies of the geometry, moved so basePoint is at the origin, become the definition's objects
        /// (an InstanceReferenceGeometry makes a nested block). -1 when the name is already used.</summary>
        public int Add(string name, string description, Point3d basePoint, IEnumerable<GeometryBase> geometry)
        {
            if (definitions.Any(d => string.Equals(d.Name, name, StringComparison.OrdinalIgnoreCase))) return -1;
            Transform toOrigin = Transform.Translation(-new Vector3d(basePoint));
            List<RhinoObject> objs = new List<RhinoObject>();
            foreach (GeometryBase g in geometry)
            {
                GeometryBase copy = g.Duplicate();
                copy.Transform(toOrigin);
                Guid id = Guid.NewGuid();
                objs.Add(RhinoObject.Create(doc, id, copy, new ObjectAttributes { ObjectId = id }));
            }
            definitions.Add(new InstanceDefinition(definitions.Count, name, description, objs.ToArray()));
            return definitions.Count - 1;
        }
    }
}

namespace Rhino.Render
{
    public class RenderPropertyChangedEvent : EventArgs
    {
        internal RenderPropertyChangedEvent(RhinoDoc document) { Document = document; }
        public RhinoDoc Document { get; }
    }

    /// <summary>The document's sun. Setting North or Latitude to a new value raises the static Changed event.</summary>
    public class Sun
    {
        private readonly RhinoDoc doc;
        private double north = 90, latitude;
        internal Sun(RhinoDoc doc) { this.doc = doc; }

        public static event EventHandler<RenderPropertyChangedEvent>? Changed;

        /// <summary>Angle of north, degrees counterclockwise from world X (90 = world Y).</summary>
        public double North { get => north; set { if (north != value) { north = value; Raise(); } } }
        /// <summary>Degrees, north positive.</summary>
        public double Latitude { get => latitude; set { if (latitude != value) { latitude = value; Raise(); } } }

        private void Raise() => Changed?.Invoke(this, new RenderPropertyChangedEvent(doc));
    }
}
