using System;
using System.Collections.Generic;
using Rhino.Geometry;
using Rhino.DocObjects;


// Instance Object Conversion:
// Instance Objects store the BREP/MESH Geometry of ALL the objects they contain.
// If we need to display the individual objects of an instance object, 
// we need to GET THE TRANSFORM OF EACH OBJECT STORED (which contains the offset from the 0,0,0 location)
// and transform the instanced object geomery by this offset.

// The below considers the parent transforms too; in the case of an instance of an instance.
// In this case the assumption is the outer most instance (in a nested instance set up) will
// likely have the transform values; the inner instances (the ones being called by the respective outer if),
// will likely have 0 transform because, the parents of the parents - likely things moved the object
// to the desired location.



internal class InstanceExploder
{

    /// <summary>
    /// Returns a list of breps/meshes of the passed in Instance
    /// </summary>
    /// <param name="instObj"></param>
    /// <returns></returns>
    public static List<GeometryBase> ExplodeInstance(InstanceObject instObj)
    {
        List<GeometryBase> instanceObjectGeometryListClean = new List<GeometryBase>();
        convertInstanceObjectIntoBrepandMesh(instObj, Transform.Identity, ref instanceObjectGeometryListClean);

        return instanceObjectGeometryListClean;
    }



    // Private helper function to recursively handle nested objects
    private static bool convertInstanceObjectIntoBrepandMesh(InstanceObject rObject_in, Transform parentTM_in, ref List<GeometryBase> instanceObjectGeometryListClean)
    {

        // Nested instances reach here with the parent transform already applied, so ids and
        // definitions are checked at each level.
        if (rObject_in is null) return false;

        InstanceDefinition? insDef = rObject_in.InstanceDefinition;

        if (insDef is null) return false;



        // Get the objects transform (including the parent transforms if there are any)


        Transform currentTM = parentTM_in * rObject_in.InstanceXform;


        // True for a valid transform, the identity included (a block placed where it was defined);
        // when it is false nothing from this level is added, though nested instances below are
        // still visited.
        bool transformIsValid = currentTM.IsValid;

        ObjectAttributes attributes = rObject_in.Attributes.Duplicate();
        attributes.ObjectId = Guid.Empty;



        // Display All the instance definition objects 

        RhinoObject[] rObjects = insDef.GetObjects();

        foreach (RhinoObject rObject in rObjects)

        {


            if (rObject is not null)

            {
                if (rObject is InstanceObject)
                {
                    convertInstanceObjectIntoBrepandMesh((InstanceObject)rObject, currentTM, ref instanceObjectGeometryListClean);
                    continue;
                };


                GeometryBase convertedGeometry = rObject.DuplicateGeometry();


                // Transform the object of the instance definition
                // into the correct space


                if (transformIsValid)
                {

                    // A non-similarity transform cannot be applied to some geometry as is; curves
                    // that refuse MakeDeformable are swapped for a NURBS copy.
                    if (currentTM.SimilarityType == TransformSimilarityType.NotSimilarity
                    && !convertedGeometry.MakeDeformable())
                    {

                        if (convertedGeometry.ObjectType == ObjectType.Curve)
                        {
                            Curve? tempDupeCurve = convertedGeometry as Curve;
                            if (tempDupeCurve is not null) convertedGeometry = tempDupeCurve.ToNurbsCurve();

                        }

                    }

                    if (convertedGeometry.Transform(currentTM))



                    {


                        // A mirroring transform turns the normals inward, so surfaces and meshes
                        // are flipped to shade the right side out.
                        if (currentTM.SimilarityType == TransformSimilarityType.OrientationReversing)
                        {


                            // Deal with the mirooring on display


                            // Flip it 

                            if (convertedGeometry is Brep)
                            {
                                Brep brep = (convertedGeometry as Brep);
                                brep.Flip();

                                instanceObjectGeometryListClean.Add(brep);


                            }

                            // Extrusions cannot be flipped directly, so they are converted to a
                            // Brep first; points and point clouds are dropped for mirrored
                            // instances.
                            if (convertedGeometry is Extrusion)
                            {
                                Extrusion extrusion = (convertedGeometry as Extrusion);
                                Brep brep = extrusion.ToBrep();

                                brep.Flip();

                                instanceObjectGeometryListClean.Add(brep);


                            }

                            if (convertedGeometry is Mesh)
                            {
                                Mesh mesh = (convertedGeometry as Mesh);
                                mesh.Flip(true, true, true);


                                instanceObjectGeometryListClean.Add(mesh);


                            }


                        }
                        else
                        {


                            if (convertedGeometry is Brep)
                            {

                                instanceObjectGeometryListClean.Add(convertedGeometry as Brep);


                            }

                            if (convertedGeometry is Extrusion)
                            {

                                instanceObjectGeometryListClean.Add(convertedGeometry as Extrusion);


                            }

                            if (convertedGeometry is PointCloud)
                            {

                                instanceObjectGeometryListClean.Add(convertedGeometry as PointCloud);


                            }

                            if (convertedGeometry is Point)
                            {

                                instanceObjectGeometryListClean.Add(convertedGeometry as Point);


                            }

                            if (convertedGeometry is Mesh)
                            {

                                instanceObjectGeometryListClean.Add(convertedGeometry as Mesh);


                            }


                        }

                    }


                }


            }
        }


        return true;

    }

}
