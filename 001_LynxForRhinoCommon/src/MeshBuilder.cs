using System.Collections.Generic;
using System.Linq;

using Rhino.Geometry;
using Rhino.Display;
using Rhino.DocObjects;
using Rhino.Geometry.Collections;


internal class MeshBuilder
{

    /// <summary>
    /// Appends into the first list item itself, so that mesh is changed in place; returns null for
    /// an empty list.
    /// </summary>
    static Mesh CombineMeshList(List<Mesh> meshList)
    {
        Mesh? combinedMesh = null;
        foreach (Mesh _meshItem in meshList)
        {
            if (combinedMesh is null)
            {
                combinedMesh = _meshItem;


            }

            else
            {
                combinedMesh.Append(_meshItem);
            }

        }
        return combinedMesh;
    }




    /// <summary>
    /// Same as CombineMeshList for arrays: the first mesh is mutated and an empty array gives null.
    /// </summary>
    static Mesh combineMeshes(Mesh[] meshList)
    {
        Mesh? combinedMesh = null;
        foreach (Mesh _meshItem in meshList)
        {
            if (combinedMesh is null)
            {
                combinedMesh = _meshItem;


            }

            else
            {
                combinedMesh.Append(_meshItem);
            }

        }
        return combinedMesh;
    }




    // Function to mesh a Brep
#pragma warning disable CS8602 // Dereference of a possibly null reference.
    public static Mesh MeshFromBrep(Brep brep_in, MeshingParameters meshSettings)
    {

        Mesh? brepMesh = null;

        Mesh[] brepMeshList = Mesh.CreateFromBrep(brep_in, meshSettings);


        // A mesh object

        // Check there is at least one mesh that has been returned from Convert Brep to
        // Mesh method and add it to single Mesh Object called "brepMesh"
        // If there is more than 1 item in the mesh list, then call the combineMeshes
        // method which handles this

        if (brepMeshList?.Count() == 1)
        {
            brepMesh = brepMeshList[0];
        }
        else if (brepMeshList?.Count() > 1)
        {
            brepMesh = combineMeshes(brepMeshList);
        }
        return brepMesh;
    }

    // Function to mesh a Surface
    public static Mesh MeshFromSurface(Surface srf_in, MeshingParameters meshSettings)
    {
        return MeshFromBrep(srf_in.ToBrep(), meshSettings);
    }



    /// <summary>
    /// Mesh a Rhino brep/mesh from an CustomObjRef
    /// </summary>
    /// <param name="customObjectRef"></param>
    /// <returns></returns>
    public static Mesh MeshFromObject(TrackedObject customObjectRef, MeshingParameters meshSettings)
    {


        List<Mesh> geometryMeshes = new List<Mesh>();

        ObjRef rObjRef = new ObjRef(customObjectRef.ObjectId);

        if (rObjRef is not null)
        {
            Brep? brep = rObjRef.Brep();

            if (brep is not null)
            {
                Mesh[] brepMeshList = Mesh.CreateFromBrep(brep, meshSettings);
                geometryMeshes.AddRange(brepMeshList ?? new Mesh[0]);

            }


            else
            {

                // Could be Instance Objects with various other geometry in the them

                InstanceObject? insObj = rObjRef.Object() as InstanceObject;

                if (insObj is not null)
                {
                    foreach (GeometryBase geometry in InstanceExploder.ExplodeInstance(insObj))
                    {

                        if (geometry is Brep)
                        {

                            Mesh[] brepMeshList = Mesh.CreateFromBrep(geometry as Brep, meshSettings);
                            geometryMeshes.AddRange(brepMeshList ?? new Mesh[0]);
                        }

                        if (geometry is Extrusion)
                        {

                            Mesh[] brepMeshList = Mesh.CreateFromBrep((geometry as Extrusion).ToBrep(), meshSettings);
                            geometryMeshes.AddRange(brepMeshList ?? new Mesh[0]);
                        }

                        if (geometry is Mesh)
                        {
                            geometryMeshes.Add((Mesh)geometry);

                        }


                    }


                }
                // Must be a plain mesh 
                else
                {
                    Mesh? mesh = rObjRef.Mesh();

                    if (mesh is not null)
                    {
                        geometryMeshes.Add(mesh);
                    }
                }
            }
        }

        return CombineMeshList(geometryMeshes);
    }



    /// <summary>
    /// Mesh a list of Rhino breps from a list of  CustomObjRef
    /// CustomObjRef
    /// </summary>

    /// <returns>Returns a list of combined meshes for display, one for each object that meshes</returns>
    public static List<Mesh> MeshFromObjects(List<TrackedObject> customObjectList, MeshingParameters meshSettings)

    {


        List<Mesh> outMeshes = new List<Mesh>();


        // Add seperate meshees to a list which we then pass to the combiine method
        // to turn them into a single mesh object for each CustomObjRef

        foreach (TrackedObject brepCustomObjectRef in customObjectList)
        {

            Mesh mesh = MeshFromObject(brepCustomObjectRef, meshSettings);
            if (mesh is not null) outMeshes.Add(mesh);


        }

        return outMeshes;
    }


    /// <summary>
    /// Colour a combined array of  (tri and quad)  meshes acording to the list of face colours
    /// </summary>
    /// <param name="mesh"></param>
    /// <param name="faceColors"></param>
    /// <returns></returns>
    public static Mesh ApplyFaceColors(Mesh mesh, List<System.Drawing.Color> faceColors)
    {
        MeshFaceList meshFaceList = mesh.Faces;
        MeshVertexList meshVertexList = mesh.Vertices;


        Mesh newlyDefinedMesh = new Mesh();

        int count = 0;
        // The loop runs over colours, so extra colours beyond the face count throw, and fewer
        // leave the remaining faces out.
        for (int i = 0; i < faceColors.Count; i++)
        {
            MeshFace meshFace = meshFaceList[i];
            System.Drawing.Color color = faceColors[i];

            newlyDefinedMesh.Vertices.Add(meshVertexList[meshFace.A]);
            newlyDefinedMesh.Vertices.Add(meshVertexList[meshFace.B]);
            newlyDefinedMesh.Vertices.Add(meshVertexList[meshFace.C]);
            newlyDefinedMesh.VertexColors.Add(color);
            newlyDefinedMesh.VertexColors.Add(color);
            newlyDefinedMesh.VertexColors.Add(color);

            if (meshFace.IsQuad)
            {
                newlyDefinedMesh.Vertices.Add(meshVertexList[meshFace.D]);
                newlyDefinedMesh.VertexColors.Add(color);

            }


            if (meshFace.IsQuad)
            {
                // Each face gets its own run of vertices; after a triangle and a quad, count moves
                // 0, 3, 7.
                newlyDefinedMesh.Faces.AddFace(count, count + 1, count + 2, count + 3);
                count += 4;
            }
            else if (meshFace.IsTriangle)
            {
                newlyDefinedMesh.Faces.AddFace(count, count + 1, count + 2);
                count += 3;
            }

        }

        return newlyDefinedMesh;
    }
}
#pragma warning restore CS8602 // Dereference of a possibly null reference.
