// Stand-in for Tekla Structures' Open API (the host CAD system, which can't be had here); not the
// real thing. Parts, their shape data and booleans, and assemblies.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Tekla.Structures.Catalogs;
using Tekla.Structures.Geometry3d;

namespace Tekla.Structures.Model
{
    public class Profile
    {
        public string ProfileString { get; internal set; } = "";
    }

    public class Material
    {
        public string MaterialString { get; internal set; } = "";
    }

    /// <summary>Placement of a part or bolt array against its input points.</summary>
    public class Position
    {
        public enum DepthEnum { MIDDLE, FRONT, BEHIND }
        public enum PlaneEnum { MIDDLE, LEFT, RIGHT }
        public enum RotationEnum { FRONT, TOP, BACK, BELOW }

        public DepthEnum Depth { get; internal set; }
        public double DepthOffset { get; internal set; }
        public PlaneEnum Plane { get; internal set; }
        public double PlaneOffset { get; internal set; }
        public RotationEnum Rotation { get; internal set; }
        public double RotationOffset { get; internal set; }
    }

    public class DeformingData
    {
        public double Angle { get; internal set; }
        public double Angle2 { get; internal set; }
        public double Cambering { get; internal set; }
        public double Shortening { get; internal set; }
    }

    public class Chamfer
    {
        public enum ChamferTypeEnum { CHAMFER_NONE, CHAMFER_LINE, CHAMFER_ROUNDING, CHAMFER_ARC, CHAMFER_ARC_POINT }

        public ChamferTypeEnum Type { get; internal set; }
        public double X { get; internal set; }
        public double Y { get; internal set; }
        public double DZ1 { get; internal set; }
        public double DZ2 { get; internal set; }
    }

    /// <summary>A contour point: a Point with the chamfer of its corner.</summary>
    public class ContourPoint : Point
    {
        public Chamfer Chamfer { get; internal set; } = new Chamfer();

        internal ContourPoint(Point at) : base(at.X, at.Y, at.Z)
        {
        }
    }

    public class Contour
    {
        /// <summary>ContourPoint objects, in order.</summary>
        public ArrayList ContourPoints { get; internal set; } = new ArrayList();

        internal List<Point> Points
        {
            get { return ContourPoints.Cast<Point>().ToList(); }
        }
    }

    /// <summary>A plane given by a point and two axes in it.</summary>
    public class Plane
    {
        public Point Origin { get; internal set; } = new Point();
        public Vector AxisX { get; internal set; } = new Vector(1, 0, 0);
        public Vector AxisY { get; internal set; } = new Vector(0, 1, 0);
    }

    /// <summary>A part of the model. Every object the model file gives one keeps it here.</summary>
    public abstract class Part : ModelObject
    {
        internal readonly List<ModelObject> Booleans = new List<ModelObject>();
        internal Assembly ContainingAssembly;
        /// <summary>Optional axisY from the model file, a hint for the part's Y axis.</summary>
        internal Vector AxisYHint;

        public Profile Profile { get; internal set; } = new Profile();
        public Material Material { get; internal set; } = new Material();
        public string Name { get; internal set; } = "";
        public string Class { get; internal set; } = "";
        public Position Position { get; internal set; } = new Position();
        public DeformingData DeformingData { get; internal set; } = new DeformingData();

        /// <summary>Boolean parts, fittings and cut planes on this part, in file order.</summary>
        public ModelObjectEnumerator GetBooleans()
        {
            return new ModelObjectEnumerator(Booleans);
        }

        /// <summary>Bolt groups that bolt this part (either end or among the other parts).</summary>
        public ModelObjectEnumerator GetBolts()
        {
            return new ModelObjectEnumerator(Owner.Bolts.Where(b => b.Bolts(this)));
        }

        /// <summary>Welds whose main or secondary object is this part.</summary>
        public ModelObjectEnumerator GetWelds()
        {
            return new ModelObjectEnumerator(Owner.Welds.Where(w => w.MainObject == this || w.SecondaryObject == this));
        }

        /// <summary>The assembly that lists this part; a part no assembly lists is its own.</summary>
        public Assembly GetAssembly()
        {
            if (ContainingAssembly == null)
                ContainingAssembly = new Assembly { Owner = Owner, MainPart = this };
            return ContainingAssembly;
        }

        /// <summary>
        /// True when the other object is the same kind of part with the same profile, material
        /// and name (the caller compares coordinate systems itself).
        /// </summary>
        public bool CompareTo(ModelObject other)
        {
            Part part = other as Part;
            return part != null && part.GetType() == GetType()
                && part.Profile.ProfileString == Profile.ProfileString
                && part.Material.MaterialString == Material.MaterialString
                && part.Name == Name;
        }

        /// <summary>A prism of the profile outline along the part (see each kind).</summary>
        public Solid GetSolid()
        {
            Solid solid = new Solid();
            AddToSolid(solid);
            return solid;
        }

        internal abstract void AddToSolid(Solid solid);

        /// <summary>The profile outline swept from start to end along the frame's axes.</summary>
        internal void AddSegment(Solid solid, Point start, Point end, Vector hint)
        {
            List<List<CrossSectionPoint>> loops = ProfileCatalog.Outline(Owner, Profile.ProfileString);
            if (loops == null) return;
            CoordinateSystem cs = Frames.Line(start, end, hint);
            Vector y = cs.AxisY.GetNormal();
            Vector z = cs.AxisX.Cross(cs.AxisY).GetNormal();
            // A section point (X, Y) lies X along the part's Z axis and Y along its Y axis.
            solid.AddPrism(start, cs.AxisX, z, y, loops.Select(l => l.Select(p => new[] { p.X, p.Y }).ToList()).ToList());
        }
    }

    /// <summary>What a beam and a spiral beam share: a part from a start to an end point.</summary>
    public abstract class LinePart : Part
    {
        internal Point Start = new Point();
        internal Point End = new Point();

        /// <summary>Origin at the start point, X to the end point (its length is the part's), unit Y.</summary>
        public override CoordinateSystem GetCoordinateSystem()
        {
            return Frames.Line(Start, End, AxisYHint);
        }

        internal override void AddToSolid(Solid solid)
        {
            AddSegment(solid, Start, End, AxisYHint);
        }
    }

    /// <summary>A straight part between two points.</summary>
    public class Beam : LinePart
    {
    }

    /// <summary>A spiral part; the stand-in treats its shape as the line from start to end.</summary>
    public class SpiralBeam : LinePart
    {
    }

    /// <summary>A part along a polyline of contour points.</summary>
    public class PolyBeam : Part
    {
        public enum PolyBeamTypeEnum { BEAM, COLUMN }

        public Contour Contour { get; internal set; } = new Contour();
        public PolyBeamTypeEnum Type { get; internal set; }

        /// <summary>Origin at the first point, X to the last point (to the second if closed).</summary>
        public override CoordinateSystem GetCoordinateSystem()
        {
            List<Point> points = Contour.Points;
            if (points.Count < 2) return new CoordinateSystem();
            Point end = points[points.Count - 1];
            if (end == points[0]) end = points[1];
            return Frames.Line(points[0], end, AxisYHint);
        }

        /// <summary>One prism per straight segment; chamfers are not shaped.</summary>
        internal override void AddToSolid(Solid solid)
        {
            List<Point> points = Contour.Points;
            for (int i = 0; i + 1 < points.Count; i++)
                AddSegment(solid, points[i], points[i + 1], AxisYHint);
        }
    }

    /// <summary>A plate whose outline is its contour; its thickness is the profile's WIDTH.</summary>
    public class ContourPlate : Part
    {
        public enum ContourPlateTypeEnum { PLATE, SLAB }

        public Contour Contour { get; internal set; } = new Contour();
        public ContourPlateTypeEnum Type { get; internal set; }

        /// <summary>Origin at the first point, unit X to the second, unit Y in the plate toward the third.</summary>
        public override CoordinateSystem GetCoordinateSystem()
        {
            List<Point> points = Contour.Points;
            if (points.Count < 3) return new CoordinateSystem();
            Vector x = new Vector(points[1] - points[0]).GetNormal();
            Vector y = AxisYHint ?? new Vector(points[2] - points[0]);
            return new CoordinateSystem(points[0], x, Frames.AxisYFor(x, y));
        }

        /// <summary>The contour swept along the plate's normal by its thickness, placed by Depth.</summary>
        internal override void AddToSolid(Solid solid)
        {
            List<Point> points = Contour.Points;
            double thickness = ProfileCatalog.ParameterValue(Owner, Profile.ProfileString, "WIDTH");
            if (points.Count < 3 || thickness <= 0) return;
            CoordinateSystem cs = GetCoordinateSystem();
            Vector x = cs.AxisX.GetNormal();
            Vector y = cs.AxisY.GetNormal();
            Vector normal = x.Cross(y).GetNormal();
            double from = Position.Depth == Position.DepthEnum.MIDDLE ? -thickness / 2
                : Position.Depth == Position.DepthEnum.FRONT ? 0 : -thickness;
            from += Position.DepthOffset;
            List<double[]> loop = points.Select(p => new[] { Frames.Dot(p - cs.Origin, x), Frames.Dot(p - cs.Origin, y) }).ToList();
            solid.AddPrism(cs.Origin + from * normal, thickness * normal, x, y, new List<List<double[]>> { loop });
        }
    }

    /// <summary>A part added to or cut from its father part.</summary>
    public class BooleanPart : ModelObject
    {
        public enum BooleanTypeEnum { BOOLEAN_ADD, BOOLEAN_CUT, BOOLEAN_WELDPREP }

        public BooleanTypeEnum Type { get; internal set; } = BooleanTypeEnum.BOOLEAN_CUT;
        public Part OperativePart { get; internal set; }
        public ModelObject Father { get; internal set; }

        /// <summary>The operative part's system.</summary>
        public override CoordinateSystem GetCoordinateSystem()
        {
            return OperativePart != null ? OperativePart.GetCoordinateSystem() : new CoordinateSystem();
        }
    }

    /// <summary>A fitting: the part's end cut square to a plane.</summary>
    public class Fitting : ModelObject
    {
        public Plane Plane { get; internal set; } = new Plane();

        public override CoordinateSystem GetCoordinateSystem()
        {
            return new CoordinateSystem(Plane.Origin, Plane.AxisX, Plane.AxisY);
        }
    }

    /// <summary>A cut of the part by a plane.</summary>
    public class CutPlane : ModelObject
    {
        public Plane Plane { get; internal set; } = new Plane();

        public override CoordinateSystem GetCoordinateSystem()
        {
            return new CoordinateSystem(Plane.Origin, Plane.AxisX, Plane.AxisY);
        }
    }

    /// <summary>A main part with secondaries and sub-assemblies.</summary>
    public class Assembly : ModelObject
    {
        internal Part MainPart;
        internal readonly List<Part> Secondaries = new List<Part>();
        internal readonly List<Assembly> SubAssemblies = new List<Assembly>();

        internal Assembly()
        {
        }

        public ModelObject GetMainPart()
        {
            return MainPart;
        }

        /// <summary>A new list of the secondary parts each call.</summary>
        public ArrayList GetSecondaries()
        {
            return new ArrayList(Secondaries);
        }

        public ArrayList GetSubAssemblies()
        {
            return new ArrayList(SubAssemblies);
        }

        /// <summary>The main part's system.</summary>
        public override CoordinateSystem GetCoordinateSystem()
        {
            return MainPart != null ? MainPart.GetCoordinateSystem() : new CoordinateSystem();
        }
    }
}
