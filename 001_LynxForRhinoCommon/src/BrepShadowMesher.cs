/*
 * Turns Rhino geometry into meshes for shadow analysis. Mesh grid density comes either from two
 * fixed settings or from how wide a Brep's bounding box looks from a viewpoint.
 * CollectSelectedGeometry walks the tracked objects, meshes Breps and instance parts, and passes
 * points and point clouds through unchanged. It uses whatever parameters CreateMeshingParameterSet
 * picks from ProfileName, GridMode and the current densityLevel. CreateShadowMesh stores the
 * viewpoint, Brep and world-aligned box in static fields, then runs ComputeCorners, ComputeSector
 * and ComputeDensityLevel in that order, each reading what the step before wrote, and finally
 * meshes the Brep. Because these fields are static, densityLevel keeps its last computed value (10
 * before any), and later CollectSelectedGeometry calls mesh with it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rhino;
using Rhino.DocObjects;
using Rhino.Geometry;
using Rhino.Input;
using Rhino.Input.Custom;
using Rhino.UI;

internal class BrepShadowMesher {
	private static Rhino.Geometry.Point3d origin;
	/// <summary>
	/// Corners 1 to 4 go round the box in plan: 1 is (min X, min Y), 2 is (max X, min Y), 3 is (max
	/// X, max Y) and 4 is (min X, max Y); the bottom ones sit at the box's minimum Z.
	/// </summary>
	private static Rhino.Geometry.Point3d bottomCorner1;
	private static Rhino.Geometry.Point3d bottomCorner2;
	private static Rhino.Geometry.Point3d bottomCorner3;
	private static Rhino.Geometry.Point3d bottomCorner4;
	/// <summary>
	/// Same plan positions as the bottom corners, at the box's maximum Z.
	/// </summary>
	private static Rhino.Geometry.Point3d topCorner1;
	private static Rhino.Geometry.Point3d topCorner2;
	private static Rhino.Geometry.Point3d topCorner3;
	private static Rhino.Geometry.Point3d topCorner4;
	/// <summary>
	/// Bottom corners moved to the origin's Z, so vectors from the origin to them are horizontal
	/// and their angles are measured in plan.
	/// </summary>
	private static Rhino.Geometry.Point3d levelCorner1;
	private static Rhino.Geometry.Point3d levelCorner2;
	private static Rhino.Geometry.Point3d levelCorner3;
	private static Rhino.Geometry.Point3d levelCorner4;
	/// <summary>
	/// Top corners moved to the origin's Z in the same way.
	/// </summary>
	private static Rhino.Geometry.Point3d levelTopCorner1;
	private static Rhino.Geometry.Point3d levelTopCorner2;
	private static Rhino.Geometry.Point3d levelTopCorner3;
	private static Rhino.Geometry.Point3d levelTopCorner4;
	private static Rhino.Geometry.BoundingBox boundingBox;
	private static Rhino.Geometry.Brep shadowBrep;
	/// <summary>
	/// Code for where the box lies around the origin, written by ComputeSector, which lists the
	/// codes.
	/// </summary>
	private static string sector;
	/// <summary>
	/// Level set by ComputeDensityLevel; only CreateDensityMeshingParameters reads it.
	/// </summary>
	private static int densityLevel = 10;

	/// <summary>
	/// 0 selects the coarser grid (35° angle, smaller counts); any other value selects the finer
	/// one.
	/// </summary>
	private static int gridMode = 0;
	public static int GridMode {
		get { return gridMode; }
		set { gridMode = value; }
	}

	/// <summary>
	/// Exactly "conducto" selects CreateBasicMeshingParameters; any other string selects the
	/// density-based set.
	/// </summary>
	private static string profileName = "conducto";
	public static string ProfileName {
		get { return profileName; }
		set { profileName = value; }
	}

	public static (List<Mesh>, List<PointCloud>, List<Point>) CollectSelectedGeometry(List<TrackedObject> trackedObjects) {
		List<Mesh> meshes = new List<Mesh>();
		List<PointCloud> pointClouds = new List<PointCloud>();
		List<Point> points = new List<Point>();
		// Built once and reused for every object, so all meshes from one call share the same
		// settings.
		MeshingParameters meshingParameters = CreateMeshingParameterSet();
		foreach (TrackedObject trackedObject in trackedObjects) {
			ObjRef objRef = new ObjRef(trackedObject.ObjectId);

			if (objRef == null) {
				continue;
			}

			// Objects are tried as Brep, then block instance, then point cloud, then point; each
			// match skips the later tests, and any other object adds nothing.
			Brep brep = objRef.Brep();

			if (brep != null) {
				Mesh[] brepMeshes = Mesh.CreateFromBrep(brep, meshingParameters);

				// CreateFromBrep can return null; the empty array makes that case add nothing.
				foreach (Mesh mesh in brepMeshes ?? new Mesh[0]) {
					meshes.Add(mesh);
				}

				continue;
			}

			InstanceObject instance = objRef.Object() as InstanceObject;

			if (instance != null) {
				// Parts are sorted by type: Breps are meshed, extrusions are converted to Breps
				// first, and point clouds and points are kept; other part types are skipped.
				var parts = InstanceExploder.ExplodeInstance(instance);

				foreach (GeometryBase part in parts) {
					Brep partBrep = part as Brep;

					if (partBrep != null) {
						Mesh[] brepMeshes = Mesh.CreateFromBrep(partBrep, meshingParameters);

						foreach (Mesh mesh in brepMeshes ?? new Mesh[0]) {
							meshes.Add(mesh);
						}

						continue;
					}

					Extrusion extrusion = part as Extrusion;

					if (extrusion != null) {
						Mesh[] brepMeshes = Mesh.CreateFromBrep(extrusion.ToBrep(), meshingParameters);

						foreach (Mesh mesh in brepMeshes ?? new Mesh[0]) {
							meshes.Add(mesh);
						}

						continue;
					}

					PointCloud partCloud = part as PointCloud;

					if (partCloud != null) {
						pointClouds.Add(partCloud); 
						continue; 
					}

					Point partPoint = part as Point;

					if (partPoint != null) {
						points.Add(partPoint); 
					}
				}

				continue; 
			}

			PointCloud pointCloud = objRef.PointCloud();

			if (pointCloud != null) {
			    pointClouds.Add(pointCloud);

				continue; 
			}

			Point point = objRef.Point();

			if (point != null) {
			    points.Add(point);
			}
		}

		return (meshes, pointClouds, points);
	}

	/// <summary>
	/// Equal GridMinCount and GridMaxCount pin the starting grid size, and RefineGrid off keeps
	/// that grid from being subdivided further.
	/// </summary>
	public static MeshingParameters CreateBasicMeshingParameters() {
		MeshingParameters parameters = new MeshingParameters();
		parameters.RelativeTolerance = 0.0;
		parameters.GridAspectRatio = 1.0;
		parameters.MinimumEdgeLength = 0.5;
		// Zero relative tolerance and zero maximum edge length leave those limits off, so the 0.1
		// absolute tolerance and the 0.5 minimum edge govern.
		parameters.MaximumEdgeLength = 0.0;
		parameters.Tolerance = 0.1;

		if (GridMode == 0) {
			parameters.GridAngle = RhinoMath.ToRadians(35.0);
			parameters.GridMinCount = 50;
			parameters.GridMaxCount = 50;
		} else {
			parameters.GridAngle = RhinoMath.ToRadians(15.0);
			parameters.GridMinCount = 100;
			parameters.GridMaxCount = 100;
		}

		parameters.RefineGrid = false;
		parameters.JaggedSeams = false;
		parameters.SimplePlanes = false;
		return parameters;
	}

	public static MeshingParameters CreateDensityMeshingParameters() {
		MeshingParameters parameters = new MeshingParameters();
		parameters.RelativeTolerance = 0.0;
		parameters.GridAspectRatio = 1.0;
		parameters.MinimumEdgeLength = 0.5;
		parameters.MaximumEdgeLength = 0.0;
		parameters.Tolerance = 0.1;

		if (GridMode == 0) {
			parameters.GridAngle = RhinoMath.ToRadians(35.0);

			// Counts rise with the level, for example 30 at level 13 and a jump to 200 at level
			// 16. A level outside 10 to 16, such as the 0 that AngleToDensityLevel returns for
			// tiny angles, matches no case and keeps the counts a new MeshingParameters starts
			// with.
			switch (densityLevel) {
				case 10:
					parameters.GridMinCount = 5;
					parameters.GridMaxCount = 5;
					break;
				case 11:
					parameters.GridMinCount = 10;
					parameters.GridMaxCount = 10;
					break;
				case 12:
					parameters.GridMinCount = 20;
					parameters.GridMaxCount = 20;
					break;
				case 13:
					parameters.GridMinCount = 30;
					parameters.GridMaxCount = 30;
					break;
				case 14:
					parameters.GridMinCount = 40;
					parameters.GridMaxCount = 40;
					break;
				case 15:
					parameters.GridMinCount = 50;
					parameters.GridMaxCount = 50;
					break;
				case 16:
					parameters.GridMinCount = 200;
					parameters.GridMaxCount = 200;
					break;
			} 
		} else {
			parameters.GridAngle = RhinoMath.ToRadians(15.0);

			// The finer mode uses larger counts at each level: 10 instead of 5 at level 10, and
			// 500 instead of 200 at level 16.
			switch (densityLevel) {
				case 10:
					parameters.GridMinCount = 10;
					parameters.GridMaxCount = 10;
					break;
				case 11:
					parameters.GridMinCount = 15;
					parameters.GridMaxCount = 15;
					break;
				case 12:
					parameters.GridMinCount = 30;
					parameters.GridMaxCount = 30;
					break;
				case 13:
					parameters.GridMinCount = 60;
					parameters.GridMaxCount = 60;
					break;
				case 14:
					parameters.GridMinCount = 80;
					parameters.GridMaxCount = 80;
					break;
				case 15:
					parameters.GridMinCount = 100;
					parameters.GridMaxCount = 100;
					break;
				case 16:
					parameters.GridMinCount = 500;
					parameters.GridMaxCount = 500;
					break;
			} 
		}

		parameters.RefineGrid = false;
		parameters.JaggedSeams = false;
		parameters.SimplePlanes = false;
		return parameters;
	}

	/// <summary>
	/// ProfileName is read on every call, so changing it affects only parameter sets created
	/// afterwards.
	/// </summary>
	public static MeshingParameters CreateMeshingParameterSet() {
		if (ProfileName == "conducto") {
			return CreateBasicMeshingParameters();
		}
		
		return CreateDensityMeshingParameters();
	}

	/// <summary>
	/// Sums the angles seen from the origin across the footprint corners that bound the object on
	/// the viewer's side. A corner sector adds two adjacent angles, while an edge sector uses a
	/// single angle. Sector "0" (top below the origin) gives 0, and "5"/"6" (origin inside the
	/// footprint) give a full 360. The result is in degrees, like the fallback angle it is compared
	/// with.
	/// </summary>
	internal static double ComputeSectorAngle() {
		double result;

		if (sector == "0") {
			result = 0;
		} else if (sector == "5" || sector == "6") {
			result = 2 * Math.PI;
		} else if (sector == "1") {
			// Example: an origin at (0,0,0) and a footprint from (1,1) to (3,3) give sector "1".
			// The angles from (1,3) to (1,1) and from (1,1) to (3,1) are each about 26.57°, so the
			// result is about 53.13°.
			Rhino.Geometry.Vector3d toCorner4 = DirectionTo(origin, levelCorner4);
			Rhino.Geometry.Vector3d toCorner1 = DirectionTo(origin, levelCorner1);
			Rhino.Geometry.Vector3d toCorner2 = DirectionTo(origin, levelCorner2);
			double firstAngle = Rhino.Geometry.Vector3d.VectorAngle(toCorner4, toCorner1);
			double secondAngle = Rhino.Geometry.Vector3d.VectorAngle(toCorner1, toCorner2);
			result = firstAngle + secondAngle;
		} else if (sector == "12") {
			Rhino.Geometry.Vector3d toCorner4 = DirectionTo(origin, levelCorner4);
			Rhino.Geometry.Vector3d toCorner1 = DirectionTo(origin, levelCorner1);
			result = Rhino.Geometry.Vector3d.VectorAngle(toCorner4, toCorner1);
		} else if (sector == "2") {
			Rhino.Geometry.Vector3d toCorner3 = DirectionTo(origin, levelCorner3);
			Rhino.Geometry.Vector3d toCorner4 = DirectionTo(origin, levelCorner4);
			Rhino.Geometry.Vector3d toCorner1 = DirectionTo(origin, levelCorner1);
			double firstAngle = Rhino.Geometry.Vector3d.VectorAngle(toCorner3, toCorner4);
			double secondAngle = Rhino.Geometry.Vector3d.VectorAngle(toCorner4, toCorner1);
			result = firstAngle + secondAngle;
		} else if (sector == "23") {
			Rhino.Geometry.Vector3d toCorner3 = DirectionTo(origin, levelCorner3);
			Rhino.Geometry.Vector3d toCorner4 = DirectionTo(origin, levelCorner4);
			result = Rhino.Geometry.Vector3d.VectorAngle(toCorner3, toCorner4);
		} else if (sector == "3") {
			Rhino.Geometry.Vector3d toCorner2 = DirectionTo(origin, levelCorner2);
			Rhino.Geometry.Vector3d toCorner3 = DirectionTo(origin, levelCorner3);
			Rhino.Geometry.Vector3d toCorner4 = DirectionTo(origin, levelCorner4);
			double firstAngle = Rhino.Geometry.Vector3d.VectorAngle(toCorner2, toCorner3);
			double secondAngle = Rhino.Geometry.Vector3d.VectorAngle(toCorner3, toCorner4);
			result = firstAngle + secondAngle;
		} else if (sector == "34") {
			Rhino.Geometry.Vector3d toCorner2 = DirectionTo(origin, levelCorner2);
			Rhino.Geometry.Vector3d toCorner3 = DirectionTo(origin, levelCorner3);
			result = Rhino.Geometry.Vector3d.VectorAngle(toCorner2, toCorner3);
		} else if (sector == "4") {
			Rhino.Geometry.Vector3d toCorner1 = DirectionTo(origin, levelCorner1);
			Rhino.Geometry.Vector3d toCorner2 = DirectionTo(origin, levelCorner2);
			Rhino.Geometry.Vector3d toCorner3 = DirectionTo(origin, levelCorner3);
			double firstAngle = Rhino.Geometry.Vector3d.VectorAngle(toCorner1, toCorner2);
			double secondAngle = Rhino.Geometry.Vector3d.VectorAngle(toCorner2, toCorner3);
			result = firstAngle + secondAngle;
		} else {
			// Sector "41" and any other code, including null before ComputeSector has run, take
			// the angle from corner 1 to corner 2.
			Rhino.Geometry.Vector3d toCorner1 = DirectionTo(origin, levelCorner1);
			Rhino.Geometry.Vector3d toCorner2 = DirectionTo(origin, levelCorner2);
			result = Rhino.Geometry.Vector3d.VectorAngle(toCorner1, toCorner2);
		}

		// VectorAngle gives radians between 0 and π, and every branch shares this one conversion
		// to degrees.
		return RhinoMath.ToDegrees(result);
	}

	/// <summary>
	/// Returns 0 for sector "0", 90 for "5" and 45 for every other code; the default branch also
	/// looks up the farthest and nearest corners, but the value returned depends only on the
	/// sector.
	/// </summary>
	internal static double ComputeFallbackAngle() {
		double result;

		switch (sector) {
			default:
				(Point3d, Point3d) corners = GetFarthestAndNearestCorners();
				Rhino.Geometry.Point3d farthest = corners.Item1;
				Rhino.Geometry.Point3d nearest = corners.Item2;
				new Rhino.Geometry.Point3d(farthest.X, farthest.X, origin.Z);
				new Rhino.Geometry.Point3d(nearest.X, nearest.X, origin.Z);
				result = 45.0; break;
			case "0":
				result = 0d; break;
			case "5":
				result = 90d; break;
		}

		return result;
	}

	private static Rhino.Geometry.Vector3d DirectionTo(Rhino.Geometry.Point3d from, Rhino.Geometry.Point3d to) {
		return new Rhino.Geometry.Vector3d(to.X - from.X, to.Y - from.Y, to.Z - from.Z);
	}

    /// <summary>
    /// Needs boundingBox and origin set first; it must run again after either changes, because the
    /// level corners copy origin.Z.
    /// </summary>
    private static void ComputeCorners() {
	    bottomCorner1 = boundingBox.Corner(true, true, false);
	    bottomCorner2 = boundingBox.Corner(false, true, false);
	    bottomCorner3 = boundingBox.Corner(false, false, false);
	    bottomCorner4 = boundingBox.Corner(true, false, false);
	    topCorner1 = boundingBox.Corner(true, true, true);
	    topCorner2 = boundingBox.Corner(false, true, true);
	    topCorner3 = boundingBox.Corner(false, false, true);
	    topCorner4 = boundingBox.Corner(true, false, true);
	    levelCorner1 = new Point3d(bottomCorner1.X, bottomCorner1.Y, origin.Z);
	    levelCorner2 = new Point3d(bottomCorner2.X, bottomCorner2.Y, origin.Z);
	    levelCorner3 = new Point3d(bottomCorner3.X, bottomCorner3.Y, origin.Z);
	    levelCorner4 = new Point3d(bottomCorner4.X, bottomCorner4.Y, origin.Z);
	    levelTopCorner1 = new Point3d(topCorner1.X, topCorner1.Y, origin.Z);
	    levelTopCorner2 = new Point3d(topCorner2.X, topCorner2.Y, origin.Z);
	    levelTopCorner3 = new Point3d(topCorner3.X, topCorner3.Y, origin.Z);
	    levelTopCorner4 = new Point3d(topCorner4.X, topCorner4.Y, origin.Z);
	}

	/// <summary>
	/// "0" means the box top is at or below the origin. Otherwise the code says where the footprint
	/// lies in plan. "1" means X and Y both at or above the origin, "2" means X above and Y below,
	/// "3" means both below, and "4" means X below and Y above. "12", "34", "41" and "23" mean the
	/// footprint straddles the origin along one axis. "5" and "6" mean it covers the origin, with
	/// "6" used when the box bottom is above the origin.
	/// </summary>
	private static void ComputeSector() {
		if (topCorner1.Z > origin.Z) {
			// An edge lying exactly on the origin counts as being on that side, and the +X test
			// runs before the -X test.
			if (bottomCorner1.X >= origin.X) {
				if (bottomCorner1.Y >= origin.Y) {
					sector = "1";
				} else if (bottomCorner4.Y <= origin.Y) {
					sector = "2";
				} else {
					sector = "12";
				}

				return;
			}

			if (bottomCorner2.X <= origin.X) {
				if (bottomCorner1.Y >= origin.Y) {
					sector = "4";
				} else if (bottomCorner4.Y <= origin.Y) {
					sector = "3";
				} else {
					sector = "34";
				}

				return;
			}

			if (bottomCorner1.Y >= origin.Y) {
				sector = "41";
			} else if (bottomCorner4.Y <= origin.Y) {
				sector = "23";
			} else {
				if (bottomCorner1.Z > origin.Z) {
					sector = "6";
				} else {
					sector = "5";
				}
			}
		} else {
			sector = "0";
		}
	}

	/// <summary>
	/// Orders the eight corners by distance from the origin, largest first, and returns the first
	/// and last; OrderByDescending keeps the list order among equal distances.
	/// </summary>
	private static (Rhino.Geometry.Point3d, Rhino.Geometry.Point3d) GetFarthestAndNearestCorners() {
		List<Rhino.Geometry.Point3d> corners = new List<Rhino.Geometry.Point3d>{ bottomCorner1, bottomCorner2, bottomCorner3, bottomCorner4, topCorner1, topCorner2, topCorner3, topCorner4 };
		corners.Sort((Rhino.Geometry.Point3d a, Rhino.Geometry.Point3d b) => a.DistanceTo(b).CompareTo(a.DistanceTo(b)));
		List<Rhino.Geometry.Point3d> byDistance = corners.OrderByDescending((Rhino.Geometry.Point3d corner) => corner.DistanceTo(origin)).ToList();
		return (byDistance[0], byDistance[byDistance.Count - 1]);
	}

	/// <summary>
	/// Takes the larger of the two angles. Since the fallback is 45 for most sectors, the result is
	/// at least 45 for those sectors.
	/// </summary>
	private static double ComputeViewAngle() {
		double sectorAngle = ComputeSectorAngle();
		double fallbackAngle = ComputeFallbackAngle();
		if (sectorAngle >= fallbackAngle) {
			return sectorAngle;
		}

		return fallbackAngle;
	}

	/// <summary>
	/// Example: 20° scales to 45.156, which falls in the 40 band and gives 14. 45° scales to about
	/// 101.6 and gives 15. Anything under 0.2 after scaling, including an angle of 0, gives 0.
	/// </summary>
	private static int AngleToDensityLevel(double angle) {
		double scaled = angle * 2.2578;
		if (scaled >= 50.0) {
			return 15;
		}

		if (scaled >= 40.0) {
			return 14;
		}

		if (scaled >= 30.0) {
			return 13;
		}

		if (scaled >= 20.0) {
			return 12;
		}

		if (scaled >= 10.0) {
			return 11;
		}

		if (scaled >= 0.2) {
			return 10;
		}

		return 0;
	}

	/// <summary>
	/// Sectors "5" and "6", where the origin lies inside the footprint in plan, go straight to 16.
	/// Sector "0" takes the default branch, gets an angle of 0 and so level 0.
	/// </summary>
	private static int ComputeDensityLevel() {
		switch (sector) {
			case "6":
				return 16;
			case "5":
				shadowBrep.IsPointInside(origin, 1E-05, false);
				return 16;
			default:
				return AngleToDensityLevel(ComputeViewAngle());
		}
	}

	/// <summary>
	/// The order of steps matters: the corners need the origin and box, the sector needs the
	/// corners, the level needs the sector, and the meshing parameters read densityLevel.
	/// </summary>
	private static Rhino.Geometry.Mesh[] CreateShadowMesh(Rhino.Geometry.Point3d point, Rhino.Geometry.Brep brep) {
		origin = point;
		shadowBrep = brep;
		// The box is taken in world coordinates, which the corners and sectors assume.
		boundingBox = brep.GetBoundingBox(Plane.WorldXY);

		ComputeCorners();
		ComputeSector();
		densityLevel = ComputeDensityLevel();
		// The computed level only matters when ProfileName is not "conducto"; the basic parameters
		// ignore it.
		MeshingParameters meshingParameters = CreateMeshingParameterSet();
		return Rhino.Geometry.Mesh.CreateFromBrep(brep, meshingParameters);
	}
}
