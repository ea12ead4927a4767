/*
 * A straight segment between two settable points. Length and Direction are recomputed from Start
 * and End on every read, so they follow any change to those points. GetPoint and GetParameter
 * convert between a fraction t along the segment and a point on it.
 */
namespace MelviTra.Geometry
{
    class AlnoviaLine3d
    {
        #region properties
        public Point3d Start { get; set; }
        public Point3d End { get; set; }
        public double Length
        {
            get
            {
                return Start.DistanceTo(End);
            }
        }
        public Vector3d Direction
        {
            get
            {
                return new Vector3d(Start, End);
            }
        }
        #endregion

        #region constructor
        public AlnoviaLine3d(Point3d start, Point3d end)
        {
            Start = start;
            End = end;
        }
        #endregion

        #region methods
        /// <summary>
        /// t is a fraction, not a distance: Start (0,0,0), End (2,4,0) and t 0.5 give
        /// (1,2,0).
        /// </summary>
        public Point3d GetPoint(double t)
        {
            double X = Start.X + Direction.X * t;
            double Y = Start.Y + Direction.Y * t;
            double Z = Start.Z + Direction.Z * t;
            return new Point3d(X, Y, Z);
        }

        /// <summary>
        /// Reverses GetPoint. Exact tuple equality with Start or End, Z included, gives 0 or 1.
        /// Otherwise t is the offset along the first axis, in X, Y, Z order, on which the line
        /// changes: Start (0,0,0), End (2,4,0) and point (1,2,0) give 1 / 2 = 0.5. A point off the
        /// line gets t from that axis alone, and a zero-length line gives 0.
        /// </summary>
        public double GetParameter(Point3d point)
        {
            Vector3d toPoint = new Vector3d(Start, point);
            double t = 0;
            if (Start.Components.Equals(point.Components))
            {
                t = 0;
                return t;
            }

            if (End.Components.Equals(point.Components))
            {
                t = 1;
                return t;
            }

            if (Direction.X != 0)
            {
                t = (toPoint.X / Direction.X);
            }
            else
            {
                if (Direction.Y != 0)
                {
                    t = (toPoint.Y / Direction.Y);
                }
                else
                {
                    if (Direction.Z != 0)
                    {
                        t = (toPoint.Z / Direction.Z);
                    }
                }
            }
            return t;

        }
        #endregion

    }
}
