/*
 * Writes an assembly as a MainPart element holding the main part's data, then a SecondaryParts
 * list of WeldPart items; each weld part writes its Part element and then its BooleanParts.
 */
using System.Collections.Generic;
using System.Xml;

namespace TeklaForm
{
	/// <summary>
	/// 焊接标记时导出的构件：主零件（可为 null，写成空的 MainPart 元素）与次零件
	/// </summary>
	public class TubeAssembly
	{
		public TubeWeldPart MainPart { get; set; }
		public List<TubeWeldPart> SecondaryParts { get; set; } = new List<TubeWeldPart>();

		public void SaveToXML(XmlTextWriter writer)
		{
			writer.WriteStartElement("MainPart");
			if (MainPart != null)
			{
				MainPart.SaveToXML(writer);
			}
			writer.WriteEndElement();
			// WriteList adds a Count attribute, so an empty list still gives a SecondaryParts
			// element with Count 0.
			TubeXml.WriteList(writer, "SecondaryParts", "WeldPart", SecondaryParts, p => p.SaveToXML(writer));
		}
	}

	/// <summary>
	/// 构件中或螺栓连接的零件，连同其上的切割
	/// </summary>
	public class TubeWeldPart
	{
		public TubePart Part { get; set; } = new TubePart();
		public TubeBooleanParts BooleanParts { get; set; } = new TubeBooleanParts();

		public void SaveToXML(XmlTextWriter writer)
		{
			// TubePart.SaveToXML starts with the Kind attribute, so the Part element must be
			// opened here, right before the call.
			writer.WriteStartElement("Part");
			Part.SaveToXML(writer);
			writer.WriteEndElement();
			BooleanParts.SaveToXML(writer);
		}
	}
}
