/*
 * Writes a bolt group as one BoltGroup element: scalars as invariant-culture text, lists through
 * TubeXml.WriteList with a Count attribute, and points as X/Y/Z attributes. The child order is
 * fixed by SaveToXML and is the order a reader of the file meets.
 */
using System.Collections.Generic;
using System.Xml;

namespace TeklaForm
{
	/// <summary>
	/// 螺栓组：孔的尺寸与类型、特殊孔、坐标系、各螺栓位置，以及（螺栓阵列时）两端点与间距。
	/// SaveToXML 自己写 &lt;BoltGroup&gt; 元素
	/// </summary>
	public class TubeBoltGroup
	{
		public double Length { get; set; }
		public double Size { get; set; }
		public double SlottedHoleX { get; set; }
		public double SlottedHoleY { get; set; }
		public int HoleType { get; set; }
		public int RotateSlots { get; set; }
		public List<bool> SpecialHoles { get; set; } = new List<bool>();
		public int PlainHoleType { get; set; }
		public double BlindHoleDepth { get; set; }
		public List<TubeBoltHolesAttribute> BoltHolesAttributes { get; set; } = new List<TubeBoltHolesAttribute>();
		public List<TubeWeldPart> OtherPartsToBolt { get; set; } = new List<TubeWeldPart>();
		/// <summary>
		/// Origin, Direction and Up start at (0,0,0); one never set is written as zeros, not left
		/// out.
		/// </summary>
		public TubePoint3D Origin { get; set; } = new TubePoint3D();
		public TubePoint3D Direction { get; set; } = new TubePoint3D();
		public TubePoint3D Up { get; set; } = new TubePoint3D();
		public List<TubePoint3D> Positions { get; set; } = new List<TubePoint3D>();
		/// <summary>
		/// FirstPoint and SecondPoint are written unconditionally, as zeros when the group is not
		/// an array.
		/// </summary>
		public TubePoint3D FirstPoint { get; set; } = new TubePoint3D();
		public TubePoint3D SecondPoint { get; set; } = new TubePoint3D();
		public List<double> BoltDistX { get; set; } = new List<double>();
		public List<double> BoltDistY { get; set; } = new List<double>();

		public void SaveToXML(XmlTextWriter writer)
		{
			writer.WriteStartElement("BoltGroup");
			writer.WriteElementString("Length", TubeXml.Num(Length));
			writer.WriteElementString("Size", TubeXml.Num(Size));
			writer.WriteElementString("SlottedHoleX", TubeXml.Num(SlottedHoleX));
			writer.WriteElementString("SlottedHoleY", TubeXml.Num(SlottedHoleY));
			writer.WriteElementString("HoleType", TubeXml.Num(HoleType));
			writer.WriteElementString("RotateSlots", TubeXml.Num(RotateSlots));
			// Booleans go through XmlConvert, which writes lowercase true/false rather than
			// bool.ToString's True/False.
			TubeXml.WriteList(writer, "SpecialHoles", "Hole", SpecialHoles, h => writer.WriteString(XmlConvert.ToString(h)));
			writer.WriteElementString("PlainHoleType", TubeXml.Num(PlainHoleType));
			writer.WriteElementString("BlindHoleDepth", TubeXml.Num(BlindHoleDepth));
			// Each attribute's fields are written directly inside a BoltHolesAttribute item
			// element, since that class writes no wrapper of its own.
			TubeXml.WriteList(writer, "BoltHolesAttributes", "BoltHolesAttribute", BoltHolesAttributes, a => a.SaveToXML(writer));
			// Parts bolted by this group reuse the WeldPart layout, so each carries its own Part
			// and BooleanParts.
			TubeXml.WriteList(writer, "OtherPartsToBolt", "WeldPart", OtherPartsToBolt, p => p.SaveToXML(writer));
			TubeXml.WritePoint(writer, "Origin", Origin);
			TubeXml.WritePoint(writer, "Direction", Direction);
			TubeXml.WritePoint(writer, "Up", Up);
			// Unlike the named points, each Position item carries the X/Y/Z attributes itself,
			// with no nested point element.
			TubeXml.WriteList(writer, "Positions", "Position", Positions, p => TubeXml.WritePointAttributes(writer, p));
			TubeXml.WritePoint(writer, "FirstPoint", FirstPoint);
			TubeXml.WritePoint(writer, "SecondPoint", SecondPoint);
			// Spacings become item text: 50 and 75 give a BoltDistX element with Count 2 and two
			// Dist children holding 50 and 75.
			TubeXml.WriteList(writer, "BoltDistX", "Dist", BoltDistX, d => writer.WriteString(TubeXml.Num(d)));
			TubeXml.WriteList(writer, "BoltDistY", "Dist", BoltDistY, d => writer.WriteString(TubeXml.Num(d)));
			writer.WriteEndElement();
		}
	}

	/// <summary>
	/// 单个特殊孔（Hole1–Hole5 对应的）的孔型、长孔尺寸与长孔偏移
	/// </summary>
	public class TubeBoltHolesAttribute
	{
		public int HoleType { get; set; }
		public double LongHoleX { get; set; }
		public double LongHoleY { get; set; }
		public double SlotOffsetX { get; set; }
		public double SlotOffsetY { get; set; }

		/// <summary>
		/// Writes only child elements, no wrapper, so an element must already be open; WriteList
		/// supplies the BoltHolesAttribute item.
		/// </summary>
		public void SaveToXML(XmlTextWriter writer)
		{
			writer.WriteElementString("HoleType", TubeXml.Num(HoleType));
			writer.WriteElementString("LongHoleX", TubeXml.Num(LongHoleX));
			writer.WriteElementString("LongHoleY", TubeXml.Num(LongHoleY));
			writer.WriteElementString("SlotOffsetX", TubeXml.Num(SlotOffsetX));
			writer.WriteElementString("SlotOffsetY", TubeXml.Num(SlotOffsetY));
		}
	}
}
