// Stand-in for Tekla Structures' Open API (the host CAD system, which can't be had here); not the
// real thing. Points, vectors and coordinate systems with the arithmetic the program uses.
using System;
using System.Globalization;

namespace Tekla.Structures.Geometry3d
{
    /// <summary>
    /// A point in model coordinates (millimetres). == and != compare coordinates: two points are
    /// equal when each coordinate differs by at most <see cref="Tolerance"/>.
    /// </summary>
    public class Point
    {
        /// <summary>Largest difference per coordinate that == still treats as equal (mm).</summary>
        internal const double Tolerance = 0.0001;

        public double X;
        public double Y;
        public double Z;

        public Point()
        {
        }

        public Point(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public static Point operator +(Point a, Point b)
        {
            return new Point(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        }

        public static Point operator -(Point a, Point b)
        {
            return new Point(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        }

        public static bool operator ==(Point a, Point b)
        {
            if (ReferenceEquals(a, b)) return true;
            if ((object)a == null || (object)b == null) return false;
            return Math.Abs(a.X - b.X) <= Tolerance
                && Math.Abs(a.Y - b.Y) <= Tolerance
                && Math.Abs(a.Z - b.Z) <= Tolerance;
        }

        public static bool operator !=(Point a, Point b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            Point other = obj as Point;
            return other != null && this == other;
        }

        /// <summary>
        /// Equality has a tolerance, so only a constant hash is consistent with it.
        /// </summary>
        public override int GetHashCode()
        {
            return 0;
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:0.000}, {1:0.000}, {2:0.000})", X, Y, Z);
        }
    }

    /// <summary>A direction; a Vector is a Point, so it compares and adds like one.</summary>
    public class Vector : Point
    {
        public Vector(double x, double y, double z) : base(x, y, z)
        {
        }

        public Vector(Point point) : base(point.X, point.Y, point.Z)
        {
        }

        public double GetLength()
        {
            return Math.Sqrt(X * X + Y * Y + Z * Z);
        }

        /// <summary>The unit vector in the same direction; a zero vector stays zero.</summary>
        public Vector GetNormal()
        {
            double length = GetLength();
            if (length == 0) return new Vector(0, 0, 0);
            return new Vector(X / length, Y / length, Z / length);
        }

        public Vector Cross(Vector other)
        {
            return new Vector(Y * other.Z - Z * other.Y, Z * other.X - X * other.Z, X * other.Y - Y * other.X);
        }

        public static Vector operator *(double factor, Vector vector)
        {
            return new Vector(factor * vector.X, factor * vector.Y, factor * vector.Z);
        }

        public static Vector operator *(Vector vector, double factor)
        {
            return factor * vector;
        }
    }

    /// <summary>An origin and two axes; a new one is the world system.</summary>
    public class CoordinateSystem
    {
        public Point Origin;
        public Vector AxisX;
        public Vector AxisY;

        public CoordinateSystem()
        {
            Origin = new Point();
            AxisX = new Vector(1, 0, 0);
            AxisY = new Vector(0, 1, 0);
        }

        internal CoordinateSystem(Point origin, Vector axisX, Vector axisY)
        {
            Origin = new Point(origin.X, origin.Y, origin.Z);
            AxisX = new Vector(axisX);
            AxisY = new Vector(axisY);
        }
    }

    /// <summary>Helpers the stand-in uses to build frames from the model file's points.</summary>
    internal static class Frames
    {
        internal static double Dot(Point a, Point b)
        {
            return a.X * b.X + a.Y * b.Y + a.Z * b.Z;
        }

        /// <summary>
        /// A unit Y axis square to <paramref name="axisX"/>: the hint (or world Z, or world X when
        /// the axis is vertical) with its part along the axis removed.
        /// </summary>
        internal static Vector AxisYFor(Vector axisX, Vector hint)
        {
            Vector x = axisX.GetNormal();
            Vector up = hint ?? new Vector(0, 0, 1);
            if (Math.Abs(Dot(x, up.GetNormal())) > 0.999)
                up = hint != null && Math.Abs(x.Z) <= 0.999 ? new Vector(0, 0, 1) : new Vector(1, 0, 0);
            return new Vector(up - Dot(up, x) * x).GetNormal();
        }

        /// <summary>The frame of a straight member: origin at the start, X to the end (not unit).</summary>
        internal static CoordinateSystem Line(Point start, Point end, Vector hint)
        {
            Vector axisX = new Vector(end - start);
            return new CoordinateSystem(start, axisX, AxisYFor(axisX, hint));
        }
    }
}
