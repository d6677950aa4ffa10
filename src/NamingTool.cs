/*
 * Builds export file names for Tekla parts from their PART_POS and, optionally, ASSEMBLY_POS
 * report properties, joining the two with "++". When weld info is exported, JudgeWelds builds a
 * signature for the part from its welds and boolean cuts and looks it up in the caller's
 * dictionary, which maps file names to signatures. Parts with a matching signature reuse the same
 * name. Otherwise AddSerialNumber stores the part under a new "-n" suffixed name and may rename an
 * existing key, reporting that rename through the modifyKey out parameter. Every name finally
 * passes through AdjustFileName, and GetZipDir optionally places output in per-profile subfolders.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Tekla.Structures.Model;
using Tekla.Structures.Geometry3d;

namespace TeklaForm
{
    /// <summary>
    /// 此次工具类用于获取一定的结构化命名方式
    /// </summary>
    class NamingTool
    {
        /// <summary>
        /// When true, names take the form ASSEMBLY_POS++PART_POS, and weld signatures must also
        /// share the assembly position to match.
        /// </summary>
        public bool IncludingAssemblyNum { get; set; }

        /// <summary>
        /// When true, GetFileName tells same-numbered parts apart by their welds and boolean cuts,
        /// for the extensions it accepts.
        /// </summary>
        public bool ExportingWeldInfo { get; set; }

        /// <summary>
        /// When true, GetZipDir creates and returns a subfolder named after the profile.
        /// </summary>
        public bool ClassifyingProfile { get; set; }

        public string ExportPath { get; set; }

        public NamingTool(bool includingAssemblyNum, bool exportingWeldInfo, bool classifyingProfile, string exportPath)
        {
            IncludingAssemblyNum = includingAssemblyNum;
            ExportingWeldInfo = exportingWeldInfo;
            ClassifyingProfile = classifyingProfile;
            ExportPath = exportPath;
        }

        /// <summary>
        /// Returns null for a null part. partWelds is read and may be changed by JudgeWelds, and
        /// modifyKey is ("", "") unless an existing dictionary key was renamed.
        /// </summary>
        public string GetFileName(Part selPart, Dictionary<string, List<SimpleWeld>> partWelds, FileExtension ext, out KeyValuePair<string, string> modifyKey)
        {
            modifyKey = new KeyValuePair<string, string>("", "");
            if (selPart==null)
            {
                return null;
            }

            string fileName;
            // Weld-based naming applies only to FileExtension values ordered after BitXML in the
            // enum. Other extensions get the plain position name.
            if (ExportingWeldInfo&&ext>FileExtension.BitXML)
            {
                fileName = JudgeWelds(selPart, partWelds, out modifyKey);
            }
            else
            {
                fileName = GetFileNameWithoutSerialNumber(selPart);
            }
            AdjustFileName(ref fileName);
            return fileName;
        }

        /// <summary>
        /// Plain position name with no weld comparison, so different parts with the same position
        /// get the same name.
        /// </summary>
        public string GetFileName(Part selPart)
        {
            if (selPart == null)
            {
                return null;
            }
            string fileName = GetFileNameWithoutSerialNumber(selPart);
            AdjustFileName(ref fileName);
            return fileName;
        }

        /// <summary>
        /// Both properties start as "", so a failed lookup yields an empty segment rather than
        /// null.
        /// </summary>
        private string GetFileNameWithoutSerialNumber(Part selPart)
        {
            string partPos = "";
            string assemblyPos = "";
            selPart.GetReportProperty("PART_POS", ref partPos);
            selPart.GetReportProperty("ASSEMBLY_POS", ref assemblyPos);
            if (IncludingAssemblyNum)
            {
                return assemblyPos + "++" + partPos;
            }
            else
            {
                return partPos;
            }
        }

        /// <summary>
        /// Registers info under a unique name. Example without assembly numbers: if "P1" is already
        /// a key, it is renamed to "P1-1" and modifyKey becomes ("P1","P1-1"). The loop then finds
        /// "P1-1" taken and returns "P1-2". A third distinct P1 finds "P1-1" and "P1-2" taken and
        /// gets "P1-3". Only the first P1, with no existing key, keeps the bare name.
        /// </summary>
        private string AddSerialNumber(Dictionary<string, List<SimpleWeld>> dict, string partPos, string assemblyPos, List<SimpleWeld> info, out KeyValuePair<string, string> modifyKey)
        {
            modifyKey = new KeyValuePair<string, string>("", "");
            string fileName;
            int serialNum;
            List<SimpleWeld> lsw;
            string modifiedKey;
            if (IncludingAssemblyNum)
            {
                if (dict.ContainsKey(assemblyPos+"++"+partPos))//和这个key重复了，就只是这个key重复了，所以修改这个key为assemblyPos-1++partPos-1
                {
                    lsw = dict[assemblyPos + "++" + partPos];
                    modifiedKey = assemblyPos + "-1" + "++" + partPos + "-1";
                    dict.Remove(assemblyPos + "++" + partPos);
                    dict.Add(modifiedKey, lsw);
                    modifyKey = new KeyValuePair<string, string>(assemblyPos + "++" + partPos, modifiedKey);
                }
                // Finds the smallest serial number whose suffixed key is free. The suffix is added
                // to both the assembly and part positions.
                for (serialNum = 1; dict.ContainsKey(assemblyPos+"-"+ serialNum.ToString()+ "++" + partPos + "-" + serialNum.ToString()); serialNum++) { }
                // serialNum stays 1 only when neither the bare key nor "-1" exists, that is, for
                // the first part with this position.
                if (serialNum == 1)
                {
                    fileName =assemblyPos+ "++" + partPos;
                }
                else
                {
                    fileName = assemblyPos + "-" + serialNum.ToString() + "++" + partPos + "-" + serialNum.ToString();
                }
                dict.Add(fileName, info);
                return fileName;
            }
            else
            {
                if (dict.ContainsKey(partPos))//和这个key重复了，就只是这个key重复了，所以修改这个key为partPos-1
                {
                    lsw = dict[partPos];
                    modifiedKey = partPos + "-1";
                    dict.Remove(partPos);
                    dict.Add(modifiedKey, lsw);
                    modifyKey = new KeyValuePair<string, string>(partPos, modifiedKey);
                }
                for (serialNum = 1; dict.ContainsKey(partPos + "-" + serialNum.ToString()); serialNum++) { }
                if (serialNum == 1)
                {
                    fileName = partPos ;
                }
                else
                {
                    fileName =  partPos + "-" + serialNum.ToString();
                }
                dict.Add(fileName, info);
                return fileName;
            }
        }
            /// <summary>
            /// Parts count as the same when PART_POS matches and their coordinate systems have
            /// equal origin, X axis and Y axis.
            /// </summary>
            private bool IsSamePart(Part partA, Part partB)
        {
            string partPosA = string.Empty;
            string partPosB = string.Empty;
            partA.GetReportProperty("PART_POS", ref partPosA);
            partB.GetReportProperty("PART_POS", ref partPosB);

            if (partPosA.CompareTo(partPosB) == 0)
            {
                CoordinateSystem cA = partA.GetCoordinateSystem();
                CoordinateSystem cB = partB.GetCoordinateSystem();
                if (cA.Origin == cB.Origin && cA.AxisX == cB.AxisX && cA.AxisY == cB.AxisY)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// True when the assembly's main object is a Part that passes IsSamePart against myPart.
        /// </summary>
        private bool IsMainPart(Part myPart)
        {
            ModelObject mObj = myPart.GetAssembly().GetMainPart();
            if (mObj is Part)
            {
                Part mPart = (Part)mObj;
                if (IsSamePart(mPart, myPart))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Counts how many parts in myPart's assembly carry its PART_POS, and returns true only
        /// when the count is exactly one.
        /// </summary>
        private bool IsPartOnlyInAssembly(Part myPart)
        {
            Assembly assembly = myPart.GetAssembly();
            string myPartPos = string.Empty;
            myPart.GetReportProperty("PART_POS", ref myPartPos);
            ArrayList list = assembly.GetSecondaries();
            int countNum = 0;
            foreach (Part part in list)
            {
                string partPos = string.Empty;
                part.GetReportProperty("PART_POS", ref partPos);
                if (partPos.CompareTo(myPartPos) == 0)
                {
                    countNum++;
                }
            }
            // The main part is checked separately here because the loop above covers only the
            // secondaries.
            if (assembly.GetMainPart() is Part)
            {
                Part mainPart= assembly.GetMainPart() as Part;
                string partPos = string.Empty;
                mainPart.GetReportProperty("PART_POS", ref partPos);
                if (partPos.CompareTo(myPartPos) == 0)
                {
                    countNum++;
                }
            }
            return (countNum == 1);
        }

        /// <summary>
        /// Order-independent comparison of two signatures. Empty lists never match, so a part with
        /// no welds or booleans always gets a new name from AddSerialNumber.
        /// </summary>
        private bool CompareSimpleWeldList(List<SimpleWeld> lswA, List<SimpleWeld> lswB, double tolerance, bool checkAssemblyPos)
        {
            if (lswA.Count!= lswB.Count)
            {
                return false;
            }
            // Only the first entries are checked for PartPos and AssemblyPos, because JudgeWelds
            // gives every entry in a list the same values.
            if (lswA.Count==0 || lswA[0].PartPos.CompareTo(lswB[0].PartPos)!=0)
            {
                return false;
            }
            if (checkAssemblyPos&&lswA[0].AssemblyPos.CompareTo(lswB[0].AssemblyPos) != 0)
            {
                return false;
            }
            // Each entry of lswB needs some entry of lswA within tolerance. Matching is not
            // one-to-one, so repeated entries in lswB can all match one entry of lswA.
            foreach (SimpleWeld sw in lswB)
            {
                bool found = false;
                foreach (SimpleWeld swA in lswA)
                {
                    if (sw.IsEqual(swA, tolerance))
                    {
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns an existing key whose signature matches this part, or else a newly registered
        /// serial name. Unlike AddSerialNumber's result, this name is not added to partWelds again
        /// when it matches.
        /// </summary>
        private string JudgeWelds(Part myPart, Dictionary<string, List<SimpleWeld>> partWelds, out KeyValuePair<string, string> modifyKey)
        {
            double sameWeldTol = 0.01; //判断焊缝是否足够相似的公差，默认0.01，要求两段焊缝中最大的公差很小才认为它们相似
            modifyKey = new KeyValuePair<string, string>("", "");
            string partPos = "";
            string assemblyPos = "";
            myPart.GetReportProperty("PART_POS", ref partPos);
            myPart.GetReportProperty("ASSEMBLY_POS", ref assemblyPos);
            // With assembly numbers on, a position that occurs only once in its assembly already
            // gives a unique name, so no signature is built.
            if (IncludingAssemblyNum && IsPartOnlyInAssembly(myPart))
            {
                return GetFileNameWithoutSerialNumber(myPart);
            }

            ModelObjectEnumerator welds = myPart.GetWelds();
            SimpleWeld singleWeld;
            List<SimpleWeld> sws = new List<SimpleWeld>();
            string mainOrSecondaryPartPos = "";
            BaseWeld bw;
            CoordinateSystem cs;
            while (welds.MoveNext())
            {
                bw = welds.Current as BaseWeld;
                if (bw.MainObject is Part)
                {
                    (bw.MainObject as Part).GetReportProperty("PART_POS", ref mainOrSecondaryPartPos);
                    singleWeld.MainPart = mainOrSecondaryPartPos;
                }
                else
                {
                    singleWeld.MainPart = "";
                }
                if (bw.SecondaryObject is Part)
                {
                    (bw.SecondaryObject as Part).GetReportProperty("PART_POS", ref mainOrSecondaryPartPos);
                    singleWeld.SecondaryPart = mainOrSecondaryPartPos;
                }
                else
                {
                    singleWeld.SecondaryPart = "";
                }
                // RelativeOcs is the secondary object's coordinate system expressed in the main
                // object's frame. This makes the signature independent of where the assembly sits
                // in the model.
                cs = bw.MainObject.GetCoordinateSystem();
                CoordinateSystem cs2 = bw.SecondaryObject.GetCoordinateSystem();
                singleWeld.RelativeOcs = Geometry3DUtil.CoordinateMerge(Geometry3DUtil.CoordinateInvert(cs), cs2);
                singleWeld.AssemblyPos = assemblyPos;
                singleWeld.PartPos = partPos;
                sws.Add(singleWeld);
            }

            // Boolean cuts are recorded relative to the part itself, and SecondaryPart "B" keeps
            // them from matching real welds.
            cs = Geometry3DUtil.CoordinateInvert(myPart.GetCoordinateSystem());
            ModelObjectEnumerator boolParts = myPart.GetBooleans();
            while (boolParts.MoveNext())
            {
                singleWeld.MainPart = "";
                singleWeld.SecondaryPart = "B";
                CoordinateSystem cs2 = boolParts.Current.GetCoordinateSystem();
                singleWeld.RelativeOcs = Geometry3DUtil.CoordinateMerge(cs, cs2);
                singleWeld.AssemblyPos = assemblyPos;
                singleWeld.PartPos = partPos;
                sws.Add(singleWeld);
            }

            // The first dictionary entry with a matching signature wins, so identical parts share
            // one file name.
            foreach (var value in partWelds.Keys)
            {
                List<SimpleWeld> swList = partWelds[value];
                if (CompareSimpleWeldList(swList, sws, sameWeldTol, IncludingAssemblyNum))
                {
                    return value;
                }
            }
            return AddSerialNumber(partWelds, partPos, assemblyPos, sws, out modifyKey);
        }

        /// <summary>
        /// Replaces each of the characters ? / \ : * " &gt; &lt; | with '-', making the name usable
        /// as a Windows file name. fileName must not be null.
        /// </summary>
        public static void AdjustFileName(ref string fileName)
        {
            fileName = fileName.Replace("?", "-");
            fileName = fileName.Replace("/", "-");
            fileName = fileName.Replace("\\", "-");
            fileName = fileName.Replace(":", "-");
            fileName = fileName.Replace("*", "-");
            fileName = fileName.Replace("\"", "-");
            fileName = fileName.Replace(">", "-");
            fileName = fileName.Replace("<", "-");
            fileName = fileName.Replace("|", "-");
        }

        /// <summary>
        /// saveDir is joined to the folder name as is, so it must already end with a backslash. The
        /// returned profile path ends with one.
        /// </summary>
        public string GetZipDir(string profileName, string saveDir)
        {
            if (ClassifyingProfile)
            {
                if (!Directory.Exists(saveDir + profileName))
                {
                    Directory.CreateDirectory(saveDir + profileName);
                }
                return saveDir + profileName + "\\";
            }
            else
            {
                return saveDir;
            }
        }

    }
}
