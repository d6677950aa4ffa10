/*
 * Models the cuts on a part as four lists written inside one BooleanParts element in the order
 * Fittings, CutPlanes, ContourParts, Parts. The structure is recursive: a contour part or boolean
 * part holds its own TubeBooleanParts, so SaveToXML nests as deep as the model does.
 */
using System.Collections.Generic;
using System.Xml;

namespace TeklaForm
{
	/// <summary>
	/// 零件上的切割：配合面、切割面、多边形板切割与其他零件切割。
	/// SaveToXML 自己写 &lt;BooleanParts&gt; 元素
	/// </summary>
	public class TubeBooleanParts
	{
		/// <summary>
		/// All four lists start empty, so an untouched instance still writes four list elements,
		/// each with Count 0.
		/// </summary>
		public List<TubeFitting> Fittings { get; set; } = new List<TubeFitting>();
		public List<TubeCutPlane> CutPlanes { get; set; } = new List<TubeCutPlane>();
		public List<TubeContourPart> ContourParts { get; set; } = new List<TubeContourPart>();
		public List<TubeBooleanPart> Parts { get; set; } = new List<TubeBooleanPart>();

		public void SaveToXML(XmlTextWriter writer)
		{
			writer.WriteStartElement("BooleanParts");
			TubeXml.WriteList(writer, "Fittings", "Fitting", Fittings, f => f.SaveToXML(writer));
			TubeXml.WriteList(writer, "CutPlanes", "CutPlane", CutPlanes, c => c.SaveToXML(writer));
			TubeXml.WriteList(writer, "ContourParts", "ContourPart", ContourParts, c => c.SaveToXML(writer));
			TubeXml.WriteList(writer, "Parts", "BooleanPart", Parts, p => p.SaveToXML(writer));
			writer.WriteEndElement();
		}
	}

	/// <summary>
	/// 配合面（Fitting）的平面
	/// </summary>
	public class TubeFitting
	{
		public TubePoint3D Origin { get; set; } = new TubePoint3D();
		public TubePoint3D Direction { get; set; } = new TubePoint3D();
		public TubePoint3D Up { get; set; } = new TubePoint3D();

		/// <summary>
		/// Writes three point elements with no wrapper; the Fitting or CutPlane item element from
		/// WriteList holds them, which is how TubeCutPlane reuses this unchanged.
		/// </summary>
		public void SaveToXML(XmlTextWriter writer)
		{
			TubeXml.WritePoint(writer, "Origin", Origin);
			TubeXml.WritePoint(writer, "Direction", Direction);
			TubeXml.WritePoint(writer, "Up", Up);
		}
	}

	/// <summary>
	/// 切割面（CutPlane）的平面，与配合面写法相同
	/// </summary>
	public class TubeCutPlane : TubeFitting
	{
	}

	/// <summary>
	/// 多边形板作切割零件：厚度（Length）、深度偏移、坐标系、轮廓、其上的切割与布尔类型
	/// </summary>
	public class TubeContourPart
	{
		public double Length { get; set; }
		public double DirOffset { get; set; }
		public TubePoint3D Origin { get; set; } = new TubePoint3D();
		public TubePoint3D Direction { get; set; } = new TubePoint3D();
		public TubePoint3D Up { get; set; } = new TubePoint3D();
		public TubeContour Contour { get; set; } = new TubeContour();
		/// <summary>
		/// The plate's own cuts, written between Contour and BooleanType, each level carrying its
		/// own four lists.
		/// </summary>
		public TubeBooleanParts BooleanParts { get; set; } = new TubeBooleanParts();
		public int BooleanType { get; set; }

		/// <summary>
		/// Writes no wrapper; the ContourPart item element holds, in order, Length, DirOffset, the
		/// three points, Contour, nested BooleanParts and BooleanType.
		/// </summary>
		public void SaveToXML(XmlTextWriter writer)
		{
			writer.WriteElementString("Length", TubeXml.Num(Length));
			writer.WriteElementString("DirOffset", TubeXml.Num(DirOffset));
			TubeXml.WritePoint(writer, "Origin", Origin);
			TubeXml.WritePoint(writer, "Direction", Direction);
			TubeXml.WritePoint(writer, "Up", Up);
			writer.WriteStartElement("Contour");
			Contour.SaveToXML(writer);
			writer.WriteEndElement();
			BooleanParts.SaveToXML(writer);
			// BooleanType is written as a plain integer through the int overload of Num.
			writer.WriteElementString("BooleanType", TubeXml.Num(BooleanType));
		}
	}

	/// <summary>
	/// 其他零件作切割零件：零件本身、其上的切割与布尔类型
	/// </summary>
	public class TubeBooleanPart
	{
		public TubePart Part { get; set; } = new TubePart();
		public TubeBooleanParts BooleanParts { get; set; } = new TubeBooleanParts();
		public int BooleanType { get; set; }

		/// <summary>
		/// Same layout as TubeWeldPart, with a trailing BooleanType element.
		/// </summary>
		public void SaveToXML(XmlTextWriter writer)
		{
			// The Part element is opened here because TubePart.SaveToXML begins with an attribute
			// and needs an open start tag.
			writer.WriteStartElement("Part");
			Part.SaveToXML(writer);
			writer.WriteEndElement();
			BooleanParts.SaveToXML(writer);
			writer.WriteElementString("BooleanType", TubeXml.Num(BooleanType));
		}
	}
}
