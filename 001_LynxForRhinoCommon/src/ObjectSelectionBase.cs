/*
 * Abstract holder of a tracked-object list and a Guid list; the Guid list starts empty, but the
 * object list starts null until assigned.
 */
using Rhino.Render;
using Rhino;
using System.Collections.Generic;
using Rhino.DocObjects;
using System;


internal abstract class ObjectSelectionBase
{

    private List<TrackedObject> objects;


    private List<System.Guid> objectIds = new List<System.Guid>();
    public List<TrackedObject> Objects { get => objects; set => objects = value; }

    public List<System.Guid> ObjectIds { get => objectIds; set => objectIds = value; }
}
