/// <summary>
/// Meshes and gathers a session's tracked objects the same way as
/// BrepShadowMesher.CollectSelectedGeometry. The difference is that mesh density comes from the
/// session's shadow analysis ObjectMode rather than from static profile settings.
/// CollectSceneObjects builds one parameter set from that mode and returns meshes, point clouds and
/// points as three lists.
/// </summary>
internal class GeometryCollector {
	public static (System.Collections.Generic.List<Rhino.Geometry.Mesh>, System.Collections.Generic.List<Rhino.Geometry.PointCloud>, System.Collections.Generic.List<Rhino.Geometry.Point>) CollectSceneObjects(DocumentSession session, System.Collections.Generic.List<TrackedObject> trackedObjects) {
		System.Collections.Generic.List<Rhino.Geometry.Mesh> meshes = new System.Collections.Generic.List<Rhino.Geometry.Mesh>();
		System.Collections.Generic.List<Rhino.Geometry.PointCloud> pointClouds = new System.Collections.Generic.List<Rhino.Geometry.PointCloud>();
		System.Collections.Generic.List<Rhino.Geometry.Point> points = new System.Collections.Generic.List<Rhino.Geometry.Point>();
		// Built once per call, so every object in the call is meshed with the same settings.
		Rhino.Geometry.MeshingParameters meshingParameters = CreateMeshingParameters(session.ShadowAnalysis.ObjectMode);
		foreach (TrackedObject trackedObject in trackedObjects) {
			Rhino.DocObjects.ObjRef objRef = new Rhino.DocObjects.ObjRef(trackedObject.ObjectId);

			if (objRef == null) {
				continue;
			}

			// Breps are tried before instances, point clouds and points; each match skips the
			// later tests, and other object types add nothing.
			Rhino.Geometry.Brep brep = objRef.Brep();

			if (brep != null) {
				Rhino.Geometry.Mesh[] brepMeshes = Rhino.Geometry.Mesh.CreateFromBrep(brep, meshingParameters);
				// A null result from CreateFromBrep becomes an empty array and adds nothing.
				foreach (Rhino.Geometry.Mesh mesh in brepMeshes ?? new Rhino.Geometry.Mesh[0]) {
					meshes.Add(mesh);
				}

				continue;
			}

			Rhino.DocObjects.InstanceObject instance = objRef.Object() as Rhino.DocObjects.InstanceObject;

			if (instance != null) {
				// Breps and extrusions (converted with ToBrep) are meshed, point clouds and points
				// are kept, and other part types are skipped.
				var parts = InstanceExploder.ExplodeInstance(instance);

				foreach (Rhino.Geometry.GeometryBase part in parts) {
					Rhino.Geometry.Brep partBrep = part as Rhino.Geometry.Brep;

					if (partBrep != null) {
						Rhino.Geometry.Mesh[] brepMeshes = Rhino.Geometry.Mesh.CreateFromBrep(partBrep, meshingParameters);

						foreach (Rhino.Geometry.Mesh mesh in brepMeshes ?? new Rhino.Geometry.Mesh[0]) {
							meshes.Add(mesh);
						}

						continue;
					}

					Rhino.Geometry.Extrusion extrusion = part as Rhino.Geometry.Extrusion;

					if (extrusion != null) {
						Rhino.Geometry.Mesh[] brepMeshes = Rhino.Geometry.Mesh.CreateFromBrep(extrusion.ToBrep(), meshingParameters);

						foreach (Rhino.Geometry.Mesh mesh in brepMeshes ?? new Rhino.Geometry.Mesh[0]) {
							meshes.Add(mesh);
						}

						continue;
					}

					Rhino.Geometry.PointCloud partCloud = part as Rhino.Geometry.PointCloud;

					if (partCloud != null) {
						pointClouds.Add(partCloud); 
						continue;
					}

					Rhino.Geometry.Point partPoint = part as Rhino.Geometry.Point;

					if (partPoint != null) {
						points.Add(partPoint);
					}
				}

				continue;
			}

			Rhino.Geometry.PointCloud pointCloud = objRef.PointCloud();

			if (pointCloud != null) {
				pointClouds.Add(pointCloud);
				continue;
			}

			Rhino.Geometry.Point point = objRef.Point();

			if (point != null) {
				points.Add(point);
			}
		}

		return (meshes, pointClouds, points);
	}

	private static Rhino.Geometry.MeshingParameters CreateMeshingParameters(AnalysisController.DensityMode objectMode) {
        Rhino.Geometry.MeshingParameters parameters = new Rhino.Geometry.MeshingParameters();
		parameters.RelativeTolerance = 0.0;
		parameters.GridAspectRatio = 1.0;
		parameters.MinimumEdgeLength = 0.5;
		parameters.MaximumEdgeLength = 0.0;
		parameters.Tolerance = 0.1;
		// LowDensity gives a 35° grid angle and a fixed count of 50, and every other mode gives
		// 15° and 100. These are the same pairs BrepShadowMesher uses for GridMode 0 and for
		// non-zero values.
		switch (objectMode) {
			case AnalysisController.DensityMode.LowDensity:
				parameters.GridAngle = Rhino.RhinoMath.ToRadians(35.0);
				parameters.GridMinCount = 50;
				parameters.GridMaxCount = 50;
				break;
			default:
				parameters.GridAngle = Rhino.RhinoMath.ToRadians(15.0);
				parameters.GridMinCount = 100;
				parameters.GridMaxCount = 100;
				break;
		}

		parameters.RefineGrid = false;
		parameters.JaggedSeams = false;
		parameters.SimplePlanes = false;
		return parameters;
	}
}
