/*
 * Flattens tracked objects into nested lists of coordinates, so shapes travel as plain numbers
 * along with a flag saying whether any were found. CollectShadowGeometry picks the gathering
 * routine from the session's point mode. It then turns each mesh into one shape of four-corner
 * faces, and each point, standalone or from a cloud, into a one-face, one-corner shape. Shapes
 * come in a fixed order: meshes first, then cloud points, then standalone points.
 */
using System.Collections.Generic;

internal class ShadowGeometryCollector {
	/// <summary>
	/// The nesting runs shape, then faces, then corners, then [X, Y, Z]; a point gives [[[X, Y,
	/// Z]]].
	/// </summary>
	private static System.Collections.Generic.List<System.Collections.Generic.List<System.Collections.Generic.List<double>>> PointToList(Rhino.Geometry.Point3d point) {
		System.Collections.Generic.List<System.Collections.Generic.List<System.Collections.Generic.List<double>>> result = new System.Collections.Generic.List<System.Collections.Generic.List<System.Collections.Generic.List<double>>>();
		System.Collections.Generic.List<System.Collections.Generic.List<double>> face = new System.Collections.Generic.List<System.Collections.Generic.List<double>>();
		System.Collections.Generic.List<double> coordinates = new System.Collections.Generic.List<double>(){point.X, point.Y, point.Z};
		face.Add(coordinates);
		result.Add(face);
		return result;
	}

	/// <summary>
	/// Each face gives four corners. For a triangle, GetFaceVertices reports the third vertex again
	/// as the fourth, so triangles and quads share one layout.
	/// </summary>
	private static System.Collections.Generic.List<System.Collections.Generic.List<System.Collections.Generic.List<double>>> MeshToList(Rhino.Geometry.Mesh mesh) {
		System.Collections.Generic.List<System.Collections.Generic.List<System.Collections.Generic.List<double>>> faceList = new System.Collections.Generic.List<System.Collections.Generic.List<System.Collections.Generic.List<double>>>();
		Rhino.Geometry.Collections.MeshFaceList faces = mesh.Faces;
		for (int i = 0; i < faces.Count; i++) {
			Rhino.Geometry.Point3f vertex1 = default(Rhino.Geometry.Point3f);
			Rhino.Geometry.Point3f vertex2 = default(Rhino.Geometry.Point3f);
			Rhino.Geometry.Point3f vertex3 = default(Rhino.Geometry.Point3f);
			Rhino.Geometry.Point3f vertex4 = default(Rhino.Geometry.Point3f);
			faces.GetFaceVertices(i, out vertex1, out vertex2, out vertex3, out vertex4);
			// The single-precision vertex coordinates widen to double here.
			System.Collections.Generic.List<double> corner1 = new System.Collections.Generic.List<double>(){vertex1.X, vertex1.Y, vertex1.Z};
			System.Collections.Generic.List<double> corner2 = new System.Collections.Generic.List<double>(){vertex2.X, vertex2.Y, vertex2.Z};
			System.Collections.Generic.List<double> corner3 = new System.Collections.Generic.List<double>(){vertex3.X, vertex3.Y, vertex3.Z};
			System.Collections.Generic.List<double> corner4 = new System.Collections.Generic.List<double>(){vertex4.X, vertex4.Y, vertex4.Z};
			System.Collections.Generic.List<System.Collections.Generic.List<double>> faceCorners = new System.Collections.Generic.List<System.Collections.Generic.List<double>>(){corner1, corner2, corner3, corner4};
			faceList.Add(faceCorners);
		}
		return faceList;
	}

	public static (System.Collections.Generic.List<System.Collections.Generic.List<System.Collections.Generic.List<System.Collections.Generic.List<double>>>>, LynxCommon.Constants.EAnalysis_CSPD_Shadow_Result) CollectShadowGeometry(DocumentSession session, System.Collections.Generic.List<TrackedObject> trackedObjects) {
		System.Collections.Generic.List<Rhino.Geometry.Mesh> meshes = new System.Collections.Generic.List<Rhino.Geometry.Mesh>();
		System.Collections.Generic.List<Rhino.Geometry.PointCloud> pointClouds = new System.Collections.Generic.List<Rhino.Geometry.PointCloud>();
		System.Collections.Generic.List<Rhino.Geometry.Point> points = new System.Collections.Generic.List<Rhino.Geometry.Point>();
		System.Collections.Generic.List<System.Collections.Generic.List<System.Collections.Generic.List<System.Collections.Generic.List<double>>>> shapes = new System.Collections.Generic.List<System.Collections.Generic.List<System.Collections.Generic.List<System.Collections.Generic.List<double>>>>();
		// Fixed mode meshes with the session's ObjectMode settings, and Selected mode with
		// BrepShadowMesher's profile settings. Any other mode leaves all lists empty and returns
		// ThereIsNotMeshes.
		if (session.ShadowAnalysis.PointMode == AnalysisController.PointMode2.Fixed) {
			(List<Rhino.Geometry.Mesh>, List<Rhino.Geometry.PointCloud>, List<Rhino.Geometry.Point>) sceneGeometry = GeometryCollector.CollectSceneObjects(session, trackedObjects);
			meshes = sceneGeometry.Item1;
			pointClouds = sceneGeometry.Item2;
			points = sceneGeometry.Item3;
		}
		else if (session.ShadowAnalysis.PointMode == AnalysisController.PointMode2.Selected) {
			(List<Rhino.Geometry.Mesh>, List<Rhino.Geometry.PointCloud>, List<Rhino.Geometry.Point>) selectedGeometry = BrepShadowMesher.CollectSelectedGeometry(trackedObjects);
			meshes = selectedGeometry.Item1;
			pointClouds = selectedGeometry.Item2;
			points = selectedGeometry.Item3;
		}
		foreach (Rhino.Geometry.Mesh mesh in meshes) {
			shapes.Add(MeshToList(mesh));
		}
		foreach (Rhino.Geometry.PointCloud pointCloud in pointClouds) {
			// Each cloud point becomes its own shape, so a cloud of 3 points adds 3 shapes.
			foreach (Rhino.Geometry.Point3d point in pointCloud.GetPoints()) {
				shapes.Add(PointToList(point));
			}
		}
		foreach (Rhino.Geometry.Point point in points) {
			shapes.Add(PointToList(point.Location));
		}
		// Points alone are enough for ThereIsMeshes: a single standalone point makes Count 1.
		if (shapes.Count > 0) {
			return (shapes, LynxCommon.Constants.EAnalysis_CSPD_Shadow_Result.ThereIsMeshes);
		}
		return (shapes, LynxCommon.Constants.EAnalysis_CSPD_Shadow_Result.ThereIsNotMeshes);
	}
}
