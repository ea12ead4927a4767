internal class GeometryCollector {
	/// <summary>
	/// Meshes every tracked object using the density from the session's object mode. Each object is
	/// handled by the first kind that matches, in this order: solid, block instance, point cloud,
	/// point. Anything else is skipped silently.
	/// </summary>
	public static (System.Collections.Generic.List<Rhino.Geometry.Mesh>, System.Collections.Generic.List<Rhino.Geometry.PointCloud>, System.Collections.Generic.List<Rhino.Geometry.Point>) CollectSceneObjects(DocumentSession r, System.Collections.Generic.List<TrackedObject> ss) {
		System.Collections.Generic.List<Rhino.Geometry.Mesh> list = new System.Collections.Generic.List<Rhino.Geometry.Mesh>();
		System.Collections.Generic.List<Rhino.Geometry.PointCloud> list2 = new System.Collections.Generic.List<Rhino.Geometry.PointCloud>();
		System.Collections.Generic.List<Rhino.Geometry.Point> list3 = new System.Collections.Generic.List<Rhino.Geometry.Point>();
		Rhino.Geometry.MeshingParameters meshingParameters = CreateMeshingParameters(r.GeometryState.ObjectMode);
		foreach (TrackedObject ss2 in ss) {
			Rhino.DocObjects.ObjRef objRef = new Rhino.DocObjects.ObjRef(ss2.ObjectId);

			if (objRef == null) {
				continue;
			}

			Rhino.Geometry.Brep brep = objRef.Brep();

			if (brep != null) {
				// One solid can yield several meshes, and all of them are kept.
				Rhino.Geometry.Mesh[] array = Rhino.Geometry.Mesh.CreateFromBrep(brep, meshingParameters);
				foreach (Rhino.Geometry.Mesh item in array ?? new Rhino.Geometry.Mesh[0]) {
					list.Add(item);
				}

				continue;
			}

			Rhino.DocObjects.InstanceObject val = objRef.Object() as Rhino.DocObjects.InstanceObject;

			if (val != null) {
				// Only solids, extrusions, point clouds and points inside the exploded block are
				// used. Other geometry types inside it are dropped.
				var val2 = InstanceExploder.ExplodeInstance(val);

				foreach (Rhino.Geometry.GeometryBase item2 in val2) {
					Rhino.Geometry.Brep val3 = item2 as Rhino.Geometry.Brep;

					if (val3 != null) {
						Rhino.Geometry.Mesh[] array = Rhino.Geometry.Mesh.CreateFromBrep(val3, meshingParameters);

						foreach (Rhino.Geometry.Mesh val4 in array ?? new Rhino.Geometry.Mesh[0]) {
							list.Add(val4);
						}

						continue;
					}

					Rhino.Geometry.Extrusion val5 = item2 as Rhino.Geometry.Extrusion;

					if (val5 != null) {
						Rhino.Geometry.Mesh[] array = Rhino.Geometry.Mesh.CreateFromBrep(val5.ToBrep(), meshingParameters);

						foreach (Rhino.Geometry.Mesh val6 in array ?? new Rhino.Geometry.Mesh[0]) {
							list.Add(val6);
						}

						continue;
					}

					Rhino.Geometry.PointCloud val7 = item2 as Rhino.Geometry.PointCloud;

					if (val7 != null) {
						list2.Add(val7); 
						continue;
					}

					Rhino.Geometry.Point val8 = item2 as Rhino.Geometry.Point;

					if (val8 != null) {
						list3.Add(val8);
					}
				}

				// Skips the point-cloud and point checks, because an instance reference is never
				// one of those.
				continue;
			}

			Rhino.Geometry.PointCloud val9 = objRef.PointCloud();

			if (val9 != null) {
				list2.Add(val9);
				continue;
			}

			Rhino.Geometry.Point val10 = objRef.Point();

			if (val10 != null) {
				list3.Add(val10);
			}
		}

		return (list, list2, list3);
	}

	/// <summary>
	/// Mode 0 gives the coarse grid, with 50 cells and a 35° angle. Every other mode value falls
	/// through to the fine grid, with 100 cells and a 15° angle.
	/// </summary>
	private static Rhino.Geometry.MeshingParameters CreateMeshingParameters(AnalysisController.ObjectMode2 r) {
        Rhino.Geometry.MeshingParameters val = new Rhino.Geometry.MeshingParameters();
		val.RelativeTolerance = 0.0;
		val.GridAspectRatio = 1.0;
		val.MinimumEdgeLength = 0.5;
		// Zero leaves the maximum edge length unbounded, so only the grid counts and tolerance
		// limit face size.
		val.MaximumEdgeLength = 0.0;
		val.Tolerance = 0.1;
		switch (r) {
			case 0:
				val.GridAngle = Rhino.RhinoMath.ToRadians(35.0);
				val.GridMinCount = 50;
				val.GridMaxCount = 50;
				break;
			default:
				val.GridAngle = Rhino.RhinoMath.ToRadians(15.0);
				val.GridMinCount = 100;
				val.GridMaxCount = 100;
				break;
		}

		val.RefineGrid = false;
		val.JaggedSeams = false;
		val.SimplePlanes = false;
		return val;
	}
}
