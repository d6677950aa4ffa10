using System;
using System.Collections.Generic;
using System.Collections;
using Tekla.Structures.Model;
using Tekla.Structures.Catalogs;
using Tekla.Structures.Geometry3d;
using System.Windows.Forms;

namespace TeklaForm
{
    class ExtensionSorter
    {
        private List<ProfileItem.ProfileItemSubTypeEnum> ValidT2TProfileList;
        private List<ProfileItem.ProfileItemSubTypeEnum> ValidT2FProfileList;
        private List<ProfileItem.ProfileItemSubTypeEnum> ValidBooleanProfileList;
        private List<ProfileItem.ProfileItemSubTypeEnum> ValidIFCProfileList;

        /// <summary>
        /// Holds, for each remark, the part types that caused it. Only remarks at the current most
        /// restrictive extension are kept.
        /// </summary>
        private Dictionary<ExportRemarkType, HashSet<CheckedPartType>> ErrorPartTypeCache;
        /// <summary>
        /// Holds the last unrecognized profile text for each part type, used in the remark string.
        /// </summary>
        private Dictionary<CheckedPartType, string> UnrecognizedProfileCache;

        private FileFormat ExportFileFormat { get; set; }

        //Constructor
        public ExtensionSorter(FileFormat exportFileFormat)
        {
            //Initialize the valid profile types
            InitT2TSubTypeEnum();
            InitT2FSubTypeEnum();
            InitBooleanSubTypeEnum();
            InitIFCSubTypeEnum();

            ExportFileFormat = exportFileFormat;
            ErrorPartTypeCache = new Dictionary<ExportRemarkType, HashSet<CheckedPartType>>();
            UnrecognizedProfileCache = new Dictionary<CheckedPartType, string>();
        }

        //Pre-initialization of valid tubular profiles for T2T
        private void InitT2TSubTypeEnum()
        {
            ValidT2TProfileList = new List<ProfileItem.ProfileItemSubTypeEnum>
            {
                (ProfileItem.ProfileItemSubTypeEnum)1001,
                (ProfileItem.ProfileItemSubTypeEnum)1002,
                (ProfileItem.ProfileItemSubTypeEnum)1004,
                (ProfileItem.ProfileItemSubTypeEnum)8001,
                (ProfileItem.ProfileItemSubTypeEnum)8002,
                (ProfileItem.ProfileItemSubTypeEnum)7001,
                (ProfileItem.ProfileItemSubTypeEnum)2001,
                (ProfileItem.ProfileItemSubTypeEnum)2002,
                (ProfileItem.ProfileItemSubTypeEnum)9001,
                (ProfileItem.ProfileItemSubTypeEnum)4001,
                (ProfileItem.ProfileItemSubTypeEnum)9002,
                (ProfileItem.ProfileItemSubTypeEnum)4002,
                (ProfileItem.ProfileItemSubTypeEnum)10001
            };
        }

        //Pre-initialization of valid tubular profiles for T2F
        private void InitT2FSubTypeEnum()
        {
            ValidT2FProfileList = new List<ProfileItem.ProfileItemSubTypeEnum>
            {
                (ProfileItem.ProfileItemSubTypeEnum)1002,
                (ProfileItem.ProfileItemSubTypeEnum)1004,
                (ProfileItem.ProfileItemSubTypeEnum)5001,
                (ProfileItem.ProfileItemSubTypeEnum)8001,
                (ProfileItem.ProfileItemSubTypeEnum)8002,
                (ProfileItem.ProfileItemSubTypeEnum)11001,
                (ProfileItem.ProfileItemSubTypeEnum)11002
            };
        }

        //Pre-initialization of valid tubular profiles for boolean features
        private void InitBooleanSubTypeEnum()
        {
            ValidBooleanProfileList = new List<ProfileItem.ProfileItemSubTypeEnum>
            {
                (ProfileItem.ProfileItemSubTypeEnum)1001,
                (ProfileItem.ProfileItemSubTypeEnum)1002,
                (ProfileItem.ProfileItemSubTypeEnum)1004,
                (ProfileItem.ProfileItemSubTypeEnum)6001,
                (ProfileItem.ProfileItemSubTypeEnum)5001,
                (ProfileItem.ProfileItemSubTypeEnum)8001,
                (ProfileItem.ProfileItemSubTypeEnum)8002,
                (ProfileItem.ProfileItemSubTypeEnum)7001,
                (ProfileItem.ProfileItemSubTypeEnum)2001,
                (ProfileItem.ProfileItemSubTypeEnum)2002,
                (ProfileItem.ProfileItemSubTypeEnum)9001,
                (ProfileItem.ProfileItemSubTypeEnum)4001,
                (ProfileItem.ProfileItemSubTypeEnum)9002,
                (ProfileItem.ProfileItemSubTypeEnum)4002,
                (ProfileItem.ProfileItemSubTypeEnum)11001,
                (ProfileItem.ProfileItemSubTypeEnum)11002,
                (ProfileItem.ProfileItemSubTypeEnum)10001
            };
        }

        //Pre-initialization of valid IFC profiles
        private void InitIFCSubTypeEnum()
        {
            ValidIFCProfileList = new List<ProfileItem.ProfileItemSubTypeEnum> {
                (ProfileItem.ProfileItemSubTypeEnum)1001,
                (ProfileItem.ProfileItemSubTypeEnum)1002,
                (ProfileItem.ProfileItemSubTypeEnum)1003,
                (ProfileItem.ProfileItemSubTypeEnum)1004,
                (ProfileItem.ProfileItemSubTypeEnum)3001,
                (ProfileItem.ProfileItemSubTypeEnum)8001,
                (ProfileItem.ProfileItemSubTypeEnum)8002,
                (ProfileItem.ProfileItemSubTypeEnum)7001,
                (ProfileItem.ProfileItemSubTypeEnum)6001,
                (ProfileItem.ProfileItemSubTypeEnum)2001,
                (ProfileItem.ProfileItemSubTypeEnum)2002,
                (ProfileItem.ProfileItemSubTypeEnum)9001,
                (ProfileItem.ProfileItemSubTypeEnum)11001,
                (ProfileItem.ProfileItemSubTypeEnum)11002,
                (ProfileItem.ProfileItemSubTypeEnum)13001,
                (ProfileItem.ProfileItemSubTypeEnum)13002,
                (ProfileItem.ProfileItemSubTypeEnum)4001,
                (ProfileItem.ProfileItemSubTypeEnum)9002,
                (ProfileItem.ProfileItemSubTypeEnum)4002,
                (ProfileItem.ProfileItemSubTypeEnum)10001,
                (ProfileItem.ProfileItemSubTypeEnum)20001,
                (ProfileItem.ProfileItemSubTypeEnum)5001,
                (ProfileItem.ProfileItemSubTypeEnum)7002,
                (ProfileItem.ProfileItemSubTypeEnum)10002,
                (ProfileItem.ProfileItemSubTypeEnum)15001,
                (ProfileItem.ProfileItemSubTypeEnum)15002,
                (ProfileItem.ProfileItemSubTypeEnum)16001,
                (ProfileItem.ProfileItemSubTypeEnum)16002,
                (ProfileItem.ProfileItemSubTypeEnum)17001,
                (ProfileItem.ProfileItemSubTypeEnum)17002,
                (ProfileItem.ProfileItemSubTypeEnum)18001,
                (ProfileItem.ProfileItemSubTypeEnum)18002,
                (ProfileItem.ProfileItemSubTypeEnum)19001,
                (ProfileItem.ProfileItemSubTypeEnum)19002,
                (ProfileItem.ProfileItemSubTypeEnum)21001,
                (ProfileItem.ProfileItemSubTypeEnum)21002,
                (ProfileItem.ProfileItemSubTypeEnum)22001,
                (ProfileItem.ProfileItemSubTypeEnum)22002,
                (ProfileItem.ProfileItemSubTypeEnum)23001,
                (ProfileItem.ProfileItemSubTypeEnum)24001,
                (ProfileItem.ProfileItemSubTypeEnum)25001,
                (ProfileItem.ProfileItemSubTypeEnum)26001,
                (ProfileItem.ProfileItemSubTypeEnum)27001,
                (ProfileItem.ProfileItemSubTypeEnum)102001,
                (ProfileItem.ProfileItemSubTypeEnum)102002,
                (ProfileItem.ProfileItemSubTypeEnum)103001,
                (ProfileItem.ProfileItemSubTypeEnum)104001,
                (ProfileItem.ProfileItemSubTypeEnum)105001,
                (ProfileItem.ProfileItemSubTypeEnum)105002,
                (ProfileItem.ProfileItemSubTypeEnum)105003,
                (ProfileItem.ProfileItemSubTypeEnum)106001
            };
        }

        //Whether the input is a valid tubular steel or not
        //Return false if the profile is not in the valid profile list.
        //This list slightly differs between T2T and T2F
        //If ProfileInfo is needed, return cross type and name in the format Type + ": " + Name; return number otherwise
        private bool IsValidSteel(Part myPart, bool IsMainPart, out string ProfileInfo)
        {            
            ProfileInfo = "";
            // Operative parts of booleans use a single shared list whatever the export format. The
            // main part uses the list for the selected format.
            if (!IsMainPart) return IsValidProfile(myPart, ValidBooleanProfileList, out ProfileInfo);

            switch (ExportFileFormat)
            {
                case FileFormat.Tekla2TubesT:
                    return IsValidProfile(myPart, ValidT2TProfileList, out ProfileInfo);
                case FileFormat.Tekla2FACut:
                    return IsValidProfile(myPart, ValidT2FProfileList, out ProfileInfo);
                // With any other format the main part never counts as valid steel, so CheckPart
                // falls through to its IFC-list test.
                default: //For IFC, always return false
                    return false;
            }
        }

        //Get subtype from selected part
        //Return true if the subtype is in the SubTypeList
        //Return false and append profile name otherwise
        private bool IsValidProfile(Part myPart, List<ProfileItem.ProfileItemSubTypeEnum> SubTypeList, out string ProfileInfo)
        {
            LibraryProfileItem libProfile = new LibraryProfileItem();

            ParametricProfileItem parProfile = new ParametricProfileItem();

            //Library parts always have profile subtype
            if (libProfile.Select(myPart.Profile.ProfileString))
            {
                ProfileInfo = string.Format(LocaleStrs.SCrossTypeAndName, libProfile.ProfileItemSubType.ToString(), libProfile.ProfileName);

                foreach (ProfileItem.ProfileItemSubTypeEnum SubType in SubTypeList)
                {
                    if (libProfile.ProfileItemSubType == SubType)
                    {
                        return IsValidParams(SubType, libProfile.aProfileItemParameters);
                    }
                }
            }

            if (parProfile.Select(myPart.Profile.ProfileString))
            {
                ProfileInfo = string.Format(LocaleStrs.SCrossTypeAndName, parProfile.ProfileItemSubType.ToString(), myPart.Profile.ProfileString);

                foreach (ProfileItem.ProfileItemSubTypeEnum SubType in SubTypeList)
                {
                    if (parProfile.ProfileItemSubType == SubType)
                    {
                        return IsValidParams(SubType, parProfile.aProfileItemParameters);
                    }
                }

                //Special case filter for BH
                if (parProfile.ProfilePrefix == "BH")
                {
                    return true;
                }

                if (parProfile.ProfilePrefix == "T")
                {
                    return true;
                }
            }

            else
            {
                ProfileInfo = string.Format(LocaleStrs.SCrossTypeAndName, libProfile.ProfileItemSubType.ToString(), libProfile.ProfileName);
            }

            return false;
        }

        //Check whether parameters are valid for specific profile subtype
        private bool IsValidParams(ProfileItem.ProfileItemSubTypeEnum SubType, ArrayList ProfileParameters)
        {
            double height_1 = 0, height_2 = 0;

            switch (SubType)
            {
                //Double check whether height1 = height2
                case (ProfileItem.ProfileItemSubTypeEnum)1004:
                    foreach (ProfileItemParameter param in ProfileParameters)
                    {
                        if (param.Property == "HEIGHT_1") height_1 = param.Value;
                        else if (param.Property == "HEIGHT_2") height_2 = param.Value;
                    }
                    // Both heights default to 0, so if neither parameter is present the check
                    // passes.
                    if (height_1 != height_2) return false;
                    break;
                //Double check whether there are uneven flanges, or cantilever != 0
                case (ProfileItem.ProfileItemSubTypeEnum)11001:
                    foreach (ProfileItemParameter param in ProfileParameters)
                    {
                        // Only the first CANTILEVER parameter decides the result. If the parameter
                        // is absent, the profile passes.
                        if (param.Property == "CANTILEVER")
                        {
                            if (param.Value == 0) return true;
                            else return false;
                        }
                    }
                    break;
                case (ProfileItem.ProfileItemSubTypeEnum)11002:
                    foreach (ProfileItemParameter param in ProfileParameters)
                    {
                        // height_1 and height_2 are reused here to hold the two flange widths. Any
                        // nonzero cantilever fails immediately, before the widths are compared.
                        if (param.Property == "FLANGE_WIDTH_1") height_1 = param.Value;
                        else if (param.Property == "FLANGE_WIDTH_2") height_2 = param.Value;
                        else if (param.Property == "CANTILEVER" && param.Value != 0)
                            return false;
                    }
                    if (height_1 != height_2) return false;
                    break;
                default:
                    return true;
            }

            //All the checks for special subtypes have passed
            return true;
        }

        //Whether the selected part has booleans/cutplanes/fittings
        //Get type of first property found; return true
        private bool HasBoolCut(Part booleanPart, out ExportRemarkType remarkType)
        {
            remarkType = ExportRemarkType.ERTNone;
            ModelObjectEnumerator BoolEnum = booleanPart.GetBooleans();

            //Loop through all attached boolean features
            while (BoolEnum.MoveNext())
            {
                if (BoolEnum.Current is Fitting)
                {
                    remarkType = ExportRemarkType.ERTBooleanHasFitting;
                    return true;
                }
                if (BoolEnum.Current is BooleanPart)
                {
                    remarkType = ExportRemarkType.ERTBooleanHasBooleanPart;
                    return true;
                }
                if (BoolEnum.Current is CutPlane)
                {
                    remarkType = ExportRemarkType.ERTBooleanHasCutPlane;
                    return true;
                }
            }

            return false;
        }

        //Whether the input beam is curved or not
        private bool IsCurvedBeam(Beam myBeam)
        {
            int numSeg = 0;
            //CURVED_SEGMENTS: 1 for straight, 0 for spiral, >1 for curved
            myBeam.GetReportProperty("CURVED_SEGMENTS", ref numSeg);
            return numSeg > 1;
        }

        //Whether the input part has warping
        private bool IsWarpedPart(Part myPart)
        {
            return (myPart.DeformingData.Angle != 0) || (myPart.DeformingData.Angle2 != 0);
        }

        //Whether the input part has cambering
        private bool HasCambering(Part myPart)
        {
            return myPart.DeformingData.Cambering != 0;
        }

        //For polybeams, whether polybeam is straight
        private bool IsPolyBeamStraight(PolyBeam myPolyBeam)
        {
            ArrayList contourPts = myPolyBeam.Contour.ContourPoints;
            int ptCount = contourPts.Count;
            // Two points always make a straight segment. Fewer than two cannot make a line.
            if (ptCount == 2)
                return true;
            if (ptCount < 2)
                return false;

            ContourPoint startPt = (ContourPoint)contourPts[0];
            ContourPoint endPt = (ContourPoint)contourPts[ptCount - 1];
            Point startDup = new Point(startPt.X, startPt.Y, startPt.Z);
            Point endDup = new Point(endPt.X, endPt.Y, endPt.Z);

            // The polybeam counts as straight only if every inner point lies within 0.00005 of the
            // start-end line. A closed polybeam, whose start and end coincide, is never treated as
            // straight.
            double baseLen = Geometry3DUtil.PntDist(startDup, endDup);
            if (baseLen > 0.00005)
            {
                double maxCrossDist = 0;
                Point prevDir = new Point(((ContourPoint)contourPts[1]).X - startPt.X,
                                            ((ContourPoint)contourPts[1]).Y - startPt.Y,
                                            ((ContourPoint)contourPts[1]).Z - startPt.Z);
                for (int pIdx = 1; pIdx < ptCount - 1; ++pIdx)
                {
                    ContourPoint currPt = (ContourPoint)contourPts[pIdx];
                    Point vecToStart = new Point(currPt.X - startPt.X,
                                                currPt.Y - startPt.Y,
                                                currPt.Z - startPt.Z);
                    Point vecToEnd = new Point(currPt.X - endPt.X,
                                                currPt.Y - endPt.Y,
                                                currPt.Z - endPt.Z);
                    // |a x b| / |start-end| is the distance of the point from the start-end line.
                    // For example, with start (0,0,0), end (10,0,0) and point (5,1,0), the cross
                    // product is (0,0,10), and 10 / 10 gives a distance of 1.
                    Point vecToStartEnd = Geometry3DUtil.CrossMul(vecToStart, vecToEnd);

                    ContourPoint nextPt = (ContourPoint)contourPts[pIdx + 1];
                    Point nextVec = new Point(nextPt.X - currPt.X, nextPt.Y - currPt.Y, nextPt.Z - currPt.Z);

                    maxCrossDist = Math.Max(maxCrossDist, Geometry3DUtil.VectorMag(vecToStartEnd) / baseLen);

                    // A negative dot product between consecutive segments means the contour turns
                    // back on itself. A line that doubles back is rejected even though all its
                    // points are collinear.
                    if (Geometry3DUtil.DotMul(prevDir, nextVec) < 0) return false;
                    prevDir = nextVec;
                }

                return maxCrossDist < 0.00005;
            }

            else
                return false;
        }

        //Return remark string according to remark type
        private string GetRemarkString(ExportRemarkType remarkType, CheckedPartType checkPartType)
        {
            string sPartType = "";
            switch(checkPartType)
            {
                case(CheckedPartType.CPTMainPart):
                    sPartType = LocaleStrs.SMainPart;
                    break;
                case(CheckedPartType.CPTBoltedPart):
                    sPartType = LocaleStrs.SBoltedPart;
                    break;
                case(CheckedPartType.CPTPartInAssembly):
                    sPartType = LocaleStrs.SPartInAssembly;
                    break;
                case(CheckedPartType.CPTBooleanPart):
                    sPartType = LocaleStrs.SBooleanOfMainPart;
                    break;
                case(CheckedPartType.CPTBooleanPartInBoltedPart):
                    sPartType = LocaleStrs.SBooleanOfBoltedPart;
                    break;
                case(CheckedPartType.CPTBooleanPartInAssembly):
                    sPartType = LocaleStrs.SBooleanOfPartInAssembly;
                    break;
            }

            switch(remarkType)
            {
                case ExportRemarkType.ERTContourPlate:
                    return string.Format(LocaleStrs.SUnsupportedPartType, sPartType, LocaleStrs.SContourPlate);
                case ExportRemarkType.ERTHasBooleanAdd:
                    return string.Format(LocaleStrs.SBooleanAddError, sPartType);
                case ExportRemarkType.ERTBooleanHasBooleanPart:
                    return string.Format(LocaleStrs.SBooleanHasBoolPart, sPartType);
                case ExportRemarkType.ERTBooleanHasCutPlane:
                    return string.Format(LocaleStrs.SBooleanHasBoolPart, sPartType);
                case ExportRemarkType.ERTBooleanHasFitting:
                    return string.Format(LocaleStrs.SBooleanHasFitting, sPartType);
                case ExportRemarkType.ERTUnrecognizedProfile:
                    string ProfileInfo;
                    if (!UnrecognizedProfileCache.TryGetValue(checkPartType, out ProfileInfo))
                        ProfileInfo = "";
                    return string.Format(LocaleStrs.SUnknownCrossTypeError + ", " + ProfileInfo, sPartType);
                case ExportRemarkType.ERTHasUnknownBooleanPart:
                    return string.Format(LocaleStrs.SUnknownBooleanPartError, sPartType);
                case ExportRemarkType.ERTHasUnknownBoolean:
                    return string.Format(LocaleStrs.SUnknownBooleanError, sPartType);
                case ExportRemarkType.ERTHasBentPolyBeamBoolean:
                    return LocaleStrs.SBooleanBentPolyBeamError;
                case ExportRemarkType.ERTCurvedBeam:
                    return string.Format(LocaleStrs.SUnsupportedPartType, sPartType, LocaleStrs.SCurvedBeam);
                case ExportRemarkType.ERTPolyBeam:
                    return string.Format(LocaleStrs.SUnsupportedPartType, sPartType, LocaleStrs.SPolyBeam);
                case ExportRemarkType.ERTSpiralBeam:
                    return string.Format(LocaleStrs.SUnsupportedPartType, sPartType, LocaleStrs.SSpiralBeam);
                case ExportRemarkType.ERTNotBeam:
                    return string.Format(LocaleStrs.SNonBeamPartSelectedError, sPartType);
                case ExportRemarkType.ERTWarpedBeam:
                    return string.Format(LocaleStrs.SWarpedBeamError, sPartType);
                case ExportRemarkType.ERTCamberingBeam:
                    return string.Format(LocaleStrs.SCamberingBeamError, sPartType);
                case ExportRemarkType.ERTBooleanPolyBeam:
                    return string.Format(LocaleStrs.SUnsupportedFeatureType, LocaleStrs.SPolyBeam);
                case ExportRemarkType.ERTBooleanCurvedBeam:
                    return string.Format(LocaleStrs.SUnsupportedFeatureType, LocaleStrs.SCurvedBeam);
                default:
                    return "";
            }
        }

        //Compare old extension and new extension
        //Update cache when needed
        //Returns the more restricted valid extension
        private FileExtension UpdateValidExtension(FileExtension oriExtension, FileExtension newExtension, ExportRemarkType remark, CheckedPartType partType)
        {
            //Always uses the more restricting extension
            if (oriExtension >= newExtension)
            {
                //Clear cache only when extension changes
                if (oriExtension != newExtension)
                {
                    // The caches keep remarks only for the current most restrictive extension.
                    // Dropping to a lower one discards the remarks that explained the higher one.
                    ErrorPartTypeCache.Clear();
                    UnrecognizedProfileCache.Clear();
                }

                // An equal extension adds to the remarks for that level, so one remark type can
                // collect several part types.
                if (ErrorPartTypeCache.ContainsKey(remark))
                {
                    ErrorPartTypeCache[remark].Add(partType);
                }
                else
                {
                    HashSet<CheckedPartType> remarkCheckedPartTypes = new HashSet<CheckedPartType>();
                    remarkCheckedPartTypes.Add(partType);
                    ErrorPartTypeCache.Add(remark, remarkCheckedPartTypes);
                }

                return newExtension;
            }
            // A less restrictive candidate is ignored, and its remark is never recorded.
            return oriExtension;
        }

        //Check all bolts and boolean features
        //Get part type from selected part
        //Return the maximum-restricting extension
        private FileExtension InternalSelectExtension(Part selPart)
        {
            // Checking starts from FET2T, the least restrictive value, and each check can only
            // lower it.
            if (selPart == null) return FileExtension.FENone;
            FileExtension ext = FileExtension.FET2T;
            
            try
            {
                //Check the type of selected part
                ext = CheckPart(selPart, ext, CheckedPartType.CPTMainPart);

                //Boolean features are checked in CheckPart
                string BoltErrorStr;
                ext = CheckBolts(selPart, ext, out BoltErrorStr);
                
            }
            catch 
            {
                // Any exception during the checks leaves a partial result. A T2T export that still
                // had some format falls back to IFC, and every other case gives FENone.
                if (ExportFileFormat == FileFormat.Tekla2TubesT && ext != FileExtension.FENone) //Only T2T can cross over to IFC
                    return FileExtension.FEIFC;
                else
                    return FileExtension.FENone;
            }

            //T2FACut has maximum limit of 2T
            if (ExportFileFormat == FileFormat.Tekla2FACut && ext != FileExtension.FET2T) return FileExtension.FENone;
            return ext;
        }

        //Returns exported file extension
        //Writes inappropriateness in error string
        //List of remarks are generated using the order of T2T->T2F(Not checked when T2T because T2F>=T2T by design)->IFC(Not checked when T2T or T2F because there is no IFC extension to upgrade to)
        public FileExtension SelectExtension(Part selPart, out string ErrorStr)
        {
            ErrorStr = "";
            // The caches are shared across calls, so they are reset here to keep remarks from a
            // previous part out of the report.
            ErrorPartTypeCache.Clear();
            UnrecognizedProfileCache.Clear();

            FileExtension InternalExt = InternalSelectExtension(selPart); //Result
            string ExtErrorStr;
            switch (InternalExt)
            {
                case FileExtension.FEX2T:
                    ExtErrorStr = string.Format(LocaleStrs.SCannotExportFile, "T2T");
                    break;
                case FileExtension.FEIFC:
                    ExtErrorStr = string.Format(LocaleStrs.SCannotExportFile, "T2T/X2T");
                    break;
                case FileExtension.FENone:
                    ExtErrorStr = string.Format(LocaleStrs.SCannotExportFile, "");
                    break;
                default:
                    ExtErrorStr = "";
                    break;
            }

            TeklaForm.Properties.GlobalSettings configSetting = TeklaForm.Properties.GlobalSettings.Default;
            // Outside debug mode, only the first remark of the first remark type is reported.
            // Dictionary order decides which one that is.
            foreach (KeyValuePair<ExportRemarkType, HashSet<CheckedPartType>> checkedPartTypes in ErrorPartTypeCache)
            {
                foreach(CheckedPartType cpt in checkedPartTypes.Value)
                {
                    if(ErrorStr != "") ErrorStr += "; ";
                    ErrorStr += GetRemarkString(checkedPartTypes.Key, cpt);
                    if(!configSetting.EnableDebugMode) break;
                }
                if(!configSetting.EnableDebugMode) break;
            }
            // The export failure text is appended directly after the remarks, with no separator.
            ErrorStr += ExtErrorStr;

            return InternalExt;
        }

        //Get type of boolean part
        private CheckedPartType GetBooleanPartType(CheckedPartType partType)
        {
            // Part types map to their boolean variant. Main-part booleans stay CPTBooleanPart,
            // bolted ones become CPTBooleanPartInBoltedPart, and all others become the assembly
            // variant, so recursion keeps the original context.
            if (partType == CheckedPartType.CPTMainPart || partType == CheckedPartType.CPTBooleanPart)
                return CheckedPartType.CPTBooleanPart; //Supports T2T


            if(partType == CheckedPartType.CPTBoltedPart || partType == CheckedPartType.CPTBooleanPartInBoltedPart)
                return CheckedPartType.CPTBooleanPartInBoltedPart; //Supports IFC

            return CheckedPartType.CPTBooleanPartInAssembly; //Does not support T2T and IFC
        }

        //Check whether the features used in the part are valid
        //Also check the valid steels of the part
        //Return if none of the booleans is invalid, against overall file extension
        //Return the maximum-restricting extension
        //partType should be CPTPartInAssembly instead of CPTBooleanPartInAssembly for parts to be checked at non-boolean places
        private FileExtension CheckBooleanParts(Part myPart, FileExtension oriExt, CheckedPartType partType) //Part types are used to determine remark
        {
            //Used for recursion call
            ModelObjectEnumerator BoolEnum = myPart.GetBooleans();
            FileExtension newExt = oriExt;

            ExportRemarkType remarkType;
            //Check boolean status at the beginning
            if (HasBoolCut(myPart, out remarkType) && (partType == CheckedPartType.CPTPartInAssembly || partType == CheckedPartType.CPTBooleanPartInAssembly)) 
                newExt = UpdateValidExtension(newExt, FileExtension.FEX2T, remarkType, partType);


            //Loop through all attached boolean features
            while (BoolEnum.MoveNext())
            {
                if (BoolEnum.Current is BooleanPart)
                {
                    //Only adding/subtracting features are accepted
                    if ((BoolEnum.Current as BooleanPart).Type == BooleanPart.BooleanTypeEnum.BOOLEAN_ADD)
                    {
                        if (partType == CheckedPartType.CPTMainPart)
                            //Early return is used, considering FENone is invalid in all cases
                        {
                            // Adding material to the main part rules out every format. Returning
                            // at once is enough because no later check can go below FENone.
                            newExt = UpdateValidExtension(newExt, FileExtension.FENone, ExportRemarkType.ERTHasBooleanAdd, partType);
                            return FileExtension.FENone;
                        }
                        else if (partType == CheckedPartType.CPTBoltedPart)
                            //BooleanPart.BooleanTypeEnum "Add" is invalid for boolean parts while allowed for bolted parts
                            newExt = UpdateValidExtension(newExt, FileExtension.FEIFC, ExportRemarkType.ERTHasBooleanAdd, partType);
                        else
                            //BooleanPart.BooleanTypeEnum "Add" is invalid for strictly boolean parts
                            newExt = UpdateValidExtension(newExt, FileExtension.FEX2T, ExportRemarkType.ERTHasBooleanAdd, partType);
                    }


                    //Do not pass main part in because recursion will not really handle the main part
                    Part OpPart = (BoolEnum.Current as BooleanPart).OperativePart;
                    ExportRemarkType operativeRemarkType;

                    //Check boolean status of operative part
                    if (OpPart != null && HasBoolCut(OpPart, out operativeRemarkType))
                    {
                        if (partType == CheckedPartType.CPTBoltedPart)
                            newExt = UpdateValidExtension(newExt, FileExtension.FEIFC, operativeRemarkType, partType);
                        else
                            newExt = UpdateValidExtension(newExt, FileExtension.FEX2T, operativeRemarkType, partType);

                        //BooleanPartType order: BTBoolean(MainPart)->BTBooleanBolt(BoltedPart)->BTBooleanAssembly(PartInAssembly) order
                        newExt = CheckBooleanParts(OpPart, newExt, GetBooleanPartType(partType));
                    }

                    // A null operative part cannot have its profile read, so it is recorded as an
                    // unknown boolean part and capped at IFC.
                    if (OpPart != null)
                    {
                        //Checks for invalid profiles
                        string ErrorStr;
                        if (!IsValidSteel(OpPart, false, out ErrorStr))
                        {
                            CheckedPartType booleanPartType = GetBooleanPartType(partType);

                            //Boolean part with invalid profile is supported by IFC already, instead of T2T/X2T
                            newExt = UpdateValidExtension(newExt, FileExtension.FEIFC, ExportRemarkType.ERTUnrecognizedProfile, booleanPartType);
                            if (UnrecognizedProfileCache.ContainsKey(booleanPartType))
                                UnrecognizedProfileCache[booleanPartType] = ErrorStr;
                            else
                                UnrecognizedProfileCache.Add(booleanPartType, ErrorStr);
                        }

                        //Bent polybeam with arc point chamfer is not supported
                        if (OpPart is PolyBeam)
                        {
                            PolyBeam opPolyBeam = (PolyBeam)OpPart;
                            if (!IsPolyBeamStraight(opPolyBeam))
                            {
                                foreach (ContourPoint cPoint in opPolyBeam.Contour.ContourPoints)
                                {
                                    if (cPoint.Chamfer.Type == Chamfer.ChamferTypeEnum.CHAMFER_ARC_POINT)
                                    {
                                        // One arc-point chamfer on a bent polybeam operative part
                                        // rules out every format, so the loop stops at the first
                                        // one found.
                                        newExt = UpdateValidExtension(newExt, FileExtension.FENone, ExportRemarkType.ERTHasBentPolyBeamBoolean, partType);
                                        return FileExtension.FENone;
                                    }
                                }
                            }
                        }

                        //Get invalid boolean objects
                        ExportRemarkType objRemarkType;
                        if (!CheckTubePart(OpPart, out objRemarkType))
                        {
                            newExt = UpdateValidExtension(newExt, FileExtension.FEIFC, objRemarkType, partType);
                        }
                    }
                    else
                    {
                        //Undetermined boolean part profile is supported by IFC already, instead of T2T/X2T
                        newExt = UpdateValidExtension(newExt, FileExtension.FEIFC, ExportRemarkType.ERTHasUnknownBooleanPart, partType);
                    }
                }
                else if (!(BoolEnum.Current is Fitting) && !(BoolEnum.Current is CutPlane))
                {
                    //Undetermined boolean type is supported by IFC already, instead of T2T/X2T
                    newExt = UpdateValidExtension(newExt, FileExtension.FEIFC, ExportRemarkType.ERTHasUnknownBoolean, partType);
                }
            }
            return newExt;
        }

        //Same check as the three-argument one; also walks the booleans, and their booleans, for bent pipes
        //Other: a boolean's part is a bent pipe (polybeam that is not straight, or curved beam)
        //bentOther: the axis of mainPart passes through the arc centre, along or across the arc's normal (special position)
        //cylOther: the arc lies in any other position against the axis (general position)
        //failOther: the bent pipe has no arc point, so its shape cannot be read as an arc
        public FileExtension CheckBooleanParts(Part myPart, FileExtension oriExt, CheckedPartType partType, Part mainPart,
            ref bool Other, ref bool bentOther, ref bool cylOther, ref bool failOther)
        {
            FileExtension newExt = CheckBooleanParts(myPart, oriExt, partType);
            CheckBentPipes(myPart, mainPart, ref Other, ref bentOther, ref cylOther, ref failOther);
            return newExt;
        }

        //Recursion of the bent-pipe walk; a cycle of booleans would not end, as in CheckBooleanParts
        private void CheckBentPipes(Part myPart, Part mainPart, ref bool Other, ref bool bentOther, ref bool cylOther, ref bool failOther)
        {
            ModelObjectEnumerator BoolEnum = myPart.GetBooleans();
            while (BoolEnum.MoveNext())
            {
                BooleanPart boolPart = BoolEnum.Current as BooleanPart;
                if (boolPart == null || boolPart.OperativePart == null)
                    continue;

                Part OpPart = boolPart.OperativePart;
                bool isBentPolyBeam = OpPart is PolyBeam && !IsPolyBeamStraight(OpPart as PolyBeam);
                if (isBentPolyBeam || (OpPart is Beam && IsCurvedBeam(OpPart as Beam)))
                {
                    Other = true;
                    Point center, normal;
                    if (isBentPolyBeam && GetArc(OpPart as PolyBeam, out center, out normal))
                    {
                        if (IsSpecialPosition(mainPart, center, normal)) bentOther = true;
                        else cylOther = true;
                    }
                    else
                        failOther = true;
                }

                CheckBentPipes(OpPart, mainPart, ref Other, ref bentOther, ref cylOther, ref failOther);
            }
        }

        //Circle through the first arc point and its two neighbours: centre and unit normal of its plane
        //Returns false when there is no such arc point or the three points are in a line
        private bool GetArc(PolyBeam myPolyBeam, out Point center, out Point normal)
        {
            center = normal = null;
            ArrayList contourPts = myPolyBeam.Contour.ContourPoints;
            for (int pIdx = 1; pIdx < contourPts.Count - 1; ++pIdx)
            {
                ContourPoint arcPt = (ContourPoint)contourPts[pIdx];
                if (arcPt.Chamfer.Type != Chamfer.ChamferTypeEnum.CHAMFER_ARC_POINT)
                    continue;

                ContourPoint prevPt = (ContourPoint)contourPts[pIdx - 1];
                ContourPoint nextPt = (ContourPoint)contourPts[pIdx + 1];
                Point a = new Point(prevPt.X - nextPt.X, prevPt.Y - nextPt.Y, prevPt.Z - nextPt.Z);
                Point b = new Point(arcPt.X - nextPt.X, arcPt.Y - nextPt.Y, arcPt.Z - nextPt.Z);
                Point n = Geometry3DUtil.CrossMul(a, b);
                double nMag = Geometry3DUtil.VectorMag(n);
                if (nMag < 0.00005)
                    return false;

                //centre = next + ((|a|^2 b - |b|^2 a) x n) / (2 |n|^2)
                double aa = Geometry3DUtil.DotMul(a, a), bb = Geometry3DUtil.DotMul(b, b);
                Point c = Geometry3DUtil.CrossMul(new Point(aa * b.X - bb * a.X, aa * b.Y - bb * a.Y, aa * b.Z - bb * a.Z), n);
                double div = 2 * nMag * nMag;
                center = new Point(nextPt.X + c.X / div, nextPt.Y + c.Y / div, nextPt.Z + c.Z / div);
                normal = new Point(n.X / nMag, n.Y / nMag, n.Z / nMag);
                return true;
            }
            return false;
        }

        //Special position: the main part's axis (origin, X axis) passes through the centre and is parallel or perpendicular to the normal
        private bool IsSpecialPosition(Part mainPart, Point center, Point normal)
        {
            const double tolerance = 0.0001;
            CoordinateSystem mainCS = mainPart.GetCoordinateSystem();
            double axisLen = Geometry3DUtil.VectorMag(mainCS.AxisX);
            Point axis = new Point(mainCS.AxisX.X / axisLen, mainCS.AxisX.Y / axisLen, mainCS.AxisX.Z / axisLen);
            Point toCenter = new Point(center.X - mainCS.Origin.X, center.Y - mainCS.Origin.Y, center.Z - mainCS.Origin.Z);

            if (Geometry3DUtil.VectorMag(Geometry3DUtil.CrossMul(toCenter, axis)) > tolerance)
                return false;
            return Geometry3DUtil.VectorMag(Geometry3DUtil.CrossMul(axis, normal)) < tolerance ||
                Math.Abs(Geometry3DUtil.DotMul(axis, normal)) < tolerance;
        }

        //Check bolts to get valid extension
        private FileExtension CheckBolts(Part myPart, FileExtension oriExt, out string ErrorStr)
        {
            ErrorStr = "";
            FileExtension newExt = oriExt;

            //Loop through all attached bolts
            ModelObjectEnumerator BoltEnum = myPart.GetBolts();
            while (BoltEnum.MoveNext())
            {
                if (BoltEnum.Current != null)
                {
                    BoltGroup bGrp = BoltEnum.Current as BoltGroup;

                    string standard = "";
                    bGrp.GetReportProperty("BOLT_STANDARD", ref standard);
                    // Stud, nut and washer bolt standards are skipped and never affect the result.
                    if (standard == "STUD" || standard == "NUT" || standard == "WASHER") continue;

                    //Get other parts to bolt with
                    ArrayList extraBoltedParts = bGrp.OtherPartsToBolt;
                    // The list from OtherPartsToBolt is extended in place with both bolted ends,
                    // so the main part itself may also be in it.
                    extraBoltedParts.Add(bGrp.PartToBeBolted);
                    extraBoltedParts.Add(bGrp.PartToBoltTo);

                    //Slotted holes in any of the bolted part, check whether the coordinates and the rotation of it is the same as the part to be bolted
                    CoordinateSystem mainCS = myPart.GetCoordinateSystem(); //To avoid creating it again in a for-loop
                    // Bolted parts are only inspected when the group has slotted holes, rotated
                    // slots or that plain hole type.
                    if (bGrp.Hole1 || bGrp.Hole2 || bGrp.Hole3 || bGrp.Hole4 || bGrp.Hole5 ||
                        bGrp.RotateSlots != BoltGroup.BoltRotateSlotsEnum.ROTATE_SLOTS_PARALLEL ||
                        bGrp.PlainHoleType == BoltGroup.BoltPlainHoleTypeEnum.BOLT_PLAINHOLE_BLIND)
                    {
                        foreach (Part boltedPart in extraBoltedParts)
                        {
                            CoordinateSystem boltedCS = boltedPart.GetCoordinateSystem();
                            // A part whose origin and X/Y axes equal the main part's is skipped.
                            // The others are checked as bolted parts, with results capped at IFC
                            // or X2T.
                            if ((boltedCS.Origin != mainCS.Origin) ||
                                (boltedCS.AxisX != mainCS.AxisX) ||
                                (boltedCS.AxisY != mainCS.AxisY))
                            {
                                newExt = CheckPart(boltedPart, newExt, CheckedPartType.CPTBoltedPart);
                            }
                        }
                    }


                }
            }

            return newExt;
        }

        //Check whether part is valid, will call other functions
        //Update error strings at the same time
        public FileExtension CheckPart(Part myPart, FileExtension oriExt, CheckedPartType partType)
        {
            FileExtension newExt = oriExt;

            // Secondary parts can only push the result down to IFC or X2T. Only a problem in the
            // main part can remove every format.
            FileExtension maxExtension = FileExtension.FEIFC; //Options are IFC and X2T
            if (partType == CheckedPartType.CPTMainPart) maxExtension = FileExtension.FENone; //Options are NONE, T2T, T2F

            //Checks for contour plate
            if (partType == CheckedPartType.CPTMainPart && myPart is ContourPlate && ExportFileFormat == FileFormat.Tekla2TubesT) //Only main part can be contour plate
                newExt = UpdateValidExtension(newExt, maxExtension, ExportRemarkType.ERTContourPlate, partType);

            //Checks for beam types
            if (myPart is Beam)
            {
                //Checks for curved part
                if (IsCurvedBeam(myPart as Beam))
                    newExt = UpdateValidExtension(newExt, maxExtension, ExportRemarkType.ERTCurvedBeam, partType);
            }
            else if (myPart is ContourPlate)
            {
            }
            else if (myPart is PolyBeam)
            {
                if (!IsPolyBeamStraight(myPart as PolyBeam))
                    newExt = UpdateValidExtension(newExt, maxExtension, ExportRemarkType.ERTPolyBeam, partType);
            }
            else if (myPart is SpiralBeam)
                newExt = UpdateValidExtension(newExt, maxExtension, ExportRemarkType.ERTSpiralBeam, partType);
            else
                newExt = UpdateValidExtension(newExt, maxExtension, ExportRemarkType.ERTNotBeam, partType);


            //Checks for warping
            if (IsWarpedPart(myPart)) newExt = UpdateValidExtension(newExt, maxExtension, ExportRemarkType.ERTWarpedBeam, partType);

            //Checks for cambering
            if (HasCambering(myPart)) newExt = UpdateValidExtension(newExt, maxExtension, ExportRemarkType.ERTCamberingBeam, partType);

            //Checks for valid profiles
            string ErrorStr;
            if (!IsValidSteel(myPart, partType == CheckedPartType.CPTMainPart, out ErrorStr))
            {
                //Unrecognized profiles are supported by IFC already
                string dummy;
                // A main part whose profile is in the IFC list is capped at IFC instead of FENone.
                // Its ProfileInfo comes from the earlier format-specific check.
                if (partType == CheckedPartType.CPTMainPart && IsValidProfile(myPart, ValidIFCProfileList, out dummy))
                    newExt = UpdateValidExtension(newExt, FileExtension.FEIFC, ExportRemarkType.ERTUnrecognizedProfile, partType);
                else
                    newExt = UpdateValidExtension(newExt, maxExtension, ExportRemarkType.ERTUnrecognizedProfile, partType);

                // Only the last unrecognized profile is kept for each part type. This is the text
                // shown in the remark.
                if (UnrecognizedProfileCache.ContainsKey(partType))
                    UnrecognizedProfileCache[partType] = ErrorStr;
                else
                    UnrecognizedProfileCache.Add(partType, ErrorStr);
            }

            //Checks for booleans
            return CheckBooleanParts(myPart, newExt, partType);
        }

        //Find invalid rect/circular tubes
        //Called by CheckBooleanParts only
        private bool CheckTubePart(Part myPart, out ExportRemarkType remarkType)
        {
            remarkType = ExportRemarkType.ERTNone;
            // Non-straight polybeams and curved beams used as boolean operative parts cap the
            // result at IFC through the caller.
            if (myPart is PolyBeam && !IsPolyBeamStraight(myPart as PolyBeam))
            {
                remarkType = ExportRemarkType.ERTBooleanPolyBeam;
                return false; //Only straight lines without aliased points are recognized
            }

            if (myPart is Beam && IsCurvedBeam(myPart as Beam))
            {
                remarkType = ExportRemarkType.ERTBooleanCurvedBeam;
                return false; //Curved beam is not recognized
            }

            return true;
        }
    }
}
