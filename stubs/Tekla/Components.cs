// Stand-in for Tekla Structures' Open API (the host CAD system, which can't be had here); not the
// real thing. Components, and the "ExportIFC" component that stands in for the host's IFC export.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Tekla.Structures.Geometry3d;

namespace Tekla.Structures.Model
{
    /// <summary>A component: a named, numbered group of child objects.</summary>
    public abstract class BaseComponent : ModelObject
    {
        internal readonly List<ModelObject> Children = new List<ModelObject>();

        internal BaseComponent()
        {
        }

        public string Name { get; set; } = "";
        public int Number { get; set; }

        /// <summary>The child objects, a new list each call.</summary>
        public override ArrayList GetChildren()
        {
            return new ArrayList(Children);
        }
    }

    public class ComponentInput
    {
        internal readonly List<Point> Positions = new List<Point>();

        public bool AddOneInputPosition(Point position)
        {
            Positions.Add(position);
            return true;
        }
    }

    public class Component : BaseComponent
    {
        private readonly Dictionary<string, object> attributes = new Dictionary<string, object>();

        internal Component()
        {
        }

        public Component(ComponentInput input)
        {
        }

        public void SetAttribute(string name, string value)
        {
            attributes[name] = value;
        }

        public void SetAttribute(string name, int value)
        {
            attributes[name] = value;
        }

        /// <summary>
        /// Only the component named "ExportIFC" can be inserted: it writes the parts selected in
        /// the model view to its "OutputFile" as IFC and returns true. Any other name, no open
        /// model, no output file or a write error returns false.
        /// </summary>
        public bool Insert()
        {
            object file;
            ModelData data = ModelStore.Current;
            if (Name != "ExportIFC" || data == null) return false;
            if (!attributes.TryGetValue("OutputFile", out file) || string.IsNullOrEmpty(file as string)) return false;
            try
            {
                IfcWriter.Write((string)file, data, data.Selection.OfType<Part>());
                return true;
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is ArgumentException || ex is NotSupportedException)
            {
                return false;
            }
        }
    }

    /// <summary>Writes a small IFC2X3 file in STEP text: the project and one element per part.</summary>
    internal static class IfcWriter
    {
        private const string GuidChars = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz_$";

        internal static void Write(string path, ModelData data, IEnumerable<Part> parts)
        {
            StringBuilder text = new StringBuilder();
            string stamp = DateTime.Now.ToString("yyyy-MM-dd'T'HH:mm:ss", CultureInfo.InvariantCulture);
            text.Append("ISO-10303-21;\nHEADER;\n");
            text.Append("FILE_DESCRIPTION(('ViewDefinition [CoordinationView]'),'2;1');\n");
            text.AppendFormat("FILE_NAME({0},{1},(''),(''),'Tekla Structures stand-in',{2},'');\n",
                Str(Path.GetFileName(path)), Str(stamp), Str("Tekla Structures " + data.Version));
            text.Append("FILE_SCHEMA(('IFC2X3'));\nENDSEC;\nDATA;\n");
            text.AppendFormat("#1=IFCPROJECT({0},$,{1},$,$,$,$,$,$);\n",
                Str(GlobalId(data.SourcePath, "")), Str(Path.GetFileNameWithoutExtension(data.SourcePath)));
            int line = 2;
            foreach (Part part in parts)
            {
                string position = "";
                part.GetReportProperty("PART_POS", ref position);
                // GlobalId, OwnerHistory, Name, Description (profile), ObjectType (PART_POS),
                // ObjectPlacement, Representation, Tag (material).
                text.AppendFormat("#{0}={1}({2},$,{3},{4},{5},$,$,{6});\n", line++,
                    part is ContourPlate ? "IFCPLATE" : "IFCBEAM", Str(GlobalId(data.SourcePath, part.Id)),
                    Str(part.Name), Str(part.Profile.ProfileString), Str(position), Str(part.Material.MaterialString));
            }
            text.Append("ENDSEC;\nEND-ISO-10303-21;\n");
            File.WriteAllText(path, text.ToString(), new UTF8Encoding(false));
        }

        /// <summary>A STEP string: quotes and backslashes doubled, other than printable ASCII as \X2\…\X0\.</summary>
        private static string Str(string value)
        {
            StringBuilder s = new StringBuilder("'");
            foreach (char c in value ?? "")
            {
                if (c == '\'') s.Append("''");
                else if (c == '\\') s.Append("\\\\");
                else if (c < 32 || c > 126) s.AppendFormat("\\X2\\{0:X4}\\X0\\", (int)c);
                else s.Append(c);
            }
            return s.Append('\'').ToString();
        }

        /// <summary>The 22-character IFC id of a hash of the model file and the object's id.</summary>
        private static string GlobalId(string modelPath, string id)
        {
            byte[] hash;
            using (MD5 md5 = MD5.Create())
                hash = md5.ComputeHash(Encoding.UTF8.GetBytes(modelPath + "|" + id));
            // 128 bits, with 4 zero bits in front, read as 22 groups of 6 bits.
            string bits = "0000" + string.Concat(hash.Select(b => Convert.ToString(b, 2).PadLeft(8, '0')));
            StringBuilder result = new StringBuilder();
            for (int i = 0; i < 22; i++)
                result.Append(GuidChars[Convert.ToInt32(bits.Substring(i * 6, 6), 2)]);
            return result.ToString();
        }
    }
}
