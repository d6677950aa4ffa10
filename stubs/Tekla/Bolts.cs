// Stand-in for Tekla Structures' Open API (the host CAD system, which can't be had here); not the
// real thing. Bolt groups and bolt arrays.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Tekla.Structures.Geometry3d;

namespace Tekla.Structures.Model
{
    public class Offset
    {
        public double Dx { get; internal set; }
        public double Dy { get; internal set; }
        public double Dz { get; internal set; }
    }

    /// <summary>Settings of one special hole (Hole1 … Hole5 each have one).</summary>
    public class BoltHoleAttributes
    {
        public BoltGroup.BoltHoleTypeEnum HoleType { get; internal set; }
        public double LongHoleX { get; internal set; }
        public double LongHoleY { get; internal set; }
        public double SlotOffsetX { get; internal set; }
        public double SlotOffsetY { get; internal set; }
    }

    /// <summary>Bolts joining a part to another part (and maybe more parts).</summary>
    public class BoltGroup : ModelObject
    {
        public enum BoltHoleTypeEnum { HOLE_TYPE_OVERSIZED, HOLE_TYPE_SLOTTED, HOLE_TYPE_TAPPED }
        public enum BoltRotateSlotsEnum { ROTATE_SLOTS_ODD = 0, ROTATE_SLOTS_EVEN = 1, ROTATE_SLOTS_PARALLEL = 2 }
        public enum BoltPlainHoleTypeEnum { BOLT_PLAINHOLE_THROUGH = 0, BOLT_PLAINHOLE_BLIND = 1 }
        public enum BoltTypeEnum { BOLT_TYPE_SITE, BOLT_TYPE_WORKSHOP }

        internal readonly List<Part> OtherParts = new List<Part>();
        internal readonly List<Point> Positions = new List<Point>();
        internal readonly List<BoltHoleAttributes> HoleAttributes = new List<BoltHoleAttributes>();
        internal Vector AxisYHint;

        public Part PartToBeBolted { get; internal set; }
        public Part PartToBoltTo { get; internal set; }
        public double BoltSize { get; internal set; }
        public double Tolerance { get; internal set; }
        public double Length { get; internal set; }
        public double CutLength { get; internal set; }
        public double ExtraLength { get; internal set; }
        public bool Bolt { get; internal set; } = true;
        public BoltTypeEnum BoltType { get; internal set; }
        public BoltHoleTypeEnum HoleType { get; internal set; }
        public double SlottedHoleX { get; internal set; }
        public double SlottedHoleY { get; internal set; }
        public BoltRotateSlotsEnum RotateSlots { get; internal set; } = BoltRotateSlotsEnum.ROTATE_SLOTS_PARALLEL;
        public BoltPlainHoleTypeEnum PlainHoleType { get; internal set; }
        public double BlindHoleDepth { get; internal set; }
        public bool Hole1 { get; internal set; }
        public bool Hole2 { get; internal set; }
        public bool Hole3 { get; internal set; }
        public bool Hole4 { get; internal set; }
        public bool Hole5 { get; internal set; }
        public Point FirstPosition { get; internal set; } = new Point();
        public Point SecondPosition { get; internal set; } = new Point();
        public Offset StartPointOffset { get; internal set; } = new Offset();
        public Offset EndPointOffset { get; internal set; } = new Offset();
        public Position Position { get; internal set; } = new Position();

        /// <summary>The BOLT_STANDARD report property, or empty.</summary>
        public string BoltStandard
        {
            get
            {
                string standard = "";
                GetReportProperty("BOLT_STANDARD", ref standard);
                return standard;
            }
        }

        /// <summary>A new list each call, so callers may add to it.</summary>
        public ArrayList OtherPartsToBolt
        {
            get { return new ArrayList(OtherParts); }
        }

        public ArrayList GetOtherPartsToBolt()
        {
            return OtherPartsToBolt;
        }

        /// <summary>Bolt centres (Point), a new list each call.</summary>
        public ArrayList BoltPositions
        {
            get { return new ArrayList(Positions.Select(p => new Point(p.X, p.Y, p.Z)).ToList()); }
        }

        /// <summary>Always five entries, one per special hole.</summary>
        public List<BoltHoleAttributes> BoltHolesAttributes
        {
            get { return new List<BoltHoleAttributes>(HoleAttributes); }
        }

        /// <summary>Origin at the first position, X to the second position.</summary>
        public override CoordinateSystem GetCoordinateSystem()
        {
            return Frames.Line(FirstPosition, SecondPosition, AxisYHint);
        }

        /// <summary>A square prism per bolt, BoltSize wide and Length long, along the group's Z axis.</summary>
        public Solid GetSolid()
        {
            Solid solid = new Solid();
            CoordinateSystem cs = GetCoordinateSystem();
            Vector x = cs.AxisX.GetNormal();
            Vector y = cs.AxisY.GetNormal();
            Vector z = x.Cross(y).GetNormal();
            double half = BoltSize / 2;
            List<double[]> square = new List<double[]>
            {
                new[] { -half, -half }, new[] { half, -half }, new[] { half, half }, new[] { -half, half }
            };
            foreach (Point p in Positions)
                solid.AddPrism(p - (Length / 2) * z, Length * z, x, y, new List<List<double[]>> { square });
            return solid;
        }

        internal bool Bolts(Part part)
        {
            return PartToBeBolted == part || PartToBoltTo == part || OtherParts.Contains(part);
        }
    }

    /// <summary>Bolts set out by distances from the first position toward the second.</summary>
    public class BoltArray : BoltGroup
    {
        internal readonly List<double> DistX = new List<double>();
        internal readonly List<double> DistY = new List<double>();

        public int GetBoltDistXCount()
        {
            return DistX.Count;
        }

        public double GetBoltDistX(int index)
        {
            return DistX[index];
        }

        public int GetBoltDistYCount()
        {
            return DistY.Count;
        }

        public double GetBoltDistY(int index)
        {
            return DistY[index];
        }
    }
}
