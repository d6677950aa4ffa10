/*
 * Static vector and frame helpers over Tekla Point, Vector and CoordinateSystem values. The frame
 * methods all normalize AxisX and AxisY first and take Z as their cross product, so axis lengths
 * never affect a result. TransToCoordinate maps a global point into a frame, CoordinateInvert
 * builds the reverse frame with it, and CoordinateMerge places a child frame onto a parent.
 */
using System;
using System.Xml.Linq;
// Tekla Structures API namespaces
using Tekla.Structures.Model;
using Tekla.Structures.Model.UI;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Catalogs;
using Tekla.Structures.Filtering;
using Tekla.Structures.Solid;
using Tekla.Structures;
using Tekla.Structures.Model.Welding;

namespace TeklaForm
{
    class Geometry3DUtil
    {
        static public double PntDist(Point pntA, Point pntB)
        {
            return Math.Sqrt((pntA.X - pntB.X) * (pntA.X - pntB.X) + (pntA.Y - pntB.Y) * (pntA.Y - pntB.Y) + (pntA.Z - pntB.Z) * (pntA.Z - pntB.Z));
        }

        static public double VectorMag(Point pnt)
        {
            return Math.Sqrt(pnt.X * pnt.X + pnt.Y * pnt.Y + pnt.Z * pnt.Z);
        }

        /// <summary>
        /// This is the right-handed cross product A×B. For X=(1,0,0) and Y=(0,1,0) the third
        /// component is 1·1−0·0, which gives (0,0,1).
        /// </summary>
        static public Point CrossMul(Point pntA, Point pntB)
        {
            return new Point(pntA.Y * pntB.Z - pntB.Y * pntA.Z, pntA.Z * pntB.X - pntB.Z * pntA.X, pntA.X * pntB.Y - pntB.X * pntA.Y);
        }

        static public double DotMul(Point pntA, Point pntB)
        {
            return pntA.X * pntB.X + pntA.Y * pntB.Y + pntA.Z * pntB.Z;
        }

        /// <summary>
        /// The comparison is strict, so two points exactly one tolerance apart count as different.
        /// </summary>
        static public bool PntEqual(Point pntA, Point pntB, double tolerance = 0.000001)
        {
            return PntDist(pntA, pntB) < tolerance;
        }

        /// <summary>
        /// c2 is read as given in c1's local coordinates. Its axis components and its origin weight
        /// c1's unit axes, and c1.Origin is then added, which expresses c2 in c1's parent space.
        /// </summary>
        static public CoordinateSystem CoordinateMerge(CoordinateSystem c1, CoordinateSystem c2)
        {
            CoordinateSystem res = new CoordinateSystem();
            Vector x1 = c1.AxisX.GetNormal();
            Vector y1 = c1.AxisY.GetNormal();
            Vector z1 = c1.AxisX.Cross(c1.AxisY).GetNormal();
            Vector x2 = c2.AxisX.GetNormal();
            Vector y2 = c2.AxisY.GetNormal();
            res.AxisX = new Vector(x2.X * x1 + x2.Y * y1 + x2.Z * z1);
            res.AxisY = new Vector(y2.X * x1 + y2.Y * y1 + y2.Z * z1);
            res.Origin = c1.Origin + (c2.Origin.X * x1 + c2.Origin.Y * y1 + c2.Origin.Z * z1);
            return res;
        }
        /// <summary>
        /// The origin is subtracted and the result is dotted with each unit axis. With origin
        /// (10,0,0), AxisX (0,1,0) and AxisY (-1,0,0), the point (10,5,0) maps to (5,0,0).
        /// </summary>
        static public Point TransToCoordinate(Point pnt, CoordinateSystem cs)
        {
            Point T = pnt - cs.Origin;
            Point ret = new Point();
            Vector x = cs.AxisX.GetNormal();
            Vector y = cs.AxisY.GetNormal();
            Vector z = x.Cross(y).GetNormal();
            ret.X = T.X * x.X + T.Y * x.Y + T.Z * x.Z;
            ret.Y = T.X * y.X + T.Y * y.Y + T.Z * y.Z;
            ret.Z = T.X * z.X + T.Y * z.Y + T.Z * z.Z;
            return ret;
        }

        static public CoordinateSystem CoordinateInvert(CoordinateSystem cs)
        {
            CoordinateSystem csRet = new CoordinateSystem();
            Tekla.Structures.Geometry3d.Vector x = cs.AxisX.GetNormal();
            Tekla.Structures.Geometry3d.Vector y = cs.AxisY.GetNormal();
            Tekla.Structures.Geometry3d.Vector z = x.Cross(y).GetNormal();
            // When AxisX and AxisY are perpendicular, transposing the unit axes inverts the
            // rotation. The new origin is the global origin as seen from cs.
            csRet.AxisX = new Tekla.Structures.Geometry3d.Vector(x.X, y.X, z.X);
            csRet.AxisY = new Tekla.Structures.Geometry3d.Vector(x.Y, y.Y, z.Y);
            csRet.Origin = TransToCoordinate(new Point(), cs);
            return csRet;
        }

        static public bool CoordinateEqual(CoordinateSystem cs1, CoordinateSystem cs2, double tolerance = 0.000001)
        {
            if (
                PntEqual(cs1.Origin, cs2.Origin, tolerance) &&
                PntEqual(cs1.AxisX.GetNormal(), cs2.AxisX.GetNormal(), tolerance) &&
                PntEqual(cs1.AxisY.GetNormal(), cs2.AxisY.GetNormal(), tolerance)
                )
            {
                return true;
            }
            return false;
        }
    }
}
