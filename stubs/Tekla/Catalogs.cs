// Stand-in for Tekla Structures' Open API (the host CAD system, which can't be had here); not the
// real thing. The profile catalog (library and parametric profiles) and cross sections, all read
// from the model file's Catalog element.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using Tekla.Structures.Model;

namespace Tekla.Structures.Catalogs
{
    public abstract class ProfileItem
    {
        public enum ProfileItemTypeEnum
        {
            PROFILE_UNKNOWN, PROFILE_I, PROFILE_L, PROFILE_U, PROFILE_C, PROFILE_T, PROFILE_Z,
            PROFILE_PL, PROFILE_D, PROFILE_PD, PROFILE_P
        }

        /// <summary>Profile subtypes; the program only uses their numbers, so they are named after them.</summary>
        public enum ProfileItemSubTypeEnum
        {
            SUBTYPE_1001 = 1001, SUBTYPE_1002 = 1002, SUBTYPE_1003 = 1003, SUBTYPE_1004 = 1004,
            SUBTYPE_2001 = 2001, SUBTYPE_2002 = 2002, SUBTYPE_3001 = 3001,
            SUBTYPE_4001 = 4001, SUBTYPE_4002 = 4002, SUBTYPE_5001 = 5001, SUBTYPE_6001 = 6001,
            SUBTYPE_7001 = 7001, SUBTYPE_7002 = 7002, SUBTYPE_8001 = 8001, SUBTYPE_8002 = 8002,
            SUBTYPE_9001 = 9001, SUBTYPE_9002 = 9002, SUBTYPE_10001 = 10001, SUBTYPE_10002 = 10002,
            SUBTYPE_11001 = 11001, SUBTYPE_11002 = 11002, SUBTYPE_13001 = 13001, SUBTYPE_13002 = 13002,
            SUBTYPE_15001 = 15001, SUBTYPE_15002 = 15002, SUBTYPE_16001 = 16001, SUBTYPE_16002 = 16002,
            SUBTYPE_17001 = 17001, SUBTYPE_17002 = 17002, SUBTYPE_18001 = 18001, SUBTYPE_18002 = 18002,
            SUBTYPE_19001 = 19001, SUBTYPE_19002 = 19002, SUBTYPE_20001 = 20001,
            SUBTYPE_21001 = 21001, SUBTYPE_21002 = 21002, SUBTYPE_22001 = 22001, SUBTYPE_22002 = 22002,
            SUBTYPE_23001 = 23001, SUBTYPE_24001 = 24001, SUBTYPE_25001 = 25001, SUBTYPE_26001 = 26001,
            SUBTYPE_27001 = 27001, SUBTYPE_102001 = 102001, SUBTYPE_102002 = 102002,
            SUBTYPE_103001 = 103001, SUBTYPE_104001 = 104001, SUBTYPE_105001 = 105001,
            SUBTYPE_105002 = 105002, SUBTYPE_105003 = 105003, SUBTYPE_106001 = 106001
        }

        internal ProfileItem()
        {
        }

        public ProfileItemTypeEnum ProfileItemType { get; internal set; }
        public ProfileItemSubTypeEnum ProfileItemSubType { get; internal set; }
        /// <summary>ProfileItemParameter objects, in catalog order.</summary>
        public ArrayList aProfileItemParameters { get; internal set; } = new ArrayList();

        internal void Fill(CatalogProfile entry, double[] values)
        {
            ProfileItemType = entry.Type;
            ProfileItemSubType = (ProfileItemSubTypeEnum)entry.SubType;
            aProfileItemParameters = new ArrayList(ProfileCatalog.Parameters(entry, values));
        }
    }

    /// <summary>A library profile, looked up by its whole name.</summary>
    public class LibraryProfileItem : ProfileItem
    {
        public LibraryProfileItem()
        {
        }

        public string ProfileName { get; internal set; } = "";

        public bool Select(string name)
        {
            CatalogProfile entry = ProfileCatalog.FindLibrary(ModelStore.Current, name);
            if (entry == null) return false;
            ProfileName = entry.Key;
            Fill(entry, null);
            return true;
        }
    }

    /// <summary>A parametric profile: a catalog prefix followed by its values, e.g. RHS200*100*8.</summary>
    public class ParametricProfileItem : ProfileItem
    {
        public ParametricProfileItem()
        {
        }

        public string ProfilePrefix { get; internal set; } = "";

        public bool Select(string profileString)
        {
            double[] values;
            CatalogProfile entry = ProfileCatalog.FindParametric(ModelStore.Current, profileString, out values);
            if (entry == null) return false;
            ProfilePrefix = entry.Key;
            Fill(entry, values);
            return true;
        }
    }

    public class ProfileItemParameter
    {
        internal ProfileItemParameter()
        {
        }

        public string Property { get; internal set; } = "";
        public double Value { get; internal set; }
        public string Symbol { get; internal set; } = "";
    }

    public class CrossSectionPoint
    {
        public double X { get; internal set; }
        public double Y { get; internal set; }
        public double Z { get; internal set; }
        public Chamfer Chamfer { get; internal set; } = new Chamfer();
    }

    /// <summary>The outline of a profile; the stand-in's profiles are the same all along a part.</summary>
    public class CrossSection
    {
        private readonly string profileString;

        public CrossSection(string profileString)
        {
            this.profileString = profileString;
        }

        /// <summary>Where along the part the last Select sampled the section.</summary>
        public double Location { get; private set; }
        public List<CrossSectionPoint> OuterSurface { get; private set; } = new List<CrossSectionPoint>();
        public List<List<CrossSectionPoint>> InnerSurfaces { get; private set; } = new List<List<CrossSectionPoint>>();

        /// <summary>
        /// Reads the catalog outline at a location along a part of the given length; false when
        /// the profile is unknown. A known profile without an outline gives empty surfaces.
        /// </summary>
        public bool Select(double location, double length)
        {
            List<List<CrossSectionPoint>> loops = ProfileCatalog.Outline(ModelStore.Current, profileString);
            if (loops == null) return false;
            Location = location;
            OuterSurface = loops.Count > 0 ? loops[0] : new List<CrossSectionPoint>();
            InnerSurfaces = loops.Skip(1).ToList();
            return true;
        }
    }

    /// <summary>A catalog entry as the model file gives it.</summary>
    internal sealed class CatalogProfile
    {
        /// <summary>The library name or the parametric prefix.</summary>
        internal string Key;
        internal ProfileItem.ProfileItemTypeEnum Type;
        internal int SubType;
        /// <summary>Property, Symbol and (library profiles only) Value text of each parameter.</summary>
        internal readonly List<string[]> Parameters = new List<string[]>();
        /// <summary>The Outer element (if any) followed by the Inner elements.</summary>
        internal readonly List<XElement> Loops = new List<XElement>();
    }

    /// <summary>Catalog look-ups and outline evaluation over a loaded model.</summary>
    internal static class ProfileCatalog
    {
        internal static CatalogProfile FindLibrary(ModelData data, string name)
        {
            CatalogProfile entry;
            if (data == null || name == null || !data.Library.TryGetValue(name, out entry)) return null;
            return entry;
        }

        /// <summary>
        /// The longest prefix whose rest of the string is exactly one number per parameter,
        /// separated by '*', 'X' or 'x'.
        /// </summary>
        internal static CatalogProfile FindParametric(ModelData data, string profileString, out double[] values)
        {
            values = null;
            if (data == null || profileString == null) return null;
            CatalogProfile best = null;
            foreach (CatalogProfile entry in data.Parametric)
            {
                if (!profileString.StartsWith(entry.Key, StringComparison.Ordinal)) continue;
                if (best != null && best.Key.Length >= entry.Key.Length) continue;
                string[] parts = profileString.Substring(entry.Key.Length).Split('*', 'X', 'x');
                double[] numbers = new double[parts.Length];
                bool ok = parts.Length == entry.Parameters.Count;
                for (int i = 0; ok && i < parts.Length; i++)
                    ok = double.TryParse(parts[i], NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out numbers[i]);
                if (!ok) continue;
                best = entry;
                values = numbers;
            }
            return best;
        }

        /// <summary>Library first, then parametric.</summary>
        internal static CatalogProfile Find(ModelData data, string profileString, out double[] values)
        {
            values = null;
            return FindLibrary(data, profileString) ?? FindParametric(data, profileString, out values);
        }

        internal static List<ProfileItemParameter> Parameters(CatalogProfile entry, double[] values)
        {
            List<ProfileItemParameter> result = new List<ProfileItemParameter>();
            for (int i = 0; i < entry.Parameters.Count; i++)
            {
                string[] p = entry.Parameters[i];
                double value = values != null ? values[i] : ParseNumber(p[2]);
                result.Add(new ProfileItemParameter { Property = p[0], Symbol = p[1], Value = value });
            }
            return result;
        }

        /// <summary>A parameter's value by property name; 0 when the profile or parameter is unknown.</summary>
        internal static double ParameterValue(ModelData data, string profileString, string property)
        {
            double[] values;
            CatalogProfile entry = Find(data, profileString, out values);
            if (entry == null) return 0;
            ProfileItemParameter parameter = Parameters(entry, values).FirstOrDefault(p => p.Property == property);
            return parameter == null ? 0 : parameter.Value;
        }

        /// <summary>
        /// The outline loops (outer first, then inner); null when the profile is unknown. Loop
        /// coordinates are expressions in the parameters' symbols and property names.
        /// </summary>
        internal static List<List<CrossSectionPoint>> Outline(ModelData data, string profileString)
        {
            double[] values;
            CatalogProfile entry = Find(data, profileString, out values);
            if (entry == null) return null;
            Dictionary<string, double> symbols = new Dictionary<string, double>();
            foreach (ProfileItemParameter p in Parameters(entry, values))
            {
                if (p.Symbol != "") symbols[p.Symbol] = p.Value;
                symbols[p.Property] = p.Value;
            }
            return entry.Loops.Select(loop => LoopPoints(loop, symbols)).ToList();
        }

        /// <summary>Either "x,y x,y …" as the element's text, or radius="expr" segments="n" for a circle.</summary>
        private static List<CrossSectionPoint> LoopPoints(XElement loop, Dictionary<string, double> symbols)
        {
            List<CrossSectionPoint> points = new List<CrossSectionPoint>();
            XAttribute radius = loop.Attribute("radius");
            if (radius != null)
            {
                double r = Expression.Evaluate(radius.Value, symbols);
                XAttribute segmentText = loop.Attribute("segments");
                int segments = segmentText == null ? 16 : int.Parse(segmentText.Value, CultureInfo.InvariantCulture);
                for (int i = 0; i < segments; i++)
                {
                    double angle = 2 * Math.PI * i / segments;
                    // Rounded so that e.g. cos(90°) gives 0, not 6E-17.
                    points.Add(new CrossSectionPoint { X = Math.Round(r * Math.Cos(angle), 9), Y = Math.Round(r * Math.Sin(angle), 9) });
                }
                return points;
            }
            foreach (string pair in loop.Value.Split((char[])null, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] xy = pair.Split(',');
                if (xy.Length != 2) throw new FormatException("Outline point '" + pair + "' is not x,y.");
                points.Add(new CrossSectionPoint { X = Expression.Evaluate(xy[0], symbols), Y = Expression.Evaluate(xy[1], symbols) });
            }
            return points;
        }

        internal static double ParseNumber(string text)
        {
            return double.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture);
        }
    }

    /// <summary>Arithmetic on numbers and names: + - * / and brackets, e.g. "-b/2+t".</summary>
    internal sealed class Expression
    {
        private readonly string text;
        private readonly Dictionary<string, double> symbols;
        private int pos;

        private Expression(string text, Dictionary<string, double> symbols)
        {
            this.text = text;
            this.symbols = symbols;
        }

        internal static double Evaluate(string text, Dictionary<string, double> symbols)
        {
            Expression e = new Expression(text.Replace(" ", ""), symbols);
            double value = e.Sum();
            if (e.pos != e.text.Length) throw new FormatException("Cannot read the expression '" + text + "'.");
            return value;
        }

        private double Sum()
        {
            double value = Product();
            while (pos < text.Length && (text[pos] == '+' || text[pos] == '-'))
                value = text[pos++] == '+' ? value + Product() : value - Product();
            return value;
        }

        private double Product()
        {
            double value = Factor();
            while (pos < text.Length && (text[pos] == '*' || text[pos] == '/'))
                value = text[pos++] == '*' ? value * Factor() : value / Factor();
            return value;
        }

        private double Factor()
        {
            if (pos >= text.Length) throw new FormatException("The expression '" + text + "' ends too early.");
            char c = text[pos];
            if (c == '-' || c == '+')
            {
                pos++;
                return c == '-' ? -Factor() : Factor();
            }
            if (c == '(')
            {
                pos++;
                double inner = Sum();
                if (pos >= text.Length || text[pos] != ')') throw new FormatException("Missing ')' in '" + text + "'.");
                pos++;
                return inner;
            }
            int start = pos;
            if (char.IsDigit(c) || c == '.')
            {
                while (pos < text.Length && (char.IsDigit(text[pos]) || text[pos] == '.')) pos++;
                return ProfileCatalog.ParseNumber(text.Substring(start, pos - start));
            }
            while (pos < text.Length && (char.IsLetterOrDigit(text[pos]) || text[pos] == '_')) pos++;
            double value;
            string name = text.Substring(start, pos - start);
            if (name == "" || !symbols.TryGetValue(name, out value))
                throw new FormatException("Unknown name '" + name + "' in '" + text + "'.");
            return value;
        }
    }
}
