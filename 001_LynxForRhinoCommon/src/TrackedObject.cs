/*
 * Wraps a Rhino object id together with a stored runtime serial number, and supplies static
 * helpers that turn user picks into these wrappers, remove duplicates, split them against the live
 * document and detect whether any tracked object has changed. Equality, hashing and both operators
 * compare only ObjectId, so the serial number plays no part in List.Contains, Remove or hashed
 * lookups. SelectObjects creates entries with serial 0. RefreshSerials and
 * RefreshSerialsWithChanges then write the current runtime serial into each entry in place, and
 * they report a change when a serial differs or was still 0.
 */
using System;
using System.Collections.Generic;
using Rhino.DocObjects;

using Rhino.Commands;
using Rhino.Input.Custom;
using Rhino;


/// <summary>
/// Implementing IEquatable makes List.Contains and List.Remove, as used in Union and Difference, go
/// through the id comparison below rather than reference equality.
/// </summary>
internal class TrackedObject : IEquatable<TrackedObject>
{
    private Guid m_guid;
    /// <summary>
    /// Zero means no serial has been recorded yet, and both refresh methods treat a stored 0 as a
    /// change.
    /// </summary>
    private int m_serialNumber;

    public TrackedObject()
    {
    }

    public Guid ObjectId { get => m_guid; set => m_guid = value; }
    public int SerialNumber { get => m_serialNumber; set => m_serialNumber = value; }


    /// <summary>
    /// Two wrappers are equal when their ObjectIds match, whatever their SerialNumber, so an entry
    /// holding an outdated serial still matches a fresh copy of itself.
    /// </summary>
    public bool Equals(TrackedObject? other)
    {
        // Null check 1st
        if (other == null)
        {
            return false;
        }

        // Objects are equal when they point at the same Rhino object id
        else if (this.ObjectId == other.ObjectId)
        {
            return true;
        }

        else
        {
            return false;
        }
    }

    // Default Equals 
    public override bool Equals(object? obj)
    {
        // Null check 1st
        if (obj == null)
        {
            return false;
        }

        // Any argument that is not a TrackedObject becomes null here and compares unequal.
        TrackedObject? rObj = obj as TrackedObject;

        if (rObj == null)
        {
            return false;
        }

        else
        {
            return Equals(rObj);
        }
    }


    /// <summary>
    /// Must stay consistent with Equals: both use ObjectId only, so equal wrappers always produce
    /// the same hash.
    /// </summary>
    public override int GetHashCode()
    {
        // Get hashcode from the object id
        return this.ObjectId.GetHashCode();
    }

    // Operator overload: '==' -> use Equals method
    public static bool operator ==(TrackedObject lhs, TrackedObject rhs)
    {
        // Casting to object stops this operator from calling itself; when either side is null,
        // Object.Equals returns true only if both are null.
        if ((object)lhs == null || (object)rhs == null)
        {
            return Object.Equals(lhs, rhs);
        }

        return lhs.Equals(rhs);
    }

    // Operator overload: '!=' -> use Equals method
    public static bool operator !=(TrackedObject lhs, TrackedObject rhs)

    {
        // Mirrors the == operator, so a != b is always the negation of a == b, null operands
        // included.
        if ((object)lhs == null || (object)rhs == null)
        {
            return !Object.Equals(lhs, rhs);
        }

        return !(lhs.Equals(rhs));
    }



    /// <summary>
    /// Removes duplicate customObjectRefs based on guids
    /// </summary>
    /// <param name="rObjs"></param>
    /// <returns></returns>
    public static List<TrackedObject> FilterExisting(List<TrackedObject> rObjs)
    {
        // Ids already accepted, so only the first wrapper for each id is kept, in input order.
        List<Guid> guids = new List<Guid>();
        List<TrackedObject> cleanObjRefs = new List<TrackedObject>();

        foreach (TrackedObject rObjRef in rObjs)
        {
            bool isDupe = false;

            if (guids.Contains(rObjRef.ObjectId))
            {
                isDupe = true;
            }


            if (!isDupe)
            {
                // Ids that no longer resolve to a RhinoObject are dropped and never added to
                // guids, so a repeat of that id is looked up again and dropped as well; for
                // example, [A, missing B, A] returns [A].
                if (new ObjRef(rObjRef.ObjectId).Object() != null)
                {
                    guids.Add(rObjRef.ObjectId);
                    cleanObjRefs.Add(rObjRef);
                }
            }
        }

        return cleanObjRefs;
    }



    /// <summary>
    /// Splits the existing objects, without duplicates, into selectable and non-selectable object refs
    /// </summary>
    /// <param name="rObjs"></param>
    /// <returns></returns>
    public static (List<TrackedObject> allObjs, List<TrackedObject> selectable, List<TrackedObject> nonSelectable) Partition(List<TrackedObject> rObjs)
    {
        // The same removal of duplicates and missing objects as in FilterExisting; each kept entry
        // also goes into exactly one of the selectable or non-selectable lists.
        List<Guid> guids = new List<Guid>();

        List<TrackedObject> cleanObjRefs = new List<TrackedObject>();
        List<TrackedObject> selectableObjRefs = new List<TrackedObject>();
        List<TrackedObject> nonSelectableObjRefs = new List<TrackedObject>();

        foreach (TrackedObject rObj in rObjs)
        {
            bool isDupe = false;

            if (guids.Contains(rObj.ObjectId))
            {
                isDupe = true;
            }


            if (!isDupe)
            {
                // The object is resolved once here and reused for the selectability test.
                RhinoObject? rhinoObject = new ObjRef(rObj.ObjectId).Object();
                if (rhinoObject != null)
                {
                    guids.Add(rObj.ObjectId);
                    cleanObjRefs.Add(rObj);

                    if (rhinoObject.IsSelectable(true, true, true, false)) // ignore selection state, ignore gripped, ignore layer locking, ignore layer visibility
                    {
                        selectableObjRefs.Add(rObj);
                    }
                    else
                    {
                        nonSelectableObjRefs.Add(rObj);
                    }

                }
            }
        }

        // For example, [A, A, B], where A is not selectable and B is, returns ([A, B], [B], [A]).
        return (cleanObjRefs, selectableObjRefs, nonSelectableObjRefs);
    }

    /// <summary>
    /// Select command object selection via Rhino geometry filtering - helper function
    /// </summary>
    /// <param name="type"></param>
    public static List<TrackedObject> SelectObjects(ObjectType type, string commandPrompt, int minimum = 0, int maximum = 1000000000)

    {
        // The list stays empty when the get does not return Success; otherwise every entry gets
        // serial 0, so the next refresh reports a change.
        List<TrackedObject> customObjList = new List<TrackedObject>();
        // run the select object command
        GetObject go = new GetObject();
        go.SetCommandPrompt(commandPrompt);
        // Turning off reference and sub-object picks means each ObjRef stands for a whole document
        // object, whose ObjectId is all that is kept.
        go.ReferenceObjectSelect = false;
        go.SubObjectSelect = false;
        // The ObjectType flags passed in decide which kinds of geometry the user may pick.
        go.GeometryFilter = type;

        // The minimum and maximum counts are passed straight through to the interactive get.
        go.GetMultiple(minimum, maximum);


        // Check if command was succesful and populate the list with the 
        // object refs added by the user
        if (go.CommandResult() == Result.Success)
        {
            int objectCount = go.ObjectCount;

            for (int i = 0; i < objectCount; i++)
            {
                ObjRef rObjRef = go.Object(i);
                TrackedObject tempCustomObj = new TrackedObject
                {
                    ObjectId = rObjRef.ObjectId,
                    SerialNumber = 0
                };
                customObjList.Add(tempCustomObj);
            }

            RhinoApp.WriteLine(String.Format("Lynx4D:: {0} object/s selected", objectCount));
        }

        return customObjList;
    }

    /// <summary>
    /// Add to customObjList a list of other Lynx4D customObjRef
    /// </summary>
    /// <param name="customObjList"></param>
    /// <param name="customObjListToAdd"></param>
    /// <returns></returns>
    public static List<TrackedObject> Union(List<TrackedObject> customObjList, List<TrackedObject> customObjListToAdd)

    {
        // The first list is copied, so neither input is modified; incoming entries whose ObjectId
        // is already present are skipped, which means [A, B] with [B, C, C] gives [A, B, C],
        // although duplicates already inside the first list are kept.
        List<TrackedObject> pendingCustomObjRefList = new List<TrackedObject>(customObjList);

        foreach (TrackedObject rObjRef in customObjListToAdd)
        {
            if (!pendingCustomObjRefList.Contains(rObjRef))
            {
                pendingCustomObjRefList.Add(rObjRef);
            }
        }

        return pendingCustomObjRefList;
    }


    /// <summary>
    /// Remove from customObjList a list of other objects
    /// </summary>
    /// <param name="customObjList"></param>
    /// <param name="customObjListToAdd"></param>
    /// <returns></returns>
    public static List<TrackedObject> Difference(List<TrackedObject> customObjList, List<TrackedObject> customObjListToAdd)
    {
        // List.Remove deletes only the first match per incoming entry, so [A, A, B] minus [A]
        // leaves [A, B].
        List<TrackedObject> pendingCustomObjRefList = new List<TrackedObject>(customObjList);

        foreach (TrackedObject rObjRef in customObjListToAdd)
        {
            if (pendingCustomObjRefList.Contains(rObjRef))
            {
                pendingCustomObjRefList.Remove(rObjRef);
            }
        }

        return pendingCustomObjRefList;
    }


    /// <summary>
    /// Check seralNumber against list, and updates these serial numbers
    /// </summary>
    /// <param name="oldCustomObjList"></param>
    /// <returns></returns>
    public static (bool updateRequired, List<TrackedObject> newCustomObjList) RefreshSerials(List<TrackedObject> oldCustomObjList)
    {
        // Each wrapper's SerialNumber is overwritten in place, so the returned list holds the same
        // instances as the input.
        bool updateRequired = false;
        List<TrackedObject> newCustomObjList = new List<TrackedObject>();

        foreach (TrackedObject customObj in oldCustomObjList)
        {
            int oldSerialNumber = customObj.SerialNumber;
            // A serial that differs from the stored one means the id now resolves to a different
            // runtime object instance.
            int newserialNumber = Convert.ToInt32(new ObjRef(customObj.ObjectId).Object().RuntimeSerialNumber);

            // For example, a stored 0 from SelectObjects and a live 57 give true; a stored 57 and
            // a live 57 leave the flag unchanged.
            if (oldSerialNumber != newserialNumber || oldSerialNumber == 0)
            {
                updateRequired = true;
            }

            // The serial is written whatever the outcome, so an immediate second call reports no
            // change unless the serials have moved again.
            customObj.SerialNumber = newserialNumber;

            newCustomObjList.Add(customObj);
        }

        return (updateRequired, newCustomObjList);
    }


    /// <summary>
    /// Works like RefreshSerials but also compares the list against preCheckCustomList, so a change
    /// in membership is reported even when every serial is unchanged.
    /// </summary>
    public static (bool updateRequired, List<TrackedObject> newCustomObjList) RefreshSerialsWithChanges(List<TrackedObject> oldCustomObjList, List<TrackedObject> preCheckCustomList)
    {
        bool updateRequired = false;

        List<TrackedObject> newCustomObjList = new List<TrackedObject>();

        // When the counts differ, an update is flagged at once and the serials are refreshed
        // without being compared.
        if (oldCustomObjList.Count != preCheckCustomList.Count)
        {
            updateRequired = true;

            foreach (TrackedObject customObj in oldCustomObjList)
            {
                int newserialNumber = Convert.ToInt32(new ObjRef(customObj.ObjectId).Object().RuntimeSerialNumber);


                customObj.SerialNumber = newserialNumber;


                newCustomObjList.Add(customObj);
            }
        }

        else
        {
            foreach (TrackedObject customObj in oldCustomObjList)
            {
                int oldSerialNumber = customObj.SerialNumber;
                int newserialNumber = Convert.ToInt32(new ObjRef(customObj.ObjectId).Object().RuntimeSerialNumber);


                customObj.SerialNumber = newserialNumber;

                newCustomObjList.Add(customObj);


                // Equal lengths are not enough to prove equal membership, so this comparison is
                // still needed.
                if (oldSerialNumber != newserialNumber || oldSerialNumber == 0)
                {
                    updateRequired = true;
                }

                else
                {

                    // Membership is checked only when the serial is unchanged, and Contains
                    // compares by ObjectId; for example, old [A, B] against a pre-check of [A, C]
                    // with stable serials gives true because B is absent.
                    if (!preCheckCustomList.Contains(customObj))
                    {
                        updateRequired = true;
                    }
                }


            }
        }




        // The same instances come back with their updated serials, whichever branch ran.
        return (updateRequired, newCustomObjList);
    }
}
