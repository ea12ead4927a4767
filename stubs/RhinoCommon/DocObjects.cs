// Stand-in for the Rhino host's API (RhinoCommon): written from the plug-in's calls; not the real program.
// Rhino.DocObjects: document objects, attributes, object references, blocks, event arguments.
using System;
using System.Collections.Generic;
using System.Linq;
using Rhino.Geometry;

namespace Rhino.DocObjects
{
    [Flags]
    public enum ObjectType : uint
    {
        None = 0,
        Point = 1,
        PointSet = 2,
        Curve = 4,
        Surface = 8,
        Brep = 0x10,
        Mesh = 0x20,
        Annotation = 0x200,
        InstanceReference = 0x1000,
        TextDot = 0x2000,
        Hatch = 0x10000,
        Extrusion = 0x40000000,
        AnyObject = 0xFFFFFFFF,
    }

    public enum ObjectColorSource { ColorFromLayer = 0, ColorFromObject = 1, ColorFromMaterial = 2, ColorFromParent = 3 }

    public enum TextJustification
    {
        None = 0, Left = 1, Center = 2, Right = 4, Bottom = 0x10000, Middle = 0x20000, Top = 0x40000,
        MiddleCenter = Middle | Center,
    }

    public class ObjectAttributes
    {
        public System.Drawing.Color ObjectColor { get; set; } = System.Drawing.Color.Black;
        public ObjectColorSource ColorSource { get; set; } = ObjectColorSource.ColorFromLayer;
        /// <summary>When not empty and unused, ObjectTable.Add gives the new object this id.</summary>
        public Guid ObjectId { get; set; }
        public string? Name { get; set; }
        public Custom.UserDataList UserData { get; private set; } = new Custom.UserDataList();

        public ObjectAttributes Duplicate()
        {
            ObjectAttributes a = (ObjectAttributes)MemberwiseClone();
            a.UserData = new Custom.UserDataList(UserData);
            return a;
        }
    }

    public class RhinoObject
    {
        private static uint nextSerial;

        internal RhinoObject(RhinoDoc? document, Guid id, GeometryBase geometry, ObjectAttributes attributes)
        {
            Document = document; Id = id; Geometry = geometry; Attributes = attributes;
            RuntimeSerialNumber = ++nextSerial;
        }

        internal static RhinoObject Create(RhinoDoc? document, Guid id, GeometryBase geometry, ObjectAttributes attributes) =>
            geometry is InstanceReferenceGeometry
                ? new InstanceObject(document, id, geometry, attributes)
                : new RhinoObject(document, id, geometry, attributes);

        public Guid Id { get; }
        public RhinoDoc? Document { get; }
        public GeometryBase Geometry { get; }
        public ObjectAttributes Attributes { get; internal set; }
        public ObjectType ObjectType => Geometry.ObjectType;
        /// <summary>Unique per object instance; a replaced object gets a new one.</summary>
        public uint RuntimeSerialNumber { get; }
        public bool IsHidden { get; internal set; }
        public bool IsDeleted { get; internal set; }
        /// <summary>0 not selected, 1 selected (by a GetObject pick), 2 selected persistently (ObjectTable.Select).</summary>
        internal int SelectionState { get; set; }

        /// <summary>
        /// In this stub checkSubObjects is ignored and only 0, 1 or 2 come back, unlike Rhino,
        /// which can also return 3 when only sub-objects are selected.
        /// </summary>
        public int IsSelected(bool checkSubObjects) => SelectionState;

        /// <summary>Hidden and deleted objects are not selectable; selected ones only when ignoreSelectionState.</summary>
        public bool IsSelectable(bool ignoreSelectionState, bool ignoreGripsState, bool ignoreLayerLocking, bool ignoreLayerVisibility) =>
            !IsHidden && !IsDeleted && (ignoreSelectionState || SelectionState == 0);

        public GeometryBase DuplicateGeometry() => Geometry.Duplicate();

        internal virtual BoundingBox GetBoundingBox() => Geometry.GetBoundingBox(true);
    }

    /// <summary>A block reference placed in the document.</summary>
    public class InstanceObject : RhinoObject
    {
        internal InstanceObject(RhinoDoc? document, Guid id, GeometryBase geometry, ObjectAttributes attributes)
            : base(document, id, geometry, attributes) { }

        private InstanceReferenceGeometry Reference => (InstanceReferenceGeometry)Geometry;
        public InstanceDefinition? InstanceDefinition => Document?.InstanceDefinitions.FindId(Reference.ParentIdefId);
        public Transform InstanceXform => Reference.Xform;

        internal override BoundingBox GetBoundingBox()
        {
            BoundingBox box = BoundingBox.Empty;
            foreach (RhinoObject o in InstanceDefinition?.GetObjects() ?? Array.Empty<RhinoObject>())
            {
                if (o is InstanceObject inner)
                {
                    BoundingBox b = inner.GetBoundingBox();
                    if (b.IsValid)
                        for (int i = 0; i < 8; i++) box.Union(InstanceXform * b.Corner(i % 2 == 0, i / 2 % 2 == 0, i / 4 == 0));
                    continue;
                }
                GeometryBase g = o.Geometry.Duplicate();
                if (g.Transform(InstanceXform)) box.Union(g.GetBoundingBox(true));
            }
            return box;
        }
    }

    /// <summary>A block definition: objects kept outside the object table, placed by InstanceObjects.</summary>
    public class InstanceDefinition
    {
        internal InstanceDefinition(int index, string name, string description, RhinoObject[] objects)
        {
            Index = index; Name = name; Description = description; Objects = objects;
        }
        public Guid Id { get; } = Guid.NewGuid();
        public int Index { get; }
        public string Name { get; }
        public string Description { get; }
        internal RhinoObject[] Objects { get; }
        public RhinoObject[] GetObjects() => (RhinoObject[])Objects.Clone();
    }

    /// <summary>A reference to a document object by id, resolved in the document active when it was made.
    /// Geometry getters return copies (editing them does not change the document); null for other kinds or unknown ids.</summary>
    public class ObjRef
    {
        private readonly RhinoDoc? doc;

        public ObjRef(Guid id) : this(RhinoDoc.ActiveDoc, id) { }
        public ObjRef(RhinoDoc doc, Guid id) { this.doc = doc; ObjectId = id; }

        public Guid ObjectId { get; }
        public RhinoObject? Object() => doc?.Objects.Find(ObjectId);
        private GeometryBase? Geometry() => Object()?.Geometry;

        /// <summary>A brep object's brep, or an extrusion object's ToBrep().</summary>
        public Brep? Brep() => Geometry() switch
        {
            Brep b => (Brep)b.Duplicate(),
            Extrusion e => e.ToBrep(),
            _ => null,
        };
        public Mesh? Mesh() => (Geometry() as Mesh)?.Duplicate() as Mesh;
        public Point? Point() => (Geometry() as Point)?.Duplicate() as Point;
        public PointCloud? PointCloud() => (Geometry() as PointCloud)?.Duplicate() as PointCloud;
    }

    public class RhinoObjectEventArgs : EventArgs
    {
        internal RhinoObjectEventArgs(RhinoObject obj) { TheObject = obj; }
        public RhinoObject TheObject { get; }
        public Guid ObjectId => TheObject.Id;
    }

    public class RhinoReplaceObjectEventArgs : EventArgs
    {
        internal RhinoReplaceObjectEventArgs(RhinoDoc document, RhinoObject oldObject, RhinoObject newObject)
        {
            Document = document; OldRhinoObject = oldObject; NewRhinoObject = newObject;
        }
        public RhinoDoc Document { get; }
        public Guid ObjectId => NewRhinoObject.Id;
        public RhinoObject OldRhinoObject { get; }
        public RhinoObject NewRhinoObject { get; }
    }

    public class RhinoDeselectAllObjectsEventArgs : EventArgs
    {
        internal RhinoDeselectAllObjectsEventArgs(RhinoDoc document, int objectCount) { Document = document; ObjectCount = objectCount; }
        public RhinoDoc Document { get; }
        public int ObjectCount { get; }
    }
}

namespace Rhino.DocObjects.Custom
{
    /// <summary>Data a plug-in attaches to object attributes.</summary>
    public abstract class UserData
    {
        public virtual string Description => GetType().Name;
    }

    public class UserDataList : List<UserData>
    {
        public UserDataList() { }
        public UserDataList(IEnumerable<UserData> items) : base(items) { }
        public UserData? Find(Type userdataType) => this.FirstOrDefault(userdataType.IsInstanceOfType);
    }
}
