// Stand-in for Tekla Structures' Open API (the host CAD system, which can't be had here); not the
// real thing. Loads the model file (XML; its format is described at the top of SampleModel.xml).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Tekla.Structures.Catalogs;
using Tekla.Structures.Geometry3d;

namespace Tekla.Structures.Model
{
    /// <summary>One loaded model file: its version, catalog, objects and current selection.</summary>
    internal sealed class ModelData
    {
        internal string SourcePath = "";
        internal string Version = "";
        internal readonly Dictionary<string, CatalogProfile> Library = new Dictionary<string, CatalogProfile>(StringComparer.Ordinal);
        internal readonly List<CatalogProfile> Parametric = new List<CatalogProfile>();
        /// <summary>The Objects element's children in file order: what filters are evaluated on.</summary>
        internal readonly List<ModelObject> Objects = new List<ModelObject>();
        internal readonly List<BoltGroup> Bolts = new List<BoltGroup>();
        internal readonly List<BaseWeld> Welds = new List<BaseWeld>();
        internal readonly Dictionary<string, ModelObject> ById = new Dictionary<string, ModelObject>(StringComparer.Ordinal);
        /// <summary>The UI selection; replaced by ModelObjectSelector.Select.</summary>
        internal List<ModelObject> Selection = new List<ModelObject>();
    }

    /// <summary>
    /// Keeps the model named by TEKLA_MODEL loaded for the process. It is read again when the
    /// variable's value or the file's write time changes; unset, missing or unreadable gives null.
    /// </summary>
    internal static class ModelStore
    {
        private static readonly object Gate = new object();
        private static string loadedKey;
        private static ModelData loaded;

        internal static ModelData Current
        {
            get
            {
                lock (Gate)
                {
                    string path = Environment.GetEnvironmentVariable("TEKLA_MODEL");
                    string key = null;
                    try
                    {
                        if (!string.IsNullOrEmpty(path) && File.Exists(path))
                            key = path + "|" + File.GetLastWriteTimeUtc(path).Ticks;
                    }
                    catch (Exception ex) when (ex is ArgumentException || ex is NotSupportedException || ex is IOException)
                    {
                        key = null;
                    }
                    if (key != loadedKey)
                    {
                        loadedKey = key;
                        loaded = key == null ? null : TryLoad(path);
                    }
                    return loaded;
                }
            }
        }

        private static ModelData TryLoad(string path)
        {
            try
            {
                return ModelReader.Read(XDocument.Load(path), Path.GetFullPath(path));
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("Tekla stand-in: cannot read the model file '" + path + "': " + ex.Message);
                return null;
            }
        }
    }

    /// <summary>Builds a ModelData from the model file's XML.</summary>
    internal static class ModelReader
    {
        internal static ModelData Read(XDocument document, string sourcePath)
        {
            XElement root = document.Root;
            if (root == null || root.Name.LocalName != "TeklaModel") throw new FormatException("The root element must be TeklaModel.");
            ModelData data = new ModelData { SourcePath = sourcePath, Version = Text(root, "version") };
            foreach (XElement e in Children(root, "Catalog"))
                ReadCatalogEntry(e, data);

            // Objects first, then the references between them (any order in the file).
            List<XElement> elements = Children(root, "Objects").ToList();
            foreach (XElement e in elements)
                data.Objects.Add(Create(e, data));
            for (int i = 0; i < elements.Count; i++)
                Link(elements[i], data.Objects[i], data);

            XElement selection = root.Element("Selection");
            if (selection != null)
                data.Selection = Ids(selection.Value).Select(id => Find<ModelObject>(data, id)).ToList();
            return data;
        }

        private static IEnumerable<XElement> Children(XElement root, string container)
        {
            XElement element = root.Element(container);
            return element == null ? Enumerable.Empty<XElement>() : element.Elements();
        }

        private static void ReadCatalogEntry(XElement e, ModelData data)
        {
            bool library = e.Name.LocalName == "LibraryProfile";
            if (!library && e.Name.LocalName != "ParametricProfile")
                throw new FormatException("Unknown catalog element " + e.Name.LocalName + ".");
            CatalogProfile entry = new CatalogProfile
            {
                Key = Text(e, library ? "name" : "prefix"),
                Type = Enum<ProfileItem.ProfileItemTypeEnum>(e, "type", ProfileItem.ProfileItemTypeEnum.PROFILE_UNKNOWN),
                SubType = (int)Number(e, "subtype")
            };
            if (entry.Key == "") throw new FormatException("A catalog profile has no name or prefix.");
            foreach (XElement p in e.Elements("Parameter"))
                entry.Parameters.Add(new[] { Text(p, "property"), Text(p, "symbol"), library ? Text(p, "value", "0") : "" });
            entry.Loops.AddRange(e.Elements("Outer").Take(1));
            entry.Loops.AddRange(e.Elements("Inner"));
            if (library) data.Library[entry.Key] = entry;
            else data.Parametric.Add(entry);
            // Check the outline expressions now, with every parameter at 1.
            Dictionary<string, double> symbols = entry.Parameters.SelectMany(p => p.Take(2)).Where(s => s != "").Distinct().ToDictionary(s => s, s => 1.0);
            foreach (XElement loop in entry.Loops)
            {
                string text = loop.Attribute("radius") != null ? loop.Attribute("radius").Value : loop.Value.Replace(',', ' ');
                foreach (string expression in text.Split((char[])null, StringSplitOptions.RemoveEmptyEntries))
                    Expression.Evaluate(expression, symbols);
            }
        }

        /// <summary>Makes the object for a child of Objects (its references come in Link).</summary>
        private static ModelObject Create(XElement e, ModelData data)
        {
            ModelObject created;
            switch (e.Name.LocalName)
            {
                case "BoltGroup": created = new BoltGroup(); break;
                case "BoltArray": created = new BoltArray(); break;
                case "Weld": created = new Weld(); break;
                case "Assembly": created = new Assembly(); break;
                case "Component": created = new Component(); break;
                default: return ReadPart(e, data);
            }
            Register(created, e, data);
            return created;
        }

        private static void Register(ModelObject modelObject, XElement e, ModelData data)
        {
            modelObject.Owner = data;
            modelObject.Id = Text(e, "id");
            foreach (XElement report in e.Elements("Report"))
                foreach (XAttribute a in report.Attributes())
                    modelObject.Report[a.Name.LocalName] = a.Value;
            if (modelObject.Id == "") return;
            if (data.ById.ContainsKey(modelObject.Id)) throw new FormatException("The id '" + modelObject.Id + "' is used twice.");
            data.ById.Add(modelObject.Id, modelObject);
        }

        /// <summary>A Beam, SpiralBeam, PolyBeam or ContourPlate element with its booleans.</summary>
        private static Part ReadPart(XElement e, ModelData data)
        {
            Part part;
            switch (e.Name.LocalName)
            {
                case "Beam": part = new Beam { Start = PointOf(Text(e, "start")), End = PointOf(Text(e, "end")) }; break;
                case "SpiralBeam": part = new SpiralBeam { Start = PointOf(Text(e, "start")), End = PointOf(Text(e, "end")) }; break;
                case "PolyBeam": part = new PolyBeam { Contour = ContourOf(e), Type = Enum(e, "type", PolyBeam.PolyBeamTypeEnum.BEAM) }; break;
                case "ContourPlate": part = new ContourPlate { Contour = ContourOf(e), Type = Enum(e, "type", ContourPlate.ContourPlateTypeEnum.PLATE) }; break;
                default: throw new FormatException("Unknown object element " + e.Name.LocalName + ".");
            }
            Register(part, e, data);
            part.Profile.ProfileString = Text(e, "profile");
            part.Material.MaterialString = Text(e, "material");
            part.Name = Text(e, "name");
            part.Class = Text(e, "class");
            part.AxisYHint = VectorOf(e, "axisY");
            part.Position = PositionOf(e.Element("Position"));
            XElement deforming = e.Element("DeformingData");
            if (deforming != null)
            {
                part.DeformingData = new DeformingData
                {
                    Angle = Number(deforming, "angle"),
                    Angle2 = Number(deforming, "angle2"),
                    Cambering = Number(deforming, "cambering"),
                    Shortening = Number(deforming, "shortening")
                };
            }
            foreach (XElement b in e.Elements())
            {
                ModelObject boolean;
                switch (b.Name.LocalName)
                {
                    case "BooleanPart":
                        XElement operative = b.Elements().FirstOrDefault(c => c.Name.LocalName != "Report");
                        boolean = new BooleanPart
                        {
                            Type = Enum(b, "type", BooleanPart.BooleanTypeEnum.BOOLEAN_CUT),
                            OperativePart = operative == null ? null : ReadPart(operative, data),
                            Father = part
                        };
                        break;
                    case "CutPlane": boolean = new CutPlane { Plane = PlaneOf(b) }; break;
                    case "Fitting": boolean = new Fitting { Plane = PlaneOf(b) }; break;
                    default: continue;
                }
                Register(boolean, b, data);
                part.Booleans.Add(boolean);
            }
            return part;
        }

        /// <summary>Fills in what refers to other objects by id.</summary>
        private static void Link(XElement e, ModelObject modelObject, ModelData data)
        {
            BoltGroup bolts = modelObject as BoltGroup;
            if (bolts != null) LinkBolts(e, bolts, data);
            Weld weld = modelObject as Weld;
            if (weld != null)
            {
                weld.MainObject = Find<ModelObject>(data, Text(e, "main"));
                weld.SecondaryObject = Find<ModelObject>(data, Text(e, "secondary"));
                foreach (XElement polygon in e.Elements("Polygon"))
                    weld.Polygons.Add(new Polygon { Points = new System.Collections.ArrayList(PointsOf(polygon.Value)) });
                data.Welds.Add(weld);
            }
            Assembly assembly = modelObject as Assembly;
            if (assembly != null)
            {
                assembly.MainPart = Find<Part>(data, Text(e, "main"));
                assembly.Secondaries.AddRange(Ids(Text(e, "secondaries")).Select(id => Find<Part>(data, id)));
                assembly.SubAssemblies.AddRange(Ids(Text(e, "subAssemblies")).Select(id => Find<Assembly>(data, id)));
                foreach (Part part in assembly.Secondaries.Concat(new[] { assembly.MainPart }))
                {
                    if (part.ContainingAssembly != null) throw new FormatException("The part '" + part.Id + "' is in two assemblies.");
                    part.ContainingAssembly = assembly;
                }
            }
            Component component = modelObject as Component;
            if (component != null)
            {
                component.Name = Text(e, "name");
                component.Number = (int)Number(e, "number");
                component.Children.AddRange(Ids(Text(e, "children")).Select(id => Find<ModelObject>(data, id)));
            }
        }

        private static void LinkBolts(XElement e, BoltGroup bolts, ModelData data)
        {
            bolts.PartToBeBolted = Find<Part>(data, Text(e, "partToBeBolted"));
            bolts.PartToBoltTo = Find<Part>(data, Text(e, "partToBoltTo"));
            bolts.OtherParts.AddRange(Ids(Text(e, "otherParts")).Select(id => Find<Part>(data, id)));
            bolts.BoltSize = Number(e, "size");
            bolts.Tolerance = Number(e, "tolerance");
            bolts.Length = Number(e, "length");
            bolts.CutLength = Number(e, "cutLength");
            bolts.ExtraLength = Number(e, "extraLength");
            bolts.Bolt = Text(e, "bolt", "true") == "true";
            bolts.BoltType = Enum(e, "boltType", BoltGroup.BoltTypeEnum.BOLT_TYPE_WORKSHOP);
            bolts.HoleType = Enum(e, "holeType", BoltGroup.BoltHoleTypeEnum.HOLE_TYPE_OVERSIZED);
            bolts.SlottedHoleX = Number(e, "slottedHoleX");
            bolts.SlottedHoleY = Number(e, "slottedHoleY");
            bolts.RotateSlots = Enum(e, "rotateSlots", BoltGroup.BoltRotateSlotsEnum.ROTATE_SLOTS_PARALLEL);
            bolts.PlainHoleType = Enum(e, "plainHoleType", BoltGroup.BoltPlainHoleTypeEnum.BOLT_PLAINHOLE_THROUGH);
            bolts.BlindHoleDepth = Number(e, "blindHoleDepth");
            bool[] special = Ids(Text(e, "specialHoles", "0 0 0 0 0")).Select(s => s == "1" || s == "true").ToArray();
            if (special.Length != 5) throw new FormatException("specialHoles needs five values.");
            bolts.Hole1 = special[0];
            bolts.Hole2 = special[1];
            bolts.Hole3 = special[2];
            bolts.Hole4 = special[3];
            bolts.Hole5 = special[4];
            bolts.FirstPosition = PointOf(Text(e, "firstPosition"));
            bolts.SecondPosition = PointOf(Text(e, "secondPosition"));
            bolts.AxisYHint = VectorOf(e, "axisY");
            bolts.StartPointOffset = OffsetOf(e.Element("StartPointOffset"));
            bolts.EndPointOffset = OffsetOf(e.Element("EndPointOffset"));
            bolts.Position = PositionOf(e.Element("Position"));
            XElement positions = e.Element("BoltPositions");
            if (positions != null) bolts.Positions.AddRange(PointsOf(positions.Value));
            // Always five hole attributes, one per special hole; missing ones are defaults.
            foreach (XElement hole in e.Elements("Hole").Take(5))
            {
                bolts.HoleAttributes.Add(new BoltHoleAttributes
                {
                    HoleType = Enum(hole, "holeType", BoltGroup.BoltHoleTypeEnum.HOLE_TYPE_OVERSIZED),
                    LongHoleX = Number(hole, "longHoleX"),
                    LongHoleY = Number(hole, "longHoleY"),
                    SlotOffsetX = Number(hole, "slotOffsetX"),
                    SlotOffsetY = Number(hole, "slotOffsetY")
                });
            }
            while (bolts.HoleAttributes.Count < 5) bolts.HoleAttributes.Add(new BoltHoleAttributes());
            BoltArray array = bolts as BoltArray;
            if (array != null)
            {
                array.DistX.AddRange(Ids(Text(e, "distX")).Select(ProfileCatalog.ParseNumber));
                array.DistY.AddRange(Ids(Text(e, "distY")).Select(ProfileCatalog.ParseNumber));
            }
            data.Bolts.Add(bolts);
        }

        private static T Find<T>(ModelData data, string id) where T : ModelObject
        {
            ModelObject found;
            if (!data.ById.TryGetValue(id, out found) || !(found is T))
                throw new FormatException("No " + typeof(T).Name + " has the id '" + id + "'.");
            return (T)found;
        }

        private static IEnumerable<string> Ids(string text)
        {
            return text.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        }

        private static string Text(XElement e, string name, string fallback = "")
        {
            XAttribute a = e.Attribute(name);
            return a == null ? fallback : a.Value;
        }

        private static double Number(XElement e, string name)
        {
            XAttribute a = e == null ? null : e.Attribute(name);
            return a == null ? 0 : ProfileCatalog.ParseNumber(a.Value);
        }

        private static T Enum<T>(XElement e, string name, T fallback) where T : struct
        {
            XAttribute a = e == null ? null : e.Attribute(name);
            if (a == null) return fallback;
            T value;
            if (!System.Enum.TryParse(a.Value, out value) || !System.Enum.IsDefined(typeof(T), value))
                throw new FormatException("'" + a.Value + "' is not a " + typeof(T).Name + ".");
            return value;
        }

        /// <summary>"x,y,z".</summary>
        private static Point PointOf(string text)
        {
            string[] xyz = text.Split(',');
            if (xyz.Length != 3) throw new FormatException("'" + text + "' is not a point x,y,z.");
            return new Point(ProfileCatalog.ParseNumber(xyz[0]), ProfileCatalog.ParseNumber(xyz[1]), ProfileCatalog.ParseNumber(xyz[2]));
        }

        /// <summary>"x,y,z x,y,z …".</summary>
        private static List<Point> PointsOf(string text)
        {
            return Ids(text).Select(PointOf).ToList();
        }

        private static Vector VectorOf(XElement e, string name)
        {
            string text = Text(e, name);
            return text == "" ? null : new Vector(PointOf(text));
        }

        private static Contour ContourOf(XElement e)
        {
            Contour contour = new Contour();
            XElement element = e.Element("Contour");
            if (element == null) return contour;
            foreach (XElement p in element.Elements("ContourPoint"))
            {
                ContourPoint point = new ContourPoint(PointOf(Text(p, "at")));
                point.Chamfer = new Chamfer
                {
                    Type = Enum(p, "chamfer", Chamfer.ChamferTypeEnum.CHAMFER_NONE),
                    X = Number(p, "chamferX"),
                    Y = Number(p, "chamferY"),
                    DZ1 = Number(p, "dz1"),
                    DZ2 = Number(p, "dz2")
                };
                contour.ContourPoints.Add(point);
            }
            return contour;
        }

        private static Plane PlaneOf(XElement e)
        {
            return new Plane
            {
                Origin = PointOf(Text(e, "origin")),
                AxisX = new Vector(PointOf(Text(e, "axisX"))),
                AxisY = new Vector(PointOf(Text(e, "axisY")))
            };
        }

        private static Position PositionOf(XElement e)
        {
            return new Position
            {
                Depth = Enum(e, "depth", Position.DepthEnum.MIDDLE),
                DepthOffset = Number(e, "depthOffset"),
                Plane = Enum(e, "plane", Position.PlaneEnum.MIDDLE),
                PlaneOffset = Number(e, "planeOffset"),
                Rotation = Enum(e, "rotation", Position.RotationEnum.FRONT),
                RotationOffset = Number(e, "rotationOffset")
            };
        }

        private static Offset OffsetOf(XElement e)
        {
            return new Offset { Dx = Number(e, "dx"), Dy = Number(e, "dy"), Dz = Number(e, "dz") };
        }
    }
}
