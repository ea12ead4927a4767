using System;
using System.Collections.Generic;
using System.Linq;
using Rhino;
using Rhino.DocObjects;
using Rhino.Geometry;
using Rhino.Input;
using Rhino.Input.Custom;
using Rhino.UI;

/// <summary>
/// Keeps all per-object state in static fields. One call to CreateShadowMesh overwrites the state
/// of the one before it, so calls must not overlap.
/// </summary>
internal class BrepShadowMesher {
	private static Rhino.Geometry.Point3d origin;
	private static Rhino.Geometry.Point3d bottomCorner1;
	private static Rhino.Geometry.Point3d bottomCorner2;
	private static Rhino.Geometry.Point3d bottomCorner3;
	private static Rhino.Geometry.Point3d bottomCorner4;
	private static Rhino.Geometry.Point3d topCorner1;
	private static Rhino.Geometry.Point3d topCorner2;
	private static Rhino.Geometry.Point3d topCorner3;
	private static Rhino.Geometry.Point3d topCorner4;
	private static Rhino.Geometry.Point3d levelCorner1;
	private static Rhino.Geometry.Point3d levelCorner2;
	private static Rhino.Geometry.Point3d levelCorner3;
	private static Rhino.Geometry.Point3d levelCorner4;
	private static Rhino.Geometry.Point3d levelTopCorner1;
	private static Rhino.Geometry.Point3d levelTopCorner2;
	private static Rhino.Geometry.Point3d levelTopCorner3;
	private static Rhino.Geometry.Point3d levelTopCorner4;
	private static Rhino.Geometry.BoundingBox boundingBox;
	private static Rhino.Geometry.Brep shadowBrep;
	private static string sector;
	/// <summary>
	/// Starts at the lowest density level, so the density profile still has a defined grid before
	/// any object has been measured.
	/// </summary>
	private static int densityLevel = 10;

	private static int gridMode = 0;
	public static int GridMode {
		get { return gridMode; }
		set { gridMode = value; }
	}

	private static string profileName = "conducto";
	public static string ProfileName {
		get { return profileName; }
		set { profileName = value; }
	}

	/// <summary>
	/// Uses the same dispatch order as the scene collector: solid, instance, cloud, point. The
	/// meshing settings come from ProfileName rather than the session's object mode.
	/// </summary>
	public static (List<Mesh>, List<PointCloud>, List<Point>) CollectSelectedGeometry(List<TrackedObject> ss) {
		List<Mesh> meshs = new List<Mesh>();
		List<PointCloud> pointClouds = new List<PointCloud>();
		List<Point> points = new List<Point>();
		MeshingParameters meshingParameters = CreateMeshingParameterSet();
		foreach (TrackedObject trackedObject in ss) {
			ObjRef val = new ObjRef(trackedObject.ObjectId);

			if (val == null) {
				continue;
			}

			Brep brep = val.Brep();

			if (brep != null) {
				Mesh[] array = Mesh.CreateFromBrep(brep, meshingParameters);

				foreach (Mesh item in array ?? new Mesh[0]) {
					meshs.Add(item);
				}

				continue;
			}

			InstanceObject val2 = val.Object() as InstanceObject;

			if (val2 != null) {
				var val3 = InstanceExploder.ExplodeInstance(val2);

				foreach (GeometryBase item2 in val3) {
					Brep val4 = item2 as Brep;

					if (val4 != null) {
						Mesh[] array = Mesh.CreateFromBrep(val4, meshingParameters);

						foreach (Mesh item3 in array ?? new Mesh[0]) {
							meshs.Add(item3);
						}

						continue;
					}

					Extrusion val5 = item2 as Extrusion;

					if (val5 != null) {
						Mesh[] array = Mesh.CreateFromBrep(val5.ToBrep(), meshingParameters);

						foreach (Mesh item4 in array ?? new Mesh[0]) {
							meshs.Add(item4);
						}

						continue;
					}

					PointCloud val6 = item2 as PointCloud;

					if (val6 != null) {
						pointClouds.Add(val6); 
						continue; 
					}

					Point val7 = item2 as Point;

					if (val7 != null) {
						points.Add(val7); 
					}
				}

				continue; 
			}

			PointCloud val8 = val.PointCloud();

			if (val8 != null) {
			    pointClouds.Add(val8);

				continue; 
			}

			Point val9 = val.Point();

			if (val9 != null) {
			    points.Add(val9);
			}
		}

		return (meshs, pointClouds, points);
	}

	/// <summary>
	/// Mirrors the object-mode parameters. GridMode 0 is coarse, and any other value is fine.
	/// </summary>
	public static MeshingParameters CreateBasicMeshingParameters() {
		MeshingParameters val = new MeshingParameters();
		val.RelativeTolerance = 0.0;
		val.GridAspectRatio = 1.0;
		val.MinimumEdgeLength = 0.5;
		val.MaximumEdgeLength = 0.0;
		val.Tolerance = 0.1;

		if (GridMode == 0) {
			val.GridAngle = RhinoMath.ToRadians(35.0);
			val.GridMinCount = 50;
			val.GridMaxCount = 50;
		} else {
			val.GridAngle = RhinoMath.ToRadians(15.0);
			val.GridMinCount = 100;
			val.GridMaxCount = 100;
		}

		val.RefineGrid = false;
		val.JaggedSeams = false;
		val.SimplePlanes = false;
		return val;
	}

	/// <summary>
	/// Grid counts follow densityLevel, which runs from 10 to 16. A level outside that range, such
	/// as the 0 from AngleToDensityLevel, matches no case and keeps the MeshingParameters defaults
	/// for the grid counts.
	/// </summary>
	public static MeshingParameters CreateDensityMeshingParameters() {
		MeshingParameters val = new MeshingParameters();
		val.RelativeTolerance = 0.0;
		val.GridAspectRatio = 1.0;
		val.MinimumEdgeLength = 0.5;
		val.MaximumEdgeLength = 0.0;
		val.Tolerance = 0.1;

		if (GridMode == 0) {
			val.GridAngle = RhinoMath.ToRadians(35.0);

			switch (densityLevel) {
				case 10:
					val.GridMinCount = 5;
					val.GridMaxCount = 5;
					break;
				case 11:
					val.GridMinCount = 10;
					val.GridMaxCount = 10;
					break;
				case 12:
					val.GridMinCount = 20;
					val.GridMaxCount = 20;
					break;
				case 13:
					val.GridMinCount = 30;
					val.GridMaxCount = 30;
					break;
				case 14:
					val.GridMinCount = 40;
					val.GridMaxCount = 40;
					break;
				case 15:
					val.GridMinCount = 50;
					val.GridMaxCount = 50;
					break;
				case 16:
					val.GridMinCount = 200;
					val.GridMaxCount = 200;
					break;
			} 
		} else {
			val.GridAngle = RhinoMath.ToRadians(15.0);

			switch (densityLevel) {
				case 10:
					val.GridMinCount = 10;
					val.GridMaxCount = 10;
					break;
				case 11:
					val.GridMinCount = 15;
					val.GridMaxCount = 15;
					break;
				case 12:
					val.GridMinCount = 30;
					val.GridMaxCount = 30;
					break;
				case 13:
					val.GridMinCount = 60;
					val.GridMaxCount = 60;
					break;
				case 14:
					val.GridMinCount = 80;
					val.GridMaxCount = 80;
					break;
				case 15:
					val.GridMinCount = 100;
					val.GridMaxCount = 100;
					break;
				case 16:
					val.GridMinCount = 500;
					val.GridMaxCount = 500;
					break;
			} 
		}

		val.RefineGrid = false;
		val.JaggedSeams = false;
		val.SimplePlanes = false;
		return val;
	}

	/// <summary>
	/// Only the exact string "conducto" selects the fixed grid. Any other profile name selects the
	/// density-driven grid.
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
			Rhino.Geometry.Vector3d val = DirectionTo(origin, levelCorner4);
			Rhino.Geometry.Vector3d val2 = DirectionTo(origin, levelCorner1);
			Rhino.Geometry.Vector3d val3 = DirectionTo(origin, levelCorner2);
			double num = Rhino.Geometry.Vector3d.VectorAngle(val, val2);
			double num2 = Rhino.Geometry.Vector3d.VectorAngle(val2, val3);
			result = num + num2;
		} else if (sector == "12") {
			Rhino.Geometry.Vector3d val4 = DirectionTo(origin, levelCorner4);
			Rhino.Geometry.Vector3d val5 = DirectionTo(origin, levelCorner1);
			result = Rhino.Geometry.Vector3d.VectorAngle(val4, val5);
		} else if (sector == "2") {
			Rhino.Geometry.Vector3d val6 = DirectionTo(origin, levelCorner3);
			Rhino.Geometry.Vector3d val7 = DirectionTo(origin, levelCorner4);
			Rhino.Geometry.Vector3d val8 = DirectionTo(origin, levelCorner1);
			double num3 = Rhino.Geometry.Vector3d.VectorAngle(val6, val7);
			double num4 = Rhino.Geometry.Vector3d.VectorAngle(val7, val8);
			result = num3 + num4;
		} else if (sector == "23") {
			Rhino.Geometry.Vector3d val9 = DirectionTo(origin, levelCorner3);
			Rhino.Geometry.Vector3d val10 = DirectionTo(origin, levelCorner4);
			result = Rhino.Geometry.Vector3d.VectorAngle(val9, val10);
		} else if (sector == "3") {
			Rhino.Geometry.Vector3d val11 = DirectionTo(origin, levelCorner2);
			Rhino.Geometry.Vector3d val12 = DirectionTo(origin, levelCorner3);
			Rhino.Geometry.Vector3d val13 = DirectionTo(origin, levelCorner4);
			double num5 = Rhino.Geometry.Vector3d.VectorAngle(val11, val12);
			double num6 = Rhino.Geometry.Vector3d.VectorAngle(val12, val13);
			result = num5 + num6;
		} else if (sector == "34") {
			Rhino.Geometry.Vector3d val14 = DirectionTo(origin, levelCorner2);
			Rhino.Geometry.Vector3d val15 = DirectionTo(origin, levelCorner3);
			result = Rhino.Geometry.Vector3d.VectorAngle(val14, val15);
		} else if (sector == "4") {
			Rhino.Geometry.Vector3d val16 = DirectionTo(origin, levelCorner1);
			Rhino.Geometry.Vector3d val17 = DirectionTo(origin, levelCorner2);
			Rhino.Geometry.Vector3d val18 = DirectionTo(origin, levelCorner3);
			double num7 = Rhino.Geometry.Vector3d.VectorAngle(val16, val17);
			double num8 = Rhino.Geometry.Vector3d.VectorAngle(val17, val18);
			result = num7 + num8;
		} else {
			Rhino.Geometry.Vector3d val19 = DirectionTo(origin, levelCorner1);
			Rhino.Geometry.Vector3d val20 = DirectionTo(origin, levelCorner2);
			result = Rhino.Geometry.Vector3d.VectorAngle(val19, val20);
		}

		return RhinoMath.ToDegrees(result);
	}

	/// <summary>
	/// Gives a minimum angle, in degrees, to compare against the sector angle. Every sector except
	/// "0" and "5" gets 45.
	/// </summary>
	internal static double ComputeFallbackAngle() {
		double result;

		switch (sector) {
			default:
				(Point3d, Point3d) tuple = GetFarthestAndNearestCorners();
				Rhino.Geometry.Point3d item = tuple.Item1;
				Rhino.Geometry.Point3d item2 = tuple.Item2;
				new Rhino.Geometry.Point3d(item.X, item.X, origin.Z);
				new Rhino.Geometry.Point3d(item2.X, item2.X, origin.Z);
				result = 45.0; break;
			case "0":
				result = 0d; break;
			case "5":
				result = 90d; break;
		}

		return result;
	}

	private static Rhino.Geometry.Vector3d DirectionTo(Rhino.Geometry.Point3d r, Rhino.Geometry.Point3d item) {
		return new Rhino.Geometry.Vector3d(item.X - r.X, item.Y - r.Y, item.Z - r.Z);
	}

    /// <summary>
    /// The level corners project the box's bottom and top corners onto the origin's height, so the
    /// angles measured between them are horizontal. Corners 1 to 4 go min-min, max-min, max-max,
    /// min-max in X/Y.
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
	/// Classifies where the origin sits against the box's XY footprint. "1", "2", "3" and "4" are
	/// diagonal quadrants. "12", "34", "41" and "23" are beside one edge. "5" and "6" are inside
	/// the footprint, and "6" also means the whole box is above the origin. "0" means the box top
	/// is not above the origin. Must run after ComputeCorners.
	/// </summary>
	private static void ComputeSector() {
		if (topCorner1.Z > origin.Z) {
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
	/// Returns the corner farthest from the origin and the corner nearest to it. The earlier Sort
	/// comparison always returns equal, so the ordering comes only from OrderByDescending.
	/// </summary>
	private static (Rhino.Geometry.Point3d, Rhino.Geometry.Point3d) GetFarthestAndNearestCorners() {
		List<Rhino.Geometry.Point3d> list = new List<Rhino.Geometry.Point3d>{ bottomCorner1, bottomCorner2, bottomCorner3, bottomCorner4, topCorner1, topCorner2, topCorner3, topCorner4 };
		list.Sort((Rhino.Geometry.Point3d r, Rhino.Geometry.Point3d item) => r.DistanceTo(item).CompareTo(r.DistanceTo(item)));
		List<Rhino.Geometry.Point3d> list2 = list.OrderByDescending((Rhino.Geometry.Point3d r) => r.DistanceTo(origin)).ToList(); ;
		return (list2[0], list2[list2.Count - 1]);
	}

	/// <summary>
	/// Takes the larger of the two angles, so a small sector angle is lifted to the fallback value.
	/// </summary>
	private static double ComputeViewAngle() {
		double num = ComputeSectorAngle();
		double num2 = ComputeFallbackAngle();
		if (num >= num2) {
			return num;
		}

		return num2;
	}

	/// <summary>
	/// Scales the angle and buckets it in steps of 10, from level 10 to level 15. For example, 45 ×
	/// 2.2578 ≈ 101.6 gives 15, and 3 × 2.2578 ≈ 6.8 gives 10. A scaled value under 0.2 gives 0,
	/// which matches no density case.
	/// </summary>
	private static int AngleToDensityLevel(double value) {
		double num = value * 2.2578;
		if (num >= 50.0) {
			return 15;
		}

		if (num >= 40.0) {
			return 14;
		}

		if (num >= 30.0) {
			return 13;
		}

		if (num >= 20.0) {
			return 12;
		}

		if (num >= 10.0) {
			return 11;
		}

		if (num >= 0.2) {
			return 10;
		}

		return 0;
	}

	private static int ComputeDensityLevel() {
		double arg;

		// When the origin is over the footprint, sectors "5" and "6", the densest level is always
		// used.
		switch (sector) {
			case "6":
				return 16;
			case "5":
				shadowBrep.IsPointInside(origin, 1E-05, false);
				return 16;
			default:
				arg = ComputeViewAngle();
				return AngleToDensityLevel(arg);
		}
	}

	/// <summary>
	/// The order matters. The state is set, then corners, then sector, then density, and that
	/// density feeds the meshing parameters. Reordering would read the previous object's state.
	/// </summary>
	private static Rhino.Geometry.Mesh[] CreateShadowMesh(Rhino.Geometry.Point3d r, Rhino.Geometry.Brep item) {
		origin = r;
		shadowBrep = item;
		// The box is taken in world coordinates, which the corners and sectors assume.
		boundingBox = item.GetBoundingBox(Plane.WorldXY);

		ComputeCorners();
		ComputeSector();
		densityLevel = ComputeDensityLevel();
		MeshingParameters meshingParameters = CreateMeshingParameterSet();
		return Rhino.Geometry.Mesh.CreateFromBrep(item, meshingParameters);
	}
}
