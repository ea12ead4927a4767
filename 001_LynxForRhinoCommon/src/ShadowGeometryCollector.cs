using System.Collections.Generic;

internal class ShadowGeometryCollector {
	/// <summary>
	/// Wraps one point in the same three-level shape a mesh uses, so the caller can treat it as a
	/// one-vertex "face" in a single list alongside mesh faces.
	/// </summary>
	private static System.Collections.Generic.List<System.Collections.Generic.List<System.Collections.Generic.List<double>>> PointToList(Rhino.Geometry.Point3d r) {
		System.Collections.Generic.List<System.Collections.Generic.List<System.Collections.Generic.List<double>>> result = new System.Collections.Generic.List<System.Collections.Generic.List<System.Collections.Generic.List<double>>>();
		System.Collections.Generic.List<System.Collections.Generic.List<double>> list = new System.Collections.Generic.List<System.Collections.Generic.List<double>>();
		System.Collections.Generic.List<double> list2 = new System.Collections.Generic.List<double>(){r.X, r.Y, r.Z};
		list.Add(list2);
		result.Add(list);
		return result;
	}

	/// <summary>
	/// Produces one entry per face, each holding exactly four XYZ triples. Triangles come back with
	/// the fourth vertex repeating the third, so consumers see a duplicate corner rather than a
	/// shorter list.
	/// </summary>
	private static System.Collections.Generic.List<System.Collections.Generic.List<System.Collections.Generic.List<double>>> MeshToList(Rhino.Geometry.Mesh r) {
		System.Collections.Generic.List<System.Collections.Generic.List<System.Collections.Generic.List<double>>> list = new System.Collections.Generic.List<System.Collections.Generic.List<System.Collections.Generic.List<double>>>();
		Rhino.Geometry.Collections.MeshFaceList faces = r.Faces;
		for (int i = 0; i < faces.Count; i++) {
			Rhino.Geometry.Point3f vertex = default(Rhino.Geometry.Point3f);
			Rhino.Geometry.Point3f vertex2 = default(Rhino.Geometry.Point3f);
			Rhino.Geometry.Point3f vertex3 = default(Rhino.Geometry.Point3f);
			Rhino.Geometry.Point3f vertex4 = default(Rhino.Geometry.Point3f);
			faces.GetFaceVertices(i, out vertex, out vertex2, out vertex3, out vertex4);
			System.Collections.Generic.List<double> item = new System.Collections.Generic.List<double>(){vertex.X, vertex.Y, vertex.Z};
			System.Collections.Generic.List<double> item2 = new System.Collections.Generic.List<double>(){vertex2.X, vertex2.Y, vertex2.Z};
			System.Collections.Generic.List<double> item3 = new System.Collections.Generic.List<double>(){vertex3.X, vertex3.Y, vertex3.Z};
			System.Collections.Generic.List<double> item4 = new System.Collections.Generic.List<double>(){vertex4.X, vertex4.Y, vertex4.Z};
			System.Collections.Generic.List<System.Collections.Generic.List<double>> item5 = new System.Collections.Generic.List<System.Collections.Generic.List<double>>(){item, item2, item3, item4};
			list.Add(item5);
		}
		return list;
	}

	/// <summary>
	/// Flattens the chosen objects into a list of shapes, meshes first, then point-cloud points,
	/// then single points, and reports whether anything was produced. An empty or unmatched
	/// selection yields an empty list with ThereIsNotMeshes, never null.
	/// </summary>
	public static (System.Collections.Generic.List<System.Collections.Generic.List<System.Collections.Generic.List<System.Collections.Generic.List<double>>>>, LynxCommon.Constants.EAnalysis_CSPD_Shadow_Result) CollectShadowGeometry(DocumentSession r, System.Collections.Generic.List<TrackedObject> ss) {
		System.Collections.Generic.List<Rhino.Geometry.Mesh> list = new System.Collections.Generic.List<Rhino.Geometry.Mesh>();
		System.Collections.Generic.List<Rhino.Geometry.PointCloud> list2 = new System.Collections.Generic.List<Rhino.Geometry.PointCloud>();
		System.Collections.Generic.List<Rhino.Geometry.Point> list3 = new System.Collections.Generic.List<Rhino.Geometry.Point>();
		System.Collections.Generic.List<System.Collections.Generic.List<System.Collections.Generic.List<System.Collections.Generic.List<double>>>> list4 = new System.Collections.Generic.List<System.Collections.Generic.List<System.Collections.Generic.List<System.Collections.Generic.List<double>>>>();
		// Any point mode other than these two leaves all three source lists empty, so the result
		// is reported as having no meshes.
		if (r.GeometryState.PointMode == 0) {
			(List<Rhino.Geometry.Mesh>, List<Rhino.Geometry.PointCloud>, List<Rhino.Geometry.Point>) tuple = GeometryCollector.CollectSceneObjects(r, ss);
			list = tuple.Item1;
			list2 = tuple.Item2;
			list3 = tuple.Item3;
		}
		else if (r.GeometryState.PointMode == AnalysisController.PointMode2.Selected) {
			(List<Rhino.Geometry.Mesh>, List<Rhino.Geometry.PointCloud>, List<Rhino.Geometry.Point>) tuple2 = BrepShadowMesher.CollectSelectedGeometry(ss);
			list = tuple2.Item1;
			list2 = tuple2.Item2;
			list3 = tuple2.Item3;
		}
		foreach (Rhino.Geometry.Mesh item in list) {
			list4.Add(MeshToList(item));
		}
		foreach (Rhino.Geometry.PointCloud item2 in list2) {
			// Each cloud point becomes its own entry, so a cloud of 1,000 points adds 1,000
			// entries.
			foreach (Rhino.Geometry.Point3d point in item2.GetPoints()) {
				list4.Add(PointToList(point));
			}
		}
		foreach (Rhino.Geometry.Point item3 in list3) {
			list4.Add(PointToList(item3.Location));
		}
		if (list4.Count > 0) {
			return (list4, LynxCommon.Constants.EAnalysis_CSPD_Shadow_Result.ThereIsMeshes);
		}
		return (list4, LynxCommon.Constants.EAnalysis_CSPD_Shadow_Result.ThereIsNotMeshes);
	}
}
