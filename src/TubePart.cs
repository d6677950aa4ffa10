/*
 * Describes a part to export and writes it into an element the caller has opened. The base
 * SaveToXML picks the Kind attribute by runtime type and writes the shared fields; TubePolyBeam
 * and TubeContourPlate call it first and append Type, plus Contour for a poly beam. The cross
 * section writes profile pairs, the outer point list and nested inner lists, and
 * TubeContourSection adds a plate contour after them.
 */
using System.Collections.Generic;
using System.Xml;

namespace TeklaForm
{
	/// <summary>
	/// 导出的零件。调用者写外层元素（如 &lt;Part&gt;），这里先写 Kind 属性
	/// （Part / Beam / PolyBeam / ContourPlate），再写各成员
	/// </summary>
	public class TubePart
	{
		/// <summary>
		/// String fields may stay null; WriteElementString then writes an empty element.
		/// </summary>
		public string Name { get; set; }
		public string PartPos { get; set; }
		public string AssemblyPos { get; set; }
		public double Weight { get; set; }
		public double Weight_Gross { get; set; }
		public double Weight_Net { get; set; }
		public string Material { get; set; }
		public TubeCrossSection CrossSection { get; set; } = new TubeCrossSection();
		public TubePoint3D Origin { get; set; } = new TubePoint3D();
		public TubePoint3D Direction { get; set; } = new TubePoint3D();
		public TubePoint3D Up { get; set; } = new TubePoint3D();
		public double Length { get; set; }
		public double DirOffset { get; set; }

		public virtual void SaveToXML(XmlTextWriter writer)
		{
			string kind = "Part";
			// The type tests run on the object itself, so the override in a subclass needs no Kind
			// of its own; a plain TubePart gives Part.
			if (this is TubeBeam)
			{
				kind = "Beam";
			}
			else if (this is TubePolyBeam)
			{
				kind = "PolyBeam";
			}
			else if (this is TubeContourPlate)
			{
				kind = "ContourPlate";
			}
			// Kind must precede every element, since attributes are allowed only while the start
			// tag is open.
			writer.WriteAttributeString("Kind", kind);
			writer.WriteElementString("Name", Name);
			writer.WriteElementString("PartPos", PartPos);
			writer.WriteElementString("AssemblyPos", AssemblyPos);
			writer.WriteElementString("Weight", TubeXml.Num(Weight));
			writer.WriteElementString("Weight_Gross", TubeXml.Num(Weight_Gross));
			writer.WriteElementString("Weight_Net", TubeXml.Num(Weight_Net));
			writer.WriteElementString("Material", Material);
			// CrossSection may be a TubeContourSection, and the virtual call then also writes its
			// Contour.
			writer.WriteStartElement("CrossSection");
			CrossSection.SaveToXML(writer);
			writer.WriteEndElement();
			TubeXml.WritePoint(writer, "Origin", Origin);
			TubeXml.WritePoint(writer, "Direction", Direction);
			TubeXml.WritePoint(writer, "Up", Up);
			writer.WriteElementString("Length", TubeXml.Num(Length));
			writer.WriteElementString("DirOffset", TubeXml.Num(DirOffset));
		}
	}

	/// <summary>
	/// Adds no members; an instance differs from TubePart only in being written with Kind Beam.
	/// </summary>
	public class TubeBeam : TubePart
	{
	}

	/// <summary>
	/// 折梁：Type 为 PolyBeam 的类型，Contour 为其轮廓
	/// </summary>
	public class TubePolyBeam : TubePart
	{
		public int Type { get; set; }
		public TubeContour Contour { get; set; } = new TubeContour();

		public override void SaveToXML(XmlTextWriter writer)
		{
			// Calling the base first keeps the shared fields ahead of Type and Contour in the
			// output.
			base.SaveToXML(writer);
			writer.WriteElementString("Type", TubeXml.Num(Type));
			writer.WriteStartElement("Contour");
			Contour.SaveToXML(writer);
			writer.WriteEndElement();
		}
	}

	/// <summary>
	/// 多边形板：Type 为 ContourPlate 的类型，轮廓在截面（TubeContourSection）中
	/// </summary>
	public class TubeContourPlate : TubePart
	{
		public int Type { get; set; }

		public override void SaveToXML(XmlTextWriter writer)
		{
			base.SaveToXML(writer);
			writer.WriteElementString("Type", TubeXml.Num(Type));
		}
	}

	/// <summary>
	/// 截面：型材参数（名称→值）、外轮廓点与各内轮廓点
	/// </summary>
	public class TubeCrossSection
	{
		public Dictionary<string, string> Profile { get; set; } = new Dictionary<string, string>();
		public List<TubeCrossSectionPoint> OuterSurface { get; set; } = new List<TubeCrossSectionPoint>();
		public List<List<TubeCrossSectionPoint>> InnerSurfaces { get; set; } = new List<List<TubeCrossSectionPoint>>();

		public virtual void SaveToXML(XmlTextWriter writer)
		{
			// Profile is copied into a list because WriteList takes a List; pairs come out in the
			// dictionary's enumeration order as Key and Value attributes of each Item.
			TubeXml.WriteList(writer, "Profile", "Item", new List<KeyValuePair<string, string>>(Profile), item =>
			{
				writer.WriteAttributeString("Key", item.Key);
				writer.WriteAttributeString("Value", item.Value);
			});
			TubeXml.WriteList(writer, "OuterSurface", "Point", OuterSurface, p => WritePoint(writer, p));
			// Each inner loop becomes an InnerSurface item with its own Count and Point children:
			// loops of 4 and 3 points give Count 2 on InnerSurfaces and Counts 4 and 3 below.
			TubeXml.WriteList(writer, "InnerSurfaces", "InnerSurface", InnerSurfaces, surface =>
			{
				writer.WriteAttributeString("Count", TubeXml.Num(surface.Count));
				foreach (TubeCrossSectionPoint p in surface)
				{
					writer.WriteStartElement("Point");
					WritePoint(writer, p);
					writer.WriteEndElement();
				}
			});
		}

		/// <summary>
		/// Writes X and Y only, as cross-section points are 2D, unlike
		/// TubeXml.WritePointAttributes.
		/// </summary>
		private static void WritePoint(XmlTextWriter writer, TubeCrossSectionPoint point)
		{
			writer.WriteAttributeString("X", TubeXml.Num(point.X));
			writer.WriteAttributeString("Y", TubeXml.Num(point.Y));
		}
	}

	/// <summary>
	/// 多边形板的截面，另带板的轮廓
	/// </summary>
	public class TubeContourSection : TubeCrossSection
	{
		public TubeContour Contour { get; set; } = new TubeContour();

		/// <summary>
		/// Contour follows the base lists inside the same CrossSection element.
		/// </summary>
		public override void SaveToXML(XmlTextWriter writer)
		{
			base.SaveToXML(writer);
			writer.WriteStartElement("Contour");
			Contour.SaveToXML(writer);
			writer.WriteEndElement();
		}
	}
}
