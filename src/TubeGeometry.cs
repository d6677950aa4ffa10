/*
 * Point and contour value types plus TubeXml, the helpers the Tube* SaveToXML methods share:
 * numbers through Num, points through WritePoint or WritePointAttributes, and collections through
 * WriteList.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

namespace TeklaForm
{
	/// <summary>
	/// 三维点，坐标初始为 0；写出时为 X/Y/Z 属性
	/// </summary>
	public class TubePoint3D
	{
		public double X { get; set; }
		public double Y { get; set; }
		public double Z { get; set; }

		public void SetPos(double x, double y, double z)
		{
			X = x;
			Y = y;
			Z = z;
		}
	}

	/// <summary>
	/// 轮廓点：位置与倒角（Type 为倒角类型，R1/R2 为倒角的 X/Y）
	/// </summary>
	public class TubeContourPoint
	{
		public TubePoint3D Point { get; set; } = new TubePoint3D();
		public int Type { get; set; }
		public double R1 { get; set; }
		public double R2 { get; set; }

		public void SaveToXML(XmlTextWriter writer)
		{
			TubeXml.WritePoint(writer, "Point", Point);
			writer.WriteElementString("Type", TubeXml.Num(Type));
			writer.WriteElementString("R1", TubeXml.Num(R1));
			writer.WriteElementString("R2", TubeXml.Num(R2));
		}
	}

	/// <summary>
	/// 轮廓（折梁、多边形板及切割板的轮廓点）
	/// </summary>
	public class TubeContour
	{
		public List<TubeContourPoint> ContourPoints { get; set; } = new List<TubeContourPoint>();

		public void SaveToXML(XmlTextWriter writer)
		{
			TubeXml.WriteList(writer, "ContourPoints", "ContourPoint", ContourPoints, p => p.SaveToXML(writer));
		}
	}

	/// <summary>
	/// 截面上的二维点；写出时为 X/Y 属性
	/// </summary>
	public class TubeCrossSectionPoint
	{
		public double X { get; set; }
		public double Y { get; set; }
	}

	/// <summary>
	/// 写 XML 的小工具：数字一律用 InvariantCulture，点写成属性，列表带 Count 属性且每项一个子元素
	/// </summary>
	internal static class TubeXml
	{
		public static string Num(double value)
		{
			// Format R round-trips a double under InvariantCulture, so 0.1 stays 0.1 and the
			// decimal separator is a point whatever the user's locale.
			return value.ToString("R", CultureInfo.InvariantCulture);
		}

		public static string Num(int value)
		{
			return value.ToString(CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Writes attributes only, so it must run while a start tag is still open, before any
		/// content, or XmlTextWriter throws.
		/// </summary>
		public static void WritePointAttributes(XmlTextWriter writer, TubePoint3D point)
		{
			writer.WriteAttributeString("X", Num(point.X));
			writer.WriteAttributeString("Y", Num(point.Y));
			writer.WriteAttributeString("Z", Num(point.Z));
		}

		public static void WritePoint(XmlTextWriter writer, string name, TubePoint3D point)
		{
			writer.WriteStartElement(name);
			WritePointAttributes(writer, point);
			writer.WriteEndElement();
		}

		/// <summary>
		/// items must not be null; an empty list gives the element with Count 0 and no children.
		/// writeItem runs inside an open item element, so it may write attributes, text or child
		/// elements.
		/// </summary>
		public static void WriteList<T>(XmlTextWriter writer, string name, string itemName, List<T> items, Action<T> writeItem)
		{
			writer.WriteStartElement(name);
			writer.WriteAttributeString("Count", Num(items.Count));
			foreach (T item in items)
			{
				writer.WriteStartElement(itemName);
				writeItem(item);
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
		}
	}
}
