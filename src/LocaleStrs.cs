/*
 * Holds every user-facing message as a public static string, initialised with Chinese text so each
 * value is usable before any language switch. ChangeLanguage replaces them from an embedded
 * resource set chosen by the DefaultLanguage setting, so readers of these fields see whichever
 * language was loaded last. Many entries are composite-format templates with {0} or {1}
 * placeholders, and several are fragments that only read correctly when joined to other text.
 */
using System.Resources;

namespace TeklaForm
{
    public static class LocaleStrs
    {
        /// <summary>
        /// This only has an effect if it runs before the fields are read. It reassigns each field
        /// from the resource entry that has the same name as the field.
        /// </summary>
        public static void ChangeLanguage()
        {
            // The setting value becomes the suffix of the resource base name, so a value of en
            // selects TeklaForm.LocaleStrs-en from this assembly.
            string localeStr = Properties.GlobalSettings.Default.DefaultLanguage;
            // The constructor does not load anything yet. If no resource set with this base name
            // is embedded, the first GetString below throws MissingManifestResourceException
            // before any assignment, so every field keeps its previous text.
            ResourceManager locale_str_mgr = new ResourceManager("TeklaForm.LocaleStrs-" + localeStr, (typeof(LocaleStrs).Assembly));

            // Each key is the field's own name. A key missing from the resource set makes
            // GetString return null, and that null replaces the field's current text.
            SHint = locale_str_mgr.GetString("SHint");
            SVersionInfo = locale_str_mgr.GetString("SVersionInfo");
            SReleaseInfo = locale_str_mgr.GetString("SReleaseInfo");
            // These two keys are looked up with exactly these spellings, so the resource entries
            // must use the same spellings.
            SInitializeFailue = locale_str_mgr.GetString("SInitializeFailue");
            SPleaseCheckVesion = locale_str_mgr.GetString("SPleaseCheckVesion");

            SEmptyPathHint = locale_str_mgr.GetString("SEmptyPathHint");
            SSelectExportPath = locale_str_mgr.GetString("SSelectExportPath");

            SPleaseSelectedPath = locale_str_mgr.GetString("SPleaseSelectedPath");
            SUnexistedPathError = locale_str_mgr.GetString("SUnexistedPathError");
            STableUneditedError = locale_str_mgr.GetString("STableUneditedError");


            // If these are formatted with two arguments, a translation without {1} silently drops
            // the failure count, and one that uses {2} throws FormatException.
            SExportingStatus = locale_str_mgr.GetString("SExportingStatus");
            SExportKindResultStatus = locale_str_mgr.GetString("SExportKindResultStatus");
            SExportNumberResultStatus = locale_str_mgr.GetString("SExportNumberResultStatus");

            SFilterExcelFileName = locale_str_mgr.GetString("SFilterExcelFileName");
            SResultExcelFileName = locale_str_mgr.GetString("SResultExcelFileName");

            SInvalidCharInNumError = locale_str_mgr.GetString("SInvalidCharInNumError");
            SNonPartTypeError = locale_str_mgr.GetString("SNonPartTypeError");
            SUnknownTypeError = locale_str_mgr.GetString("SUnknownTypeError");
            SCountError = locale_str_mgr.GetString("SCountError");
            SCannotFindPartError = locale_str_mgr.GetString("SCannotFindPartError");
            SWeldPartCheckExcelHint = locale_str_mgr.GetString("SWeldPartCheckExcelHint");

            SWeldPartCheckFormHint = locale_str_mgr.GetString("SWeldPartCheckFormHint");

            SPartNum = locale_str_mgr.GetString("SPartNum");
            SAssemblyNum = locale_str_mgr.GetString("SAssemblyNum");

            SCount = locale_str_mgr.GetString("SCount");
            SIgnoreDataOutOfRange = locale_str_mgr.GetString("SIgnoreDataOutOfRange");
            SExportTime = locale_str_mgr.GetString("SExportTime");
            SDescInfo = locale_str_mgr.GetString("SDescInfo");
            SFileName = locale_str_mgr.GetString("SFileName");

            SBooleanAddError = locale_str_mgr.GetString("SBooleanAddError");
            SUnknownBooleanPartError = locale_str_mgr.GetString("SUnknownBooleanPartError");
            SUnknownBooleanError = locale_str_mgr.GetString("SUnknownBooleanError");
            SWeldPart = locale_str_mgr.GetString("SWeldPart");
            SPartToBolt = locale_str_mgr.GetString("SPartToBolt");
            SWeldPartCrossError = locale_str_mgr.GetString("SWeldPartCrossError");
            SCurvedBeamInWeldPartsError = locale_str_mgr.GetString("SCurvedBeamInWeldPartsError");
            SBooleanPartCrossError = locale_str_mgr.GetString("SBooleanPartCrossError");
            SPartToBoltCrossError = locale_str_mgr.GetString("SPartToBoltCrossError");
            SCurvedBeam = locale_str_mgr.GetString("SCurvedBeam");
            SPolyBeam = locale_str_mgr.GetString("SPolyBeam");
            SSpiralBeam = locale_str_mgr.GetString("SSpiralBeam");
            SContourPlate = locale_str_mgr.GetString("SContourPlate");
            SHasPolyBeam = locale_str_mgr.GetString("SHasPolyBeam");
            SHasSpiralBeam = locale_str_mgr.GetString("SHasSpiralBeam");
            SHasUnknownType = locale_str_mgr.GetString("SHasUnknownType");
            SUnknownCrossTypeError = locale_str_mgr.GetString("SUnknownCrossTypeError");
            SNonBeamPartSelectedError = locale_str_mgr.GetString("SNonBeamPartSelectedError");
            SCrossTypeAndName = locale_str_mgr.GetString("SCrossTypeAndName");


            STubesTDescription = locale_str_mgr.GetString("STubesTDescription");
            SFACutDescription = locale_str_mgr.GetString("SFACutDescription");


            SBooleanHasFitting = locale_str_mgr.GetString("SBooleanHasFitting");
            SBlindHoleTypeError = locale_str_mgr.GetString("SBlindHoleTypeError");
            SSlotOffsetError = locale_str_mgr.GetString("SSlotOffsetError");
            STappedHoleTypeError = locale_str_mgr.GetString("STappedHoleTypeError");
            SExportIFCNoCountInfo = locale_str_mgr.GetString("SExportIFCNoCountInfo");
            SBooleanHasBoolPart = locale_str_mgr.GetString("SBooleanHasBoolPart");
            SWarpedBeamError = locale_str_mgr.GetString("SWarpedBeamError");

            SCamberingBeamError = locale_str_mgr.GetString("SCamberingBeamError");

            SAssemblyPartMissingHint = locale_str_mgr.GetString("SAssemblyPartMissingHint");
            SShorteningBeamHint = locale_str_mgr.GetString("SShorteningBeamHint");

            SUnsupportedPartType = locale_str_mgr.GetString("SUnsupportedPartType");
            SUnsupportedFeatureType = locale_str_mgr.GetString("SUnsupportedFeatureType");

            SExportIFC = locale_str_mgr.GetString("SExportIFC");
            SExportT2T = locale_str_mgr.GetString("SExportT2T");

            SExportFailed = locale_str_mgr.GetString("SExportFailed");

            SPleaseReadResult = locale_str_mgr.GetString("SPleaseReadResult");
            SResultHaveIfcFiles = locale_str_mgr.GetString("SResultHaveIfcFiles");
            SResultHaveUnExportFeature = locale_str_mgr.GetString("SResultHaveUnExportFeature");

            SExtraLengthHint = locale_str_mgr.GetString("SExtraLengthHint");
            SBentPolyBeamError = locale_str_mgr.GetString("SBentPolyBeamError");
            SBooleanBentPolyBeamError = locale_str_mgr.GetString("SBooleanBentPolyBeamError");

            STappedHoleType = locale_str_mgr.GetString("STappedHoleType");
            SBlindHoleType = locale_str_mgr.GetString("SBlindHoleType");
            SSlotOffset = locale_str_mgr.GetString("SSlotOffset");

            SExportX2T = locale_str_mgr.GetString("SExportX2T");

            SMainPart = locale_str_mgr.GetString("SMainPart");
            STekla19NoOutIFC = locale_str_mgr.GetString("STekla19NoOutIFC");
            SCannotExportFile = locale_str_mgr.GetString("SCannotExportFile");
            SBoltedPart = locale_str_mgr.GetString("SBoltedPart");
            SPartInAssembly = locale_str_mgr.GetString("SPartInAssembly");
            SBooleanOfMainPart = locale_str_mgr.GetString("SBooleanOfMainPart");
            SBooleanOfBoltedPart = locale_str_mgr.GetString("SBooleanOfBoltedPart");
            SBooleanOfPartInAssembly = locale_str_mgr.GetString("SBooleanOfPartInAssembly");

            SUpdateToExportIFC = locale_str_mgr.GetString("SUpdateToExportIFC");
            SExportT2F = locale_str_mgr.GetString("SExportT2F");
            SUpdateToExportIFCDesc = locale_str_mgr.GetString("SUpdateToExportIFCDesc");
            // This is the last assignment. Any field added to the class needs its own line in this
            // method, or it stays in the default language after a switch.
            SExtType = locale_str_mgr.GetString("SExtType");
        }
        public static string SHint = "提示";
        /// <summary>
        /// Template with a single {0} placed after the product title.
        /// </summary>
        public static string SVersionInfo = "柏楚CypWizard {0}";
        /// <summary>
        /// Both the release-date text and the version list are introduced by a full-width colon;
        /// the date goes in {0}, and text appended after the final colon completes the sentence.
        /// </summary>
        public static string SReleaseInfo = "发布日期：{0}，支持版本：";
        /// <summary>
        /// The single {0} sits directly after the Tekla Structure name inside the
        /// connection-failure message.
        /// </summary>
        public static string SInitializeFailue = "连接到Tekla Structure{0}失败！";
        public static string SPleaseCheckVesion = "请检查Tekla版本";

        public static string SEmptyPathHint = "选择路径不能为空";
        public static string SSelectExportPath = "请选择导出路径：";

        public static string SPleaseSelectedPath = "请先选择导出路径！";
        public static string SUnexistedPathError = "路径不存在，请重新输入路径！";
        public static string STableUneditedError = "未编辑表格！";


        public static string SExportingStatus = "导出中……";
        /// <summary>
        /// {0} counts successes and {1} counts failures. This line counts by kind and the next
        /// counts by item.
        /// </summary>
        public static string SExportKindResultStatus = "导出完成，导出成功{0}种，导出失败{1}种";
        public static string SExportNumberResultStatus = "导出完成，导出成功{0}个，导出失败{1}个";



        /// <summary>
        /// The name starts with a backslash, so appending it straight to a folder path puts the
        /// workbook inside that folder. {0} fills the part of the name before .xlsx.
        /// </summary>
        public static string SFilterExcelFileName = @"\筛选表格-{0}.xlsx";
        /// <summary>
        /// Unlike the filter name, this one has no leading separator, so the path it is joined to
        /// has to supply one.
        /// </summary>
        public static string SResultExcelFileName = @"导出结果-{0}.xlsx";


        public static string SInvalidCharInNumError = "编号含非法字符";
        public static string SNonPartTypeError = "非零件类型";
        public static string SUnknownTypeError = "不支持导出非零件类型的实体";
        /// <summary>
        /// The two trailing spaces are part of the value and appear wherever it is concatenated.
        /// </summary>
        public static string SCountError = "数量设置异常  ";
        public static string SCannotFindPartError = "未找到对应零件";
        public static string STubesTDescription = "一键导出支持柏楚TubesT套料软件的零件格式。";
        public static string SFACutDescription = "一键导出支持柏楚FACut坡口切割软件的零件格式。";
        public static string SExportIFCNoCountInfo = "IFC文件无法携带数量信息，请在TubesT里手动设置数量";

        public static string SPartNum = "零件编号";
        public static string SAssemblyNum = "构件编号";

        public static string SCount = "数量";
        public static string SIgnoreDataOutOfRange = "粘贴列数过多，超出范围的列数据将被省略！";
        public static string SExportTime = "导出零件总用时";
        public static string SDescInfo = "其他信息";
        public static string SFileName = "文件名称";
        public static string SWeldPartCheckExcelHint = "导出零件会丢失“焊接准备件”特征，请在导入时检查零件形状";
        public static string SWeldPartCheckFormHint = "Tekla21.0及以下的版本导出零件时会丢失“焊接准备件”特征，请升级Tekla版本";
        /// <summary>
        /// {0} takes a name. This line and the next two say the object was produced by a merge, has
        /// an unrecognised part cut, or has an unrecognised edit.
        /// </summary>
        public static string SBooleanAddError = "{0}是经过合并产生的";
        public static string SUnknownBooleanPartError = "{0}含有未识别的零件切割";
        public static string SUnknownBooleanError = "{0}含有未识别的编辑操作";
        public static string SWeldPart = "焊接零件";
        public static string SPartToBolt = "螺栓连接零件";
        /// <summary>
        /// Like SCountError, this ends with a space, so appended detail stays separated from it.
        /// </summary>
        public static string SWeldPartCrossError = "焊接零件中，含有无法识别的截面类型 ";
        public static string SCurvedBeamInWeldPartsError = "焊接零件中存在曲梁";
        public static string SBooleanPartCrossError = "零件存在无法识别截面的零件切割";
        public static string SPartToBoltCrossError = "零件存在无法识别的螺栓连接件，可能导致螺栓孔形状识别错误，不支持导出";
        public static string SCurvedBeam = "曲梁";
        public static string SPolyBeam = "折梁";
        public static string SSpiralBeam = "螺旋梁";
        public static string SContourPlate = "压型板";
        /// <summary>
        /// These three begin with 中 ("in"), so they read as suffixes. Placed after the name of a
        /// containing object, they say it holds a polybeam, a spiral beam or an unrecognised type
        /// that cannot be exported.
        /// </summary>
        public static string SHasPolyBeam = "中存在折梁，不支持导出";
        public static string SHasSpiralBeam = "中存在螺旋梁，不支持导出";
        public static string SHasUnknownType = "中存在未识别类型，不支持导出";
        public static string SUnknownCrossTypeError = "{0}的截面类型无法识别";
        public static string SNonBeamPartSelectedError = "{0}不是梁或柱";
        /// <summary>
        /// Two placeholders: {0} receives the cross-section type and {1} the name.
        /// </summary>
        public static string SCrossTypeAndName = "截面类型：{0}, 名称：{1}";



        public static string SBooleanHasFitting = "{0}含有经过接合的切割";
        public static string SBooleanHasBoolPart = "{0}含有被切割过的切割";

        public static string SBlindHoleTypeError = "零件含类型为盲孔的螺栓孔";
        public static string SSlotOffsetError = "零件含槽孔偏移的螺栓孔，非ifc文件不支持导出";
        public static string STappedHoleTypeError = "零件含内螺纹类型的螺栓孔";


        public static string SWarpedBeamError = "{0}含扭曲变形";

        public static string SCamberingBeamError = "{0}含起拱变形";

        public static string SShorteningBeamHint = "零件存在减短属性，请注意导入套料软件后零件长度是否正确";
        public static string SAssemblyPartMissingHint = "存在未导出的焊接打标位置";

        /// <summary>
        /// This reads "{0} is {1}". SUnsupportedFeatureType below puts its single argument into
        /// "part features contain {0}".
        /// </summary>
        public static string SUnsupportedPartType = "{0}为{1}";
        public static string SUnsupportedFeatureType = "零件特征中含有{0}";

        /// <summary>
        /// Prefix labels that end in a full-width colon. The four format labels and the failure
        /// label all share this shape.
        /// </summary>
        public static string SExportIFC = "导出ifc：";
        public static string SExportT2T = "导出t2t：";
        public static string SExportT2F = "导出t2f：";
        public static string SExportX2T = "导出x2t：";
        public static string SExportFailed = "导出失败：";

        /// <summary>
        /// Begins with a full-width comma, so it continues a preceding sentence and sends the
        /// reader to the result file.
        /// </summary>
        public static string SPleaseReadResult = "，详情请查看导出结果文件";
        public static string SResultHaveIfcFiles = "导出文件含IFC";
        public static string SResultHaveUnExportFeature = "部分零件导出时有未读取属性";

        public static string SExtraLengthHint = "零件存在含有附加长度属性的螺栓孔，请注意导入套料软件后螺栓孔形状是否正确";
        public static string SBentPolyBeamError = "零件为弯管折梁";
        public static string SBooleanBentPolyBeamError = "零件切割中存在弯管折梁";

        public static string STappedHoleType = "内螺纹类型的螺栓孔";
        public static string SBlindHoleType = "盲孔类型的螺栓孔";
        public static string SSlotOffset = "含槽孔偏移的长孔螺栓孔";


        public static string STekla19NoOutIFC = "该Tekla版本不支持导出IFC格式，请升级版本导出";

        /// <summary>
        /// Begins with a full-width full stop that closes the previous sentence, followed by
        /// "cannot export {0}".
        /// </summary>
        public static string SCannotExportFile = "。不支持导出{0}";
        /// <summary>
        /// Names for where a problem was found: the part itself, a bolted part, a part in the same
        /// assembly, and the part cuts belonging to each of these.
        /// </summary>
        public static string SMainPart = "零件";
        public static string SBoltedPart = "螺栓连接件";
        public static string SPartInAssembly = "同构件零件";
        public static string SBooleanOfMainPart = "零件切割";
        public static string SBooleanOfBoltedPart = "螺栓连接件的零件切割";
        public static string SBooleanOfPartInAssembly = "同构件零件的零件切割";


        /// <summary>
        /// A heading with a colon for a list of parts that could be exported as IFC after an
        /// upgrade. The Desc entry states the same thing as a short phrase.
        /// </summary>
        public static string SUpdateToExportIFC = "以下零件升级版本后可以导出为IFC：";
        public static string SUpdateToExportIFCDesc = "升级版本后可以导出为IFC";
        public static string SExtType = "文件类型";


    }
}
