/*
 * Keeps one static, settable MeshingParameters shared process-wide, initialised to Rhino's default
 * analysis mesh.
 */
using Rhino;
using Rhino.Geometry;


internal class AnalysisMeshSettings {

    private static MeshingParameters meshParameters = MeshingParameters.DefaultAnalysisMesh;


    public static MeshingParameters MeshParameters { get => meshParameters; set => meshParameters = value; }


}
