/*
 * Converts one selected model part into an export file. For the T2T and X2T extensions it gathers
 * the part, its boolean cuts, its bolts and, when weld info is on, its assembly into Tube*
 * objects, writes them as one XML document in memory and zips it to a path built from the part's
 * profile. For IFC it runs an export component into a temp file and moves the result into place.
 * GetFile is the entry point: it stores the requested extension in ExtensionCache, which the
 * assembly walkers compare parts against. ExportXMLFile resets the per-export version and hint
 * state before any gathering, because the gatherers raise the file version and add hints that are
 * then written into the header and returned as partInfo.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.ServiceModel;
using System.Windows;
using System.Xml;
using Tekla.Structures;
using Tekla.Structures.Catalogs;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;
using Tekla.Structures.Model.Operations;
using Tekla.Structures.Model.UI;

namespace TeklaForm
{
	/// <summary>
	/// Holds the export options plus state that changes with each export (hints, required file
	/// version, version labels, current extension), so one instance can serve many parts in turn as
	/// long as every export goes through ExportXMLFile or GetFile.
	/// </summary>
	internal class TeklaConvert
	{		
		public FileFormat ExportFileFormat { get; set; }
		public bool IncludingAssemblyNum { get; set; }
		public bool ExportingWeldInfo { get; set; }
		public bool ClassifyingProfile { get; set; }
		public string ExportPath { get; set; }

		/// <summary>
		/// HintList is created here because ExportXMLFile only clears it. VersionStrs is created
		/// only in ExportXMLFile, so TryUpdateCurFileVersion must not run before that method has
		/// started.
		/// </summary>
		public TeklaConvert(bool includingAssemblyNum, bool exportingWeldInfo, bool classifyingProfile, string exportPath, FileFormat exportFileFormat)
		{			
			ExportFileFormat = exportFileFormat;			
			IncludingAssemblyNum = includingAssemblyNum;
			ExportingWeldInfo = exportingWeldInfo;
			ClassifyingProfile = classifyingProfile;		
			ExportPath = exportPath;

			HintList = new List<string>();
		}

		/// <summary>
		/// Keeps the highest file version that the exported features need and the labels of those
		/// features. A higher version empties the label list first, and a label is appended even
		/// when its version is lower than the current one. Example: at 131072 with labels [A], a
		/// call (196608, B) gives 196608 with [B]; a later (131072, C) keeps 196608 and gives [B,
		/// C].
		/// </summary>
		private void TryUpdateCurFileVersion(int fileVersion, string versionStr)
		{
			if (fileVersion > CurrentFileVersion)
			{
				VersionStrs.Clear();
				CurrentFileVersion = fileVersion;
			}
			bool isNewStr = true;
			// Linear scan so a label added by many bolts or holes appears only once in the header.
			foreach (string str in VersionStrs)
			{
				if (str.CompareTo(versionStr) == 0)
				{
					isNewStr = false;
					break;
				}
			}
			if (isNewStr)
			{
				VersionStrs.Add(versionStr);
			}
		}

		/// <summary>
		/// Only holes the bolt group actually uses count. A slotted hole with an X or Y slot offset
		/// beyond the 0.0001 tolerance, or any tapped hole, raises the required version to 131072
		/// and records its label.
		/// </summary>
		private void CheckSpecialHoleVersion(bool IsUsed, BoltHoleAttributes Attrs)
		{
			if (IsUsed)
			{
				if (Attrs.HoleType == BoltGroup.BoltHoleTypeEnum.HOLE_TYPE_SLOTTED)
				{
					if (Math.Abs(Attrs.SlotOffsetX) > 0.0001 || Math.Abs(Attrs.SlotOffsetY) > 0.0001)
					{
						TryUpdateCurFileVersion(131072, LocaleStrs.SSlotOffset);
					}
				}
				if (Attrs.HoleType == BoltGroup.BoltHoleTypeEnum.HOLE_TYPE_TAPPED)
				{
					TryUpdateCurFileVersion(131072, LocaleStrs.STappedHoleType);
				}
			}
		}

		/// <summary>
		/// Integer codes written to the output for hole types: oversized 1, slotted 2, tapped 3,
		/// and every other type 0.
		/// </summary>
		private int TransBoltHoleType(BoltGroup.BoltHoleTypeEnum HoleType)
		{
			if (HoleType == BoltGroup.BoltHoleTypeEnum.HOLE_TYPE_OVERSIZED)
			{
				return 1;
			}
			if (HoleType == BoltGroup.BoltHoleTypeEnum.HOLE_TYPE_SLOTTED)
			{
				return 2;
			}
			if (HoleType == BoltGroup.BoltHoleTypeEnum.HOLE_TYPE_TAPPED)
			{
				return 3;
			}
			return 0;
		}

		/// <summary>
		/// Returns 0.0 when the profile is not in the catalog, when the named parameter is missing,
		/// or when its text does not parse as a double. The text comes from ToString and is parsed
		/// with the same current culture, so the two agree.
		/// </summary>
		private double GetProfileValue(string ProfileStr, string Name)
		{
			Dictionary<string, string> Profiles = GetProfile(ProfileStr);
			double result;
			if (Profiles.ContainsKey(Name) && double.TryParse(Profiles[Name], out result))
			{
				return result;
			}
			return 0.0;
		}

		/// <summary>
		/// Looks the profile up as a parametric profile first and falls back to the library
		/// catalog. If neither lookup succeeds the dictionary is empty. Dictionary.Add throws if a
		/// parameter's Property repeats a key that is already present.
		/// </summary>
		private Dictionary<string, string> GetProfile(string ProfileStr)
		{
			Dictionary<string, string> Profiles = new Dictionary<string, string>();
			ParametricProfileItem parametricProfile = new ParametricProfileItem();
			if (parametricProfile.Select(ProfileStr))
			{
				Profiles.Add("ProfileName", parametricProfile.ProfilePrefix);
				Profiles.Add("ProfileItemType", parametricProfile.ProfileItemType.ToString());
				Profiles.Add("ProfileItemSubType", parametricProfile.ProfileItemSubType.ToString());
				foreach (ProfileItemParameter param in parametricProfile.aProfileItemParameters)
				{
					Profiles.Add(param.Property, param.Value.ToString());
				}
			}
			else
			{
				LibraryProfileItem libraryProfile = new LibraryProfileItem();
				if (libraryProfile.Select(ProfileStr))
				{
					Profiles.Add("ProfileName", libraryProfile.ProfileName);
					Profiles.Add("ProfileItemType", libraryProfile.ProfileItemType.ToString());
					Profiles.Add("ProfileItemSubType", libraryProfile.ProfileItemSubType.ToString());
					foreach (ProfileItemParameter param in libraryProfile.aProfileItemParameters)
					{
						Profiles.Add(param.Property, param.Value.ToString());
					}
				}
			}
			return Profiles;
		}

		/// <summary>
		/// Copies the contour points in order, each with its position and its chamfer type and
		/// chamfer X/Y, which become R1/R2.
		/// </summary>
		private TubeContour ConvertContour(Contour contour)
		{
			TubeContour tubeContour = new TubeContour();
			foreach (ContourPoint cp in contour.ContourPoints)
			{
				TubeContourPoint tcp = new TubeContourPoint();
				tcp.Point.SetPos(cp.X, cp.Y, cp.Z);
				tcp.Type = (int)cp.Chamfer.Type;
				tcp.R1 = cp.Chamfer.X;
				tcp.R2 = cp.Chamfer.Y;
				tubeContour.ContourPoints.Add(tcp);
			}
			return tubeContour;
		}

		/// <summary>
		/// Codes for boolean types: add 1, cut 2, weld preparation 3, and anything else 0.
		/// </summary>
		private int TransBooleanType(BooleanPart.BooleanTypeEnum BooleanType)
		{
			if (BooleanType == BooleanPart.BooleanTypeEnum.BOOLEAN_ADD)
			{
				return 1;
			}
			if (BooleanType == BooleanPart.BooleanTypeEnum.BOOLEAN_CUT)
			{
				return 2;
			}
			if (BooleanType == BooleanPart.BooleanTypeEnum.BOOLEAN_WELDPREP)
			{
				return 3;
			}
			return 0;
		}

		/// <summary>
		/// Walks every boolean on the part. Fittings and cut planes are stored as their plane
		/// origin plus X and Y axes. Boolean parts are stored either as contour parts or as whole
		/// Tube parts, and the method recurses into the operative part's own booleans, so nested
		/// cuts are kept. Boolean objects of any other kind are skipped.
		/// </summary>
		private TubeBooleanParts GetBooleanParts(Part myPart)
		{
			TubeBooleanParts tubeBooleanParts = new TubeBooleanParts();
			ModelObjectEnumerator booleans = myPart.GetBooleans();
			while (booleans.MoveNext())
			{
				if (booleans.Current is Fitting)
				{
					Plane plane = (booleans.Current as Fitting).Plane;
					TubeFitting tubeFitting = new TubeFitting();
					tubeFitting.Origin.SetPos(plane.Origin.X, plane.Origin.Y, plane.Origin.Z);
					tubeFitting.Direction.SetPos(plane.AxisX.X, plane.AxisX.Y, plane.AxisX.Z);
					tubeFitting.Up.SetPos(plane.AxisY.X, plane.AxisY.Y, plane.AxisY.Z);
					tubeBooleanParts.Fittings.Add(tubeFitting);
				}
				else if (booleans.Current is CutPlane)
				{
					Plane plane = (booleans.Current as CutPlane).Plane;
					TubeCutPlane tubeCutPlane = new TubeCutPlane();
					tubeCutPlane.Origin.SetPos(plane.Origin.X, plane.Origin.Y, plane.Origin.Z);
					tubeCutPlane.Direction.SetPos(plane.AxisX.X, plane.AxisX.Y, plane.AxisX.Z);
					tubeCutPlane.Up.SetPos(plane.AxisY.X, plane.AxisY.Y, plane.AxisY.Z);
					tubeBooleanParts.CutPlanes.Add(tubeCutPlane);
				}
				else if (booleans.Current is BooleanPart)
				{
					Part OperativePart = (booleans.Current as BooleanPart).OperativePart;
					if (OperativePart is ContourPlate)
					{
						// The catalog width is the starting value, and it is passed by reference
						// into the PROFILE.WIDTH report lookup, which may replace it.
						double PartLen = GetProfileValue(OperativePart.Profile.ProfileString, "WIDTH");
						OperativePart.GetReportProperty("PROFILE.WIDTH", ref PartLen);
						double DirOffset = 0.0;
						// DirOffset is where the plate's thickness starts along its depth axis.
						// Example with width 20 and DepthOffset 5: MIDDLE gives -10+5 = -5, FRONT
						// gives 5, and BEHIND gives -20-5 = -25. BEHIND subtracts the offset while
						// the other cases add it. Any other depth value leaves the offset at 0.
						switch (OperativePart.Position.Depth)
						{
						case Position.DepthEnum.MIDDLE:
							DirOffset = -PartLen / 2.0;
							DirOffset += OperativePart.Position.DepthOffset;
							break;
						case Position.DepthEnum.FRONT:
							DirOffset = 0.0;
							DirOffset += OperativePart.Position.DepthOffset;
							break;
						case Position.DepthEnum.BEHIND:
							DirOffset = -PartLen;
							DirOffset -= OperativePart.Position.DepthOffset;
							break;
						}
						TubeContourPart tubeContourPart = new TubeContourPart();
						tubeContourPart.Length = PartLen;
						tubeContourPart.DirOffset = DirOffset;
						CoordinateSystem CoorSys = OperativePart.GetCoordinateSystem();
						tubeContourPart.Origin.SetPos(CoorSys.Origin.X, CoorSys.Origin.Y, CoorSys.Origin.Z);
						tubeContourPart.Direction.SetPos(CoorSys.AxisX.X, CoorSys.AxisX.Y, CoorSys.AxisX.Z);
						tubeContourPart.Up.SetPos(CoorSys.AxisY.X, CoorSys.AxisY.Y, CoorSys.AxisY.Z);
						// The contour is copied from the plate itself. Origin and axes come from
						// the plate's coordinate system, so the contour and the offset are read in
						// that frame.
						tubeContourPart.Contour = ConvertContour((OperativePart as ContourPlate).Contour);
						tubeContourPart.BooleanParts = GetBooleanParts(OperativePart);
						tubeContourPart.BooleanType = TransBooleanType((booleans.Current as BooleanPart).Type);
						tubeBooleanParts.ContourParts.Add(tubeContourPart);
					}
					else if (OperativePart != null)
					{						
						TubeBooleanPart tubeBooleanPart = new TubeBooleanPart();
						tubeBooleanPart.Part = GetTubePart(OperativePart);
						tubeBooleanPart.BooleanParts = GetBooleanParts(OperativePart);
						tubeBooleanPart.BooleanType = TransBooleanType((booleans.Current as BooleanPart).Type);
						tubeBooleanParts.Parts.Add(tubeBooleanPart);
					}
				}
			}
			return tubeBooleanParts;
		}

		/// <summary>
		/// Collects the selected part's assembly: its main part, its secondaries and, flattened in,
		/// the parts of every sub-assembly. A part is converted only when ExtensionSorter.CheckPart
		/// returns the same extension as ExtensionCache. Any part that is rejected or is not a Part
		/// sets the missing-part hint, but the walk goes on.
		/// </summary>
		private TubeAssembly GetAssembly(Part myPart, out string HintStr)
		{
			ExtensionSorter extSorter = new ExtensionSorter(ExportFileFormat);
			TubeAssembly tubeAssembly = new TubeAssembly();
			HintStr = "";
			string PartType = LocaleStrs.SWeldPart;
			string subAssemblyHint;
			Assembly assembly = myPart.GetAssembly();
			ModelObject mainPart = assembly.GetMainPart();
			if (mainPart is Part)
			{				
				if (ExtensionCache == extSorter.CheckPart(mainPart as Part, ExtensionCache, CheckedPartType.CPTPartInAssembly))
				{					
					tubeAssembly.MainPart = GetTubeWeldPart(mainPart as Part, PartType);					
				}
				else
				{
					// The main part is left null rather than left out, so the XML assembly still
					// has a main-part slot.
					tubeAssembly.MainPart = null;
					HintStr = LocaleStrs.SAssemblyPartMissingHint;
				}
			}
			else
			{
				tubeAssembly.MainPart = null;
				HintStr = LocaleStrs.SAssemblyPartMissingHint;
			}
			ArrayList secondaries = assembly.GetSecondaries();
			CoordinateSystem ccs1 = myPart.GetCoordinateSystem();
			foreach (Part secPart in secondaries)
			{			
				// The selected part is skipped among the secondaries only when CompareTo matches
				// and its origin and both axes also equal those of the selected part. Without this
				// check the selected part would also appear in its own assembly.
				if (secPart.CompareTo(myPart))
				{
					CoordinateSystem ccs2 = secPart.GetCoordinateSystem();
					if (ccs2.Origin == ccs1.Origin && ccs2.AxisX == ccs1.AxisX && ccs2.AxisY == ccs1.AxisY)
					{
						continue;
					}
				}
				if (ExtensionCache == extSorter.CheckPart(secPart, ExtensionCache, CheckedPartType.CPTPartInAssembly))
				{					
					tubeAssembly.SecondaryParts.Add(GetTubeWeldPart(secPart, PartType));
				}
				else
				{
					HintStr = LocaleStrs.SAssemblyPartMissingHint;
				}
			}
			// The parts of a sub-assembly are appended to SecondaryParts, so the nesting is
			// flattened. A hint from any depth becomes the same single missing-part hint.
			foreach (Assembly myAssembly in assembly.GetSubAssemblies())
			{
				List<TubeWeldPart> weldParts = GetTubePartsInAssembly(myAssembly, out subAssemblyHint);
				if (subAssemblyHint != "")
				{
					HintStr = LocaleStrs.SAssemblyPartMissingHint;
				}
				tubeAssembly.SecondaryParts.AddRange(weldParts);
			}
			return tubeAssembly;
		}

		/// <summary>
		/// Combines the part's own data with its boolean cuts. This is the unit stored for each
		/// assembly member and for each other part to bolt.
		/// </summary>
		private TubeWeldPart GetTubeWeldPart(Part myPart, string partType)
		{
			TubeWeldPart tubeWeldPart = new TubeWeldPart();
			tubeWeldPart.Part = GetTubePart(myPart);
			tubeWeldPart.BooleanParts = GetBooleanParts(myPart);
			return tubeWeldPart;
		}

		/// <summary>
		/// Recursive and depth-first: the main part, then the secondaries, then each sub-assembly's
		/// parts in turn, all in one flat list. HintStr is non-empty if any part anywhere below was
		/// rejected or was not a Part. Unlike GetAssembly, this method skips no part as the
		/// selected one.
		/// </summary>
		private List<TubeWeldPart> GetTubePartsInAssembly(Assembly myAssembly, out string HintStr)
		{
			ExtensionSorter extSorter = new ExtensionSorter(ExportFileFormat);
			List<TubeWeldPart> tubeWeldParts = new List<TubeWeldPart>();
			HintStr = "";
			string PartType = LocaleStrs.SWeldPart;			
			ModelObject modelObject = myAssembly.GetMainPart();
			if (modelObject is Part)
			{				
				if (ExtensionCache == extSorter.CheckPart(modelObject as Part, ExtensionCache, CheckedPartType.CPTPartInAssembly))
				{
					TubeWeldPart tubeWeldPart = GetTubeWeldPart(modelObject as Part, PartType);
					tubeWeldParts.Add(tubeWeldPart);
				}
				else
				{
					HintStr = LocaleStrs.SAssemblyPartMissingHint;
				}
			}
			else
			{
				HintStr = LocaleStrs.SAssemblyPartMissingHint;
			}
			foreach (Part secPart in myAssembly.GetSecondaries())
			{
				if (ExtensionCache == extSorter.CheckPart(secPart, ExtensionCache, CheckedPartType.CPTPartInAssembly))
				{					
					tubeWeldParts.Add(GetTubeWeldPart(secPart, PartType));
				}
				else
				{
					HintStr = LocaleStrs.SAssemblyPartMissingHint;
				}
			}
			string subAssemblyHint;
			foreach (Assembly subAssembly in myAssembly.GetSubAssemblies())
			{
				List<TubeWeldPart> weldParts = GetTubePartsInAssembly(subAssembly, out subAssemblyHint);
				if (subAssemblyHint != "")
				{
					HintStr = LocaleStrs.SAssemblyPartMissingHint;
				}
				tubeWeldParts.AddRange(weldParts);
			}
			return tubeWeldParts;
		}

		private TubeCrossSection GetCrossSection(Part myPart)
		{
			TubeCrossSection tubeCrossSection = new TubeCrossSection();
			// Contour plates need the contour-carrying subtype so their outline is exported. Every
			// other part uses the base cross-section.
			if (myPart is ContourPlate)
			{
				tubeCrossSection = new TubeContourSection();
				(tubeCrossSection as TubeContourSection).Contour = ConvertContour((myPart as ContourPlate).Contour);
			}
			Dictionary<string, string> Profiles = GetProfile(myPart.Profile.ProfileString);
			Profiles.Add("ProfileString", myPart.Profile.ProfileString);
			// For contour plates the catalog subtype is overwritten with CONTOUR_PLATE. Remove
			// comes first because Add throws on an existing key, and Remove does nothing when the
			// profile was not found in the catalog.
			if (myPart is ContourPlate)
			{
				Profiles.Remove("ProfileItemSubType");
				Profiles.Add("ProfileItemSubType", "CONTOUR_PLATE");
			}
			foreach (string Name in Profiles.Keys)
			{
				tubeCrossSection.Profile.Add(Name, Profiles[Name]);
			}
			Tekla.Structures.Catalogs.CrossSection crossSection = new Tekla.Structures.Catalogs.CrossSection(myPart.Profile.ProfileString);
			// The outer and inner outlines are copied only when the catalog cross-section
			// selection succeeds. Otherwise only the profile values are exported.
			if (crossSection.Select(0.0, 1000.0))
			{
				foreach (CrossSectionPoint crossSectionPoint in crossSection.OuterSurface)
				{
					TubeCrossSectionPoint tubeCrossSectionPoint = new TubeCrossSectionPoint();
					tubeCrossSectionPoint.X = crossSectionPoint.X;
					tubeCrossSectionPoint.Y = crossSectionPoint.Y;
					tubeCrossSection.OuterSurface.Add(tubeCrossSectionPoint);
				}
				// Each inner surface (for example, the hollow of a tube) becomes its own point
				// list. The list is attached before it is filled, and the order is kept.
				foreach (List<CrossSectionPoint> innerSurface in crossSection.InnerSurfaces)
				{
					List<TubeCrossSectionPoint> tubeInnerSurface = new List<TubeCrossSectionPoint>();
					tubeCrossSection.InnerSurfaces.Add(tubeInnerSurface);
					foreach (CrossSectionPoint crossSectionPoint in innerSurface)
					{
						TubeCrossSectionPoint tubeCrossSectionPoint = new TubeCrossSectionPoint();
						tubeCrossSectionPoint.X = crossSectionPoint.X;
						tubeCrossSectionPoint.Y = crossSectionPoint.Y;
						tubeInnerSurface.Add(tubeCrossSectionPoint);
					}
				}
			}
			return tubeCrossSection;
		}

		/// <summary>
		/// Builds one TubeBoltGroup for each bolt group on the part. Null entries and groups whose
		/// BOLT_STANDARD report property equals one of the four excluded names are skipped. Blind
		/// holes, slot offsets and tapped holes raise the file version. Any extra length adds one
		/// hint for the whole part.
		/// </summary>
		private List<TubeBoltGroup> GetBolts(Part myPart)
		{
			List<TubeBoltGroup> tubeBoltGroups = new List<TubeBoltGroup>();
			string PartToBolt = LocaleStrs.SPartToBolt;
			bool HasExtError = false;
			ModelObjectEnumerator bolts = myPart.GetBolts();
			while (bolts.MoveNext())
			{
				if (bolts.Current == null)
				{
					continue;
				}
				BoltGroup boltGroup = bolts.Current as BoltGroup;
				string Standard = "";
				boltGroup.GetReportProperty("BOLT_STANDARD", ref Standard);
				if (!(Standard == "栓钉") && !(Standard == "STUD") && !(Standard == "NUT") && !(Standard == "WASHER"))
				{
					TubeBoltGroup tubeBoltGroup = new TubeBoltGroup();
					tubeBoltGroups.Add(tubeBoltGroup);
					tubeBoltGroup.Length = boltGroup.CutLength;
					// The exported size is the hole diameter, bolt size plus tolerance; for
					// example, 20 + 2 = 22.
					tubeBoltGroup.Size = boltGroup.BoltSize + boltGroup.Tolerance;
					tubeBoltGroup.SlottedHoleX = boltGroup.SlottedHoleX;
					tubeBoltGroup.SlottedHoleY = boltGroup.SlottedHoleY;
					tubeBoltGroup.HoleType = TransBoltHoleType(boltGroup.HoleType);
					// Slot rotation codes: parallel 0, even 1, and every other value 2.
					if (boltGroup.RotateSlots == BoltGroup.BoltRotateSlotsEnum.ROTATE_SLOTS_PARALLEL)
					{
						tubeBoltGroup.RotateSlots = 0;
					}
					else if (boltGroup.RotateSlots == BoltGroup.BoltRotateSlotsEnum.ROTATE_SLOTS_EVEN)
					{
						tubeBoltGroup.RotateSlots = 1;
					}
					else
					{
						tubeBoltGroup.RotateSlots = 2;
					}
					tubeBoltGroup.SpecialHoles.Add(boltGroup.Hole1);
					tubeBoltGroup.SpecialHoles.Add(boltGroup.Hole2);
					tubeBoltGroup.SpecialHoles.Add(boltGroup.Hole3);
					tubeBoltGroup.SpecialHoles.Add(boltGroup.Hole4);
					tubeBoltGroup.SpecialHoles.Add(boltGroup.Hole5);
					// Plain hole codes: through 0, and blind 1 with its depth, which also needs
					// version 131072. Any other type leaves PlainHoleType at its default.
					if (boltGroup.PlainHoleType == BoltGroup.BoltPlainHoleTypeEnum.BOLT_PLAINHOLE_THROUGH)
					{
						tubeBoltGroup.PlainHoleType = 0;
					}
					else if (boltGroup.PlainHoleType == BoltGroup.BoltPlainHoleTypeEnum.BOLT_PLAINHOLE_BLIND)
					{
						tubeBoltGroup.PlainHoleType = 1;
						tubeBoltGroup.BlindHoleDepth = boltGroup.BlindHoleDepth;
						TryUpdateCurFileVersion(131072, LocaleStrs.SBlindHoleType);
					}
					IList<BoltHoleAttributes> BoltHolesAttributes = boltGroup.BoltHolesAttributes;
					// BoltHolesAttributes is indexed 0 to 4 to match Hole1 to Hole5, so this code
					// relies on the list having at least five entries.
					CheckSpecialHoleVersion(boltGroup.Hole1, BoltHolesAttributes[0]);
					CheckSpecialHoleVersion(boltGroup.Hole2, BoltHolesAttributes[1]);
					CheckSpecialHoleVersion(boltGroup.Hole3, BoltHolesAttributes[2]);
					CheckSpecialHoleVersion(boltGroup.Hole4, BoltHolesAttributes[3]);
					CheckSpecialHoleVersion(boltGroup.Hole5, BoltHolesAttributes[4]);
					for (int i = 0; i < BoltHolesAttributes.Count; i++)
					{
						BoltHoleAttributes boltHoleAttributes = BoltHolesAttributes[i];
						TubeBoltHolesAttribute tubeBoltHolesAttribute = new TubeBoltHolesAttribute();
						tubeBoltHolesAttribute.HoleType = TransBoltHoleType(boltHoleAttributes.HoleType);
						tubeBoltHolesAttribute.LongHoleX = boltHoleAttributes.LongHoleX;
						tubeBoltHolesAttribute.LongHoleY = boltHoleAttributes.LongHoleY;
						tubeBoltHolesAttribute.SlotOffsetX = boltHoleAttributes.SlotOffsetX;
						tubeBoltHolesAttribute.SlotOffsetY = boltHoleAttributes.SlotOffsetY;
						tubeBoltGroup.BoltHolesAttributes.Add(tubeBoltHolesAttribute);
					}
					// The parts listed as other parts to bolt, plus the part to be bolted and the
					// part bolted to, are the candidates for export with this group.
					ArrayList OtherParts = boltGroup.OtherPartsToBolt;
					OtherParts.Add(boltGroup.PartToBeBolted);
					OtherParts.Add(boltGroup.PartToBoltTo);
					CoordinateSystem CoorSys = boltGroup.GetCoordinateSystem();
					tubeBoltGroup.Origin.SetPos(CoorSys.Origin.X, CoorSys.Origin.Y, CoorSys.Origin.Z);
					tubeBoltGroup.Direction.SetPos(CoorSys.AxisX.X, CoorSys.AxisX.Y, CoorSys.AxisX.Z);
					tubeBoltGroup.Up.SetPos(CoorSys.AxisY.X, CoorSys.AxisY.Y, CoorSys.AxisY.Z);					
					CoordinateSystem myCoorSys = myPart.GetCoordinateSystem();
					// Connected parts are exported only when the group uses a special hole, a
					// non-parallel slot rotation or a blind hole. A part whose origin and axes
					// equal the selected part's is skipped, so the selected part is not exported
					// again. Each connected part is stored with its own boolean cuts.
					if (boltGroup.Hole1 || boltGroup.Hole2 || boltGroup.Hole3 || boltGroup.Hole4 || boltGroup.Hole5 || boltGroup.RotateSlots != BoltGroup.BoltRotateSlotsEnum.ROTATE_SLOTS_PARALLEL || boltGroup.PlainHoleType == BoltGroup.BoltPlainHoleTypeEnum.BOLT_PLAINHOLE_BLIND)
					{
						foreach (Part part in OtherParts)
						{
							CoordinateSystem otherPartCoorSys = part.GetCoordinateSystem();
							if (otherPartCoorSys.Origin == myCoorSys.Origin && otherPartCoorSys.AxisX == myCoorSys.AxisX && otherPartCoorSys.AxisY == myCoorSys.AxisY)
							{
								continue;
							}
							TubeWeldPart tubeWeldPart = GetTubeWeldPart(part, PartToBolt);
							tubeBoltGroup.OtherPartsToBolt.Add(tubeWeldPart);
						}
					}
					foreach (Point point in boltGroup.BoltPositions)
					{
						TubePoint3D tubePoint3D = new TubePoint3D();
						tubePoint3D.SetPos(point.X, point.Y, point.Z);
						tubeBoltGroup.Positions.Add(tubePoint3D);
					}
					// The flag is set for any group and turned into one hint after the loop, so
					// several such groups still give a single message.
					if (boltGroup.ExtraLength != 0.0)
					{
						HasExtError = true;
					}
					// Grid points and spacings are exported only for a bolt array placed with
					// defaults: middle depth and plane, front or back rotation, and every offset
					// zero. Other arrays carry only the explicit Positions.
					if (boltGroup is BoltArray)
					{
						BoltArray boltArray = boltGroup as BoltArray;
						if (boltArray.Position.Depth == Position.DepthEnum.MIDDLE && boltArray.Position.DepthOffset == 0.0 && (boltArray.Position.Rotation == Position.RotationEnum.FRONT || boltArray.Position.Rotation == Position.RotationEnum.BACK) && boltArray.Position.RotationOffset == 0.0 && boltArray.Position.Plane == Position.PlaneEnum.MIDDLE && boltArray.Position.PlaneOffset == 0.0 && boltArray.StartPointOffset.Dx == 0.0 && boltArray.StartPointOffset.Dy == 0.0 && boltArray.StartPointOffset.Dz == 0.0 && boltArray.EndPointOffset.Dx == 0.0 && boltArray.EndPointOffset.Dy == 0.0 && boltArray.EndPointOffset.Dz == 0.0)
						{
							tubeBoltGroup.FirstPoint.SetPos(boltArray.FirstPosition.X, boltArray.FirstPosition.Y, boltArray.FirstPosition.Z);
							tubeBoltGroup.SecondPoint.SetPos(boltArray.SecondPosition.X, boltArray.SecondPosition.Y, boltArray.SecondPosition.Z);
							for (int j = 0; j < boltArray.GetBoltDistXCount(); j++)
							{
								tubeBoltGroup.BoltDistX.Add(boltArray.GetBoltDistX(j));
							}
							for (int k = 0; k < boltArray.GetBoltDistYCount(); k++)
							{
								tubeBoltGroup.BoltDistY.Add(boltArray.GetBoltDistY(k));
							}
						}
					}
				}
			}
			if (HasExtError)
			{
				HintList.Add(LocaleStrs.SExtraLengthHint);
			}
			return tubeBoltGroups;
		}

		/// <summary>
		/// The Tube subtype is chosen by the part's runtime type. PolyBeam also copies its contour
		/// and raises the required version to 196608. Every kind then gets the common name,
		/// positions, weights, material, cross-section, axes, length and depth offset.
		/// </summary>
		private TubePart GetTubePart(Part myPart)
		{
			TubePart tubePart;
			if (myPart is Beam)
			{
				tubePart = new TubeBeam();
			}
			else if (myPart is PolyBeam)
			{
				tubePart = new TubePolyBeam();
				(tubePart as TubePolyBeam).Type = (int)(myPart as PolyBeam).Type;
				(tubePart as TubePolyBeam).Contour = ConvertContour((myPart as PolyBeam).Contour);
				TryUpdateCurFileVersion(196608, LocaleStrs.SPolyBeam);
			}
			else if (myPart is ContourPlate)
			{
				tubePart = new TubeContourPlate();
				(tubePart as TubeContourPlate).Type = (int)(myPart as ContourPlate).Type;
			}
			else
			{
				tubePart = new TubePart();
			}            
			tubePart.Name = myPart.Name;
			// One string serves both position lookups, and the three weights start at 0.0 before
			// their report lookups.
			string reportStr = "";
			double weight = 0.0;
			double weightGross = 0.0;
			double weightNet = 0.0;
			myPart.GetReportProperty("PART_POS", ref reportStr);
			tubePart.PartPos = reportStr;
			myPart.GetReportProperty("ASSEMBLY_POS", ref reportStr);
			tubePart.AssemblyPos = reportStr;
			myPart.GetReportProperty("WEIGHT", ref weight);
			tubePart.Weight = weight;
			myPart.GetReportProperty("WEIGHT_GROSS", ref weightGross);
			tubePart.Weight_Gross = weightGross;
			myPart.GetReportProperty("WEIGHT_NET", ref weightNet);
			tubePart.Weight_Net = weightNet;
			tubePart.Material = myPart.Material.MaterialString;
			tubePart.CrossSection = GetCrossSection(myPart);
			CoordinateSystem coordinateSystem = myPart.GetCoordinateSystem();
			tubePart.Origin.SetPos(coordinateSystem.Origin.X, coordinateSystem.Origin.Y, coordinateSystem.Origin.Z);
			tubePart.Direction.SetPos(coordinateSystem.AxisX.X, coordinateSystem.AxisX.Y, coordinateSystem.AxisX.Z);
			tubePart.Up.SetPos(coordinateSystem.AxisY.X, coordinateSystem.AxisY.Y, coordinateSystem.AxisY.Z);
			double DirOffset = 0.0;
			// The length is the length of the part's X-axis vector. Contour plates use their
			// catalog WIDTH instead, and that width is 0 when it is missing. The depth offset then
			// follows the same rule as for contour boolean parts.
			double PartLen = coordinateSystem.AxisX.GetLength();
			if (myPart is ContourPlate)
			{
				PartLen = GetProfileValue(myPart.Profile.ProfileString, "WIDTH");
			}
			switch (myPart.Position.Depth)
			{
			case Position.DepthEnum.MIDDLE:
				DirOffset = -PartLen / 2.0;
				DirOffset += myPart.Position.DepthOffset;
				break;
			case Position.DepthEnum.FRONT:
				DirOffset = 0.0;
				DirOffset += myPart.Position.DepthOffset;
				break;
			case Position.DepthEnum.BEHIND:
				DirOffset = -PartLen;
				DirOffset -= myPart.Position.DepthOffset;
				break;
			}
			tubePart.Length = PartLen;
			tubePart.DirOffset = DirOffset;
			return tubePart;
		}

		/// <summary>
		/// Selects only this part in the UI so the component exports just that part. It then
		/// inserts the ExportIFC component with a fixed attribute set, writing to out.ifc in the
		/// temp folder, and moves that file to SavePath with ".ifc" added.
		/// </summary>
		private void ExportIFC(Part selPart, string SavePath)
		{
			Tekla.Structures.Model.UI.ModelObjectSelector modelObjectSelector = new Tekla.Structures.Model.UI.ModelObjectSelector();
			modelObjectSelector.Select(new ArrayList
			{
				selPart
			});
			ComponentInput componentInput = new ComponentInput();
			componentInput.AddOneInputPosition(new Point(0.0, 0.0, 0.0));
			Component component = new Component(componentInput);
			component.Name = "ExportIFC";
			component.Number = -100000;
			string TempFile = Path.GetTempPath() + "out.ifc";
			component.SetAttribute("OutputFile", TempFile);
			component.SetAttribute("Format", 0);
			component.SetAttribute("ExportType", 2);
			component.SetAttribute("CreateAll", 0);
			component.SetAttribute("Assemblies", 0);
			component.SetAttribute("Bolts", 1);
			component.SetAttribute("Welds", 1);
			component.SetAttribute("SurfaceTreatments", 1);
			component.SetAttribute("BaseQuantities", 1);
			component.SetAttribute("GridExport", 1);
			component.SetAttribute("ReinforcingBars", 1);
			component.SetAttribute("PourObjects", 1);
			component.SetAttribute("LayersNameAsPart", 1);
			component.SetAttribute("PLprofileToPlate", 0);
			component.SetAttribute("ExcludeSnglPrtAsmb", 0);
			component.SetAttribute("LocsFromOrganizer", 0);
			component.SetAttribute("SectionedSpine", 0);
			// A file left by an earlier export is deleted, so it is never moved in as this part's.
			File.Delete(TempFile);
			component.Insert();
			string DesFile = SavePath + ".ifc";
			// File.Move throws when the destination exists, so an earlier export of the same name
			// is removed first.
			if (File.Exists(DesFile))
			{
				File.Delete(DesFile);
			}
			File.Move(TempFile, DesFile);
		}

		/// <summary>
		/// Builds the output path without an extension. The profile string is cleaned by
		/// NamingTool.AdjustFileName, turned into a directory under ExportPath by GetZipDir, and
		/// the file name is appended to it.
		/// </summary>
		private string GetExtractFileNameNoExt(string profileName, string fileName)
		{
			string profileDir = profileName;
			NamingTool namingTool = new NamingTool(IncludingAssemblyNum, ExportingWeldInfo, ClassifyingProfile, ExportPath);
			NamingTool.AdjustFileName(ref profileDir);
			return namingTool.GetZipDir(profileDir, ExportPath + "\\") + fileName;
		}

		/// <summary>
		/// GetTubePart runs before the try block, so its exceptions reach the caller. Later
		/// failures return null and put the exception message in partInfo. All gathering happens
		/// before any XML is written, because the gatherers raise CurrentFileVersion and fill
		/// VersionStrs, and these go into the header.
		/// </summary>
		public TubePart ExportXMLFile(Part selPart, string fileName, int count, out string partInfo, string extStr)
		{
			partInfo = "";
			// Both values are reset on every export. Otherwise a version raised by an earlier part
			// would stay in place for later parts.
			CurrentFileVersion = GlobalStrs.FILE_VERSION;
			VersionStrs = new List<string>();
			HintList.Clear();
			if (selPart.DeformingData.Shortening != 0.0)
			{
				HintList.Add(LocaleStrs.SShorteningBeamHint);
			}
			TubePart tubePart = GetTubePart(selPart);
			try
			{
				TubeBooleanParts tubeBooleanParts = GetBooleanParts(selPart);
				List<TubeBoltGroup> tubeBoltGroups = GetBolts(selPart);
				TubeAssembly tubeAssembly = null;
				if (ExportingWeldInfo)
				{
					string HintStr;
					tubeAssembly = GetAssembly(selPart, out HintStr);
					if (HintStr != "")
					{
						HintList.Add(HintStr);
					}
				}
				// The whole document is built in memory and the stream is then handed to Zip, so
				// no unzipped XML file is written to disk.
				MemoryStream memoryStream = new MemoryStream();
				XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, null);
				xmlTextWriter.Formatting = Formatting.Indented;
				xmlTextWriter.WriteStartDocument(false);
				xmlTextWriter.WriteStartElement("Tubest");
				xmlTextWriter.WriteAttributeString("Count", count.ToString());
				xmlTextWriter.WriteAttributeString("Time", string.Format("{0:yyyy-MM-dd}", DateTime.Now));
				xmlTextWriter.WriteElementString("Version", GlobalStrs.PRODUCT_VERSION);
				xmlTextWriter.WriteElementString("FileVer", CurrentFileVersion.ToString());
				// The labels are written as attributes named by their index ("0", "1", and so on)
				// next to a Count attribute, so readers rely on Count to know how many there are.
				xmlTextWriter.WriteStartElement("VersionStrs");
				xmlTextWriter.WriteAttributeString("Count", VersionStrs.Count.ToString());
				for (int i = 0; i < VersionStrs.Count; i++)
				{
					xmlTextWriter.WriteAttributeString(i.ToString(), VersionStrs[i]);
				}
				xmlTextWriter.WriteEndElement();
				string teklaVer = TeklaStructuresInfo.GetCurrentProgramVersion();
				// Only the text before the first space is kept; with no space the whole version
				// string is used. For example, "A B" becomes "A".
				int SpaceIndex = teklaVer.IndexOf(" ");
				if (SpaceIndex != -1)
				{
					xmlTextWriter.WriteElementString("TeklaVersion", teklaVer.Substring(0, SpaceIndex));
				}
				else
				{
					xmlTextWriter.WriteElementString("TeklaVersion", teklaVer);
				}
				xmlTextWriter.WriteElementString("ReleaseDate", GlobalStrs.ReleaseDate);
				xmlTextWriter.WriteStartElement("Part");
				tubePart.SaveToXML(xmlTextWriter);
				xmlTextWriter.WriteEndElement();
				tubeBooleanParts.SaveToXML(xmlTextWriter);
				// tubeAssembly was filled under the same flag above, so it is not null here.
				if (ExportingWeldInfo)
				{
					xmlTextWriter.WriteStartElement("Assembly");
					tubeAssembly.SaveToXML(xmlTextWriter);
					xmlTextWriter.WriteEndElement();
				}
				xmlTextWriter.WriteStartElement("Bolts");
				foreach (TubeBoltGroup tubeBoltGroup in tubeBoltGroups)
				{
					tubeBoltGroup.SaveToXML(xmlTextWriter);
				}
				xmlTextWriter.WriteEndElement();
				xmlTextWriter.WriteEndElement();
				xmlTextWriter.Flush();
				xmlTextWriter.Close();
				memoryStream.Close();
				Zip zip = new Zip();
				string fileNameNoExt = GetExtractFileNameNoExt(selPart.Profile.ProfileString, fileName);
				zip.ZipFile(fileNameNoExt + extStr, memoryStream);
				// Hints are joined with "; " in the order they were added. For example, the
				// shortening hint and then the extra-length hint give "S; E".
				foreach (string str in HintList)
				{
					if (partInfo != "")
					{
						partInfo += "; ";
					}
					partInfo += str;
				}
				return tubePart;
			}
			catch (Exception ex)
			{
				partInfo = ex.Message;
				return null;
			}
		}

		/// <summary>
		/// Uses .t2t for the Tekla2TubesT format and .t2f for any other format. Apart from the
		/// extension, the export is the same ExportXMLFile run.
		/// </summary>
		public TubePart ExportT2T(Part selPart, string fileName, int count, out string partInfo)
		{
			if (ExportFileFormat == FileFormat.Tekla2TubesT)
			{
				return ExportXMLFile(selPart, fileName, count, out partInfo, ".t2t");
			}
			return ExportXMLFile(selPart, fileName, count, out partInfo, ".t2f");
		}

		/// <summary>
		/// Same choice as ExportT2T, with .x2t and .x2f as the extensions.
		/// </summary>
		public TubePart ExportX2T(Part selPart, string fileName, int count, out string partInfo)
		{
			if (ExportFileFormat == FileFormat.Tekla2TubesT)
			{
				return ExportXMLFile(selPart, fileName, count, out partInfo, ".x2t");
			}
			return ExportXMLFile(selPart, fileName, count, out partInfo, ".x2f");
		}

		/// <summary>
		/// A null part or file name returns FENone with empty partInfo. The extension is stored in
		/// ExtensionCache before any export, because the assembly walk includes only parts that
		/// check to that extension. The passed extension is returned even when it matches none of
		/// the cases and nothing is exported. The return values and partInfo of the XML exports are
		/// passed through as they are.
		/// </summary>
		public FileExtension GetFile(Part selPart, string fileName, int count, FileExtension ext, out string partInfo)
		{
			partInfo = "";
			if (selPart == null || fileName == null)
			{
				return FileExtension.FENone;
			}
			ExtensionCache = ext;
			string fileNameNoExt = GetExtractFileNameNoExt(selPart.Profile.ProfileString, fileName);
			switch (ExtensionCache)
			{
			case FileExtension.FET2T:
				ExportT2T(selPart, fileName, count, out partInfo);
				break;
			case FileExtension.FEX2T:
				ExportX2T(selPart, fileName, count, out partInfo);
				break;
			case FileExtension.FEIFC:
				ExportIFC(selPart, fileNameNoExt);
				break;
			}
			return ExtensionCache;
		}

		/// <summary>
		/// Messages gathered during one export. The list is cleared at the start of ExportXMLFile
		/// and joined into partInfo at the end.
		/// </summary>
		private List<string> HintList;		
		/// <summary>
		/// The highest file version the current export needs. It starts at GlobalStrs.FILE_VERSION
		/// and is only raised by TryUpdateCurFileVersion.
		/// </summary>
		private int CurrentFileVersion;
		/// <summary>
		/// Labels of the features that need the current file version, written into the header.
		/// </summary>
		private List<string> VersionStrs;		
		/// <summary>
		/// The extension requested by the latest GetFile call, the target that assembly parts are
		/// checked against.
		/// </summary>
		private FileExtension ExtensionCache;
	}
}
