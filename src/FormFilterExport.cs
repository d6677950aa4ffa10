/*
 * Lets the user pick an output folder and export the currently selected Tekla model parts,
 * filtered by what a boolean-part check reports about each one. Every filter button runs the same
 * pipeline. First, SelectedPartsExport gathers the selection and sorts each part into one of four
 * dictionaries by the extension ExtensionSorter picks. Next, the handler keeps only the FEX2T
 * parts whose CheckBooleanParts flags match its own rule. Finally, ExportParts names and converts
 * those parts. The folder path in textBox1 is shared state read by both helper methods, so it
 * should be chosen through button1 before exporting.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Tekla.Structures.Model;
using Tekla.Structures.Model.UI;

namespace TeklaForm
{
    public partial class FormFilterExport : Form
    {
        public FormFilterExport()
        {
            // InitializeComponent builds the buttons and the text box and wires each Click event
            // to the handlers below.
            InitializeComponent();
        }
        //只导出一般位置
        private void btnOnlyNormalBent_Click(object sender, EventArgs e)
        {
            //选取、筛选构件
            Dictionary<Part, string> t2tParts = new Dictionary<Part, string>();
            // Each handler builds its own four dictionaries, so every click starts from an empty
            // set of parts.
            Dictionary<Part, string> x2tParts = new Dictionary<Part, string>();
            Dictionary<Part, string> ifcParts = new Dictionary<Part, string>();
            Dictionary<Part, string> failParts = new Dictionary<Part, string>();
            // If the folder is missing or an exception is caught inside, these dictionaries come
            // back empty or partly filled, and the loop below simply sees fewer parts.
            SelectedPartsExport(t2tParts, x2tParts, ifcParts, failParts);
            //导出
            FileExtension ext = FileExtension.FEX2T;
            ExtensionSorter sorter = new ExtensionSorter(FileFormat.Tekla2TubesT);
            bool Other, bentOther, cylOther, failOther;
            Other = bentOther = cylOther = failOther = false;
            Dictionary<Part, string> justNormalBent = new Dictionary<Part, string>();
            // Only parts that SelectExtension sorted under FEX2T are checked here.
            foreach (Part part in x2tParts.Keys)
            {
                // The four ref flags are reset before each call, so a part is judged only by what
                // its own call sets.
                Other = bentOther = cylOther = failOther = false;
                sorter.CheckBooleanParts(part, ext, CheckedPartType.CPTMainPart,
                    part, ref Other, ref bentOther, ref cylOther, ref failOther);
                // Rule for this button: a part passes when cylOther is set and bentOther is not,
                // so a part with both flags set is left out.
                if (cylOther && !bentOther)
                {
                    justNormalBent.Add(part, x2tParts[part]);
                }
            }
            //导出一般位置弯管
            ExportFileDict exportDict = new ExportFileDict();
            // exportDict starts empty apart from its title; ExportParts fills its FileDict with
            // one entry per output name.
            exportDict.AddTitleStr(LocaleStrs.SExportX2T);
            ExportParts(justNormalBent, exportDict, FileExtension.FEX2T);
        }
        /// <summary>
        /// 导出选择的零件
        /// </summary>
        /// <param name="partDict">零件list</param>
        /// <param name="fileDict">名称和位置map</param>
        /// <param name="ext">文件类型</param>
        private void ExportParts(Dictionary<Part, string> partDict, ExportFileDict fileDict, FileExtension ext)
        {
            //相贯线开洞List
            Dictionary<string, List<SimpleWeld>> weldsDictionary = new Dictionary<string, List<SimpleWeld>>();
            //构件-名称
            Dictionary<string, Part> checkPartDic = new Dictionary<string, Part>();
            foreach (Part part in partDict.Keys)
            {
                // A NamingTool is built per part with the chosen folder. weldsDictionary is
                // created once, outside the loop, and handed to every GetFileName call, so
                // whatever it records persists across parts.
                NamingTool namingTool = new NamingTool(true, true, true, textBox1.Text);
                string name = namingTool.GetFileName(part, weldsDictionary, ext, out KeyValuePair<string, string> keyName);
                // A non-empty keyName.Key means a name already recorded must now be stored under
                // keyName.Value. The entry is moved in both fileDict.FileDict and checkPartDic so
                // later lookups find it. For example, a part stored under "A" followed by a call
                // returning ("A", "B") leaves that part under "B" before the current name is
                // added.
                if (keyName.Key != "")
                {
                    if (fileDict.FileDict.ContainsKey(keyName.Key))
                    {
                        ExcelInfo value1 = fileDict.FileDict[keyName.Key];
                        fileDict.FileDict.Remove(keyName.Key);
                        fileDict.FileDict.Add(keyName.Value, value1);
                    }
                    if (checkPartDic.ContainsKey(keyName.Key))
                    {
                        Part checkPart = checkPartDic[keyName.Key];
                        checkPartDic.Remove(keyName.Key);
                        checkPartDic.Add(keyName.Value, checkPart);
                    }
                }
                // Every part is added to fileDict.FileDict under its name, but checkPartDic keeps
                // only the first part seen for each name, so parts sharing a name are converted
                // once.
                ExcelExporter.AddToDictionary(fileDict.FileDict, name, partDict[part]);
                if (!checkPartDic.ContainsKey(name))
                {
                    checkPartDic.Add(name, part);
                }
            }
            //不导出的话，记录位置信息后就结束
            if (ext == FileExtension.FENone) return;
            // Converts one part per distinct name with a fresh TeklaConvert, passing the Count of
            // that name's FileDict entry to GetFile.
            foreach (string name in checkPartDic.Keys)
            {
                TeklaConvert convert = new TeklaConvert(true, true, true, textBox1.Text, FileFormat.Tekla2TubesT);
                convert.GetFile(checkPartDic[name], name, fileDict.FileDict[name].Count, ext, out string failReason);
                // The stored description and any failure are joined with ';'. Description "x" and
                // failure "y" give "x;y"; an empty failure keeps "x"; an empty description keeps
                // "y" alone.
                if (failReason != "")
                {
                    if (fileDict.FileDict[name].Desc != "")
                    {
                        failReason = fileDict.FileDict[name].Desc + ';' + failReason;
                    }
                }
                else
                    failReason = fileDict.FileDict[name].Desc;
                ExcelExporter.ModifyDesc(fileDict.FileDict, name, failReason);
            }
        }
        /// <summary>
        /// 获取nameDict中的零件
        /// </summary>
        /// <param name="t2tParts"></param>
        /// <param name="x2tParts"></param>
        /// <param name="ifcParts"></param>
        private void SelectedPartsExport(Dictionary<Part, string> t2tParts, Dictionary<Part, string> x2tParts,
            Dictionary<Part, string> ifcParts, Dictionary<Part, string> failParts)
        {
            // A missing folder shows a message and returns before the selection is read, leaving
            // all four dictionaries empty.
            if (!System.IO.Directory.Exists(textBox1.Text))
            {
                MessageBox.Show(this, LocaleStrs.SUnexistedPathError, LocaleStrs.SHint);
                return;
            }
            try
            {
                //选取、筛选构件
                List<Part> selectedParts = new List<Part>();
                ModelObjectSelector selector = new ModelObjectSelector();
                ModelObjectEnumerator partEnum = selector.GetSelectedObjects();
                while (partEnum.MoveNext())
                {
                    // A selected component contributes its children instead of itself, a directly
                    // selected part is added as is, and any other selected object is skipped.
                    if (partEnum.Current is BaseComponent)
                    {
                        foreach (object o in partEnum.Current.GetChildren())
                            selectedParts.Add(o as Part);
                    }
                    else if (partEnum.Current is Part)
                    {
                        selectedParts.Add(partEnum.Current as Part);
                    }
                }
                partEnum = null;
                //筛选
                foreach (Part part in selectedParts)
                {
                    // A new ExtensionSorter is made per part. SelectExtension returns the
                    // extension plus a reason string, and that reason becomes the dictionary value
                    // for the part.
                    ExtensionSorter sorter = new ExtensionSorter(FileFormat.Tekla2TubesT);
                    string reason;
                    FileExtension ext = sorter.SelectExtension(part, out reason);
                    switch (ext)
                    {
                        case FileExtension.FET2T:
                            t2tParts.Add(part, reason);
                            break;
                        case FileExtension.FEX2T:
                            x2tParts.Add(part, reason);
                            break;
                        case FileExtension.FEIFC:
                            ifcParts.Add(part, reason);
                            break;
                        // FENone parts go to failParts only when non-null; extensions not listed
                        // in the switch fall to default and are not recorded.
                        case FileExtension.FENone:
                            if (part != null) failParts.Add(part, reason);
                            break;
                        default:
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // A TypeInitializationException shows a version-check message built from
                // GlobalStrs.TeklaVersion and closes the form; any other exception just shows its
                // message. Either way, the dictionaries keep whatever was added before the
                // exception, and the calling handler continues with them.
                if (ex is TypeInitializationException)
                {
                    MessageBox.Show(String.Format(LocaleStrs.SInitializeFailue, GlobalStrs.TeklaVersion) + LocaleStrs.SPleaseCheckVesion);
                    Close();
                }
                else
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }
        //包含一般位置弯管
        private void btnContainNormalBent_Click(object sender, EventArgs e)
        {
            //选取、筛选构件
            Dictionary<Part, string> t2tParts = new Dictionary<Part, string>();
            Dictionary<Part, string> x2tParts = new Dictionary<Part, string>();
            Dictionary<Part, string> ifcParts = new Dictionary<Part, string>();
            Dictionary<Part, string> failParts = new Dictionary<Part, string>();
            // Same selection pipeline as btnOnlyNormalBent_Click; only the flag test below
            // differs.
            SelectedPartsExport(t2tParts, x2tParts, ifcParts, failParts);
            //导出
            FileExtension ext = FileExtension.FEX2T;
            ExtensionSorter sorter = new ExtensionSorter(FileFormat.Tekla2TubesT);
            bool Other, bentOther, cylOther, failOther;
            Other = bentOther = cylOther = failOther = false;
            Dictionary<Part, string> containNormalBent = new Dictionary<Part, string>();
            foreach (Part part in x2tParts.Keys)
            {
                Other = bentOther = cylOther = failOther = false;
                sorter.CheckBooleanParts(part, ext, CheckedPartType.CPTMainPart,
                    part, ref Other, ref bentOther, ref cylOther, ref failOther);
                // Keeps every part with cylOther set, whether or not bentOther is also set, so its
                // result includes everything the only-normal button would export.
                if (cylOther)
                {
                    containNormalBent.Add(part, x2tParts[part]);
                }
            }
            ExportFileDict exportDict = new ExportFileDict();
            exportDict.AddTitleStr(LocaleStrs.SExportX2T);
            ExportParts(containNormalBent, exportDict, FileExtension.FEX2T);
        }
        //仅导出特殊位置弯管
        private void btnOnlySpecialBent_Click(object sender, EventArgs e)
        {
            //选取、筛选构件
            Dictionary<Part, string> t2tParts = new Dictionary<Part, string>();
            Dictionary<Part, string> x2tParts = new Dictionary<Part, string>();
            Dictionary<Part, string> ifcParts = new Dictionary<Part, string>();
            Dictionary<Part, string> failParts = new Dictionary<Part, string>();
            SelectedPartsExport(t2tParts, x2tParts, ifcParts, failParts);
            //导出
            FileExtension ext = FileExtension.FEX2T;
            ExtensionSorter sorter = new ExtensionSorter(FileFormat.Tekla2TubesT);
            bool Other, bentOther, cylOther, failOther;
            Other = bentOther = cylOther = failOther = false;
            Dictionary<Part, string> justSpecificBent = new Dictionary<Part, string>();
            foreach (Part part in x2tParts.Keys)
            {
                Other = bentOther = cylOther = failOther = false;
                sorter.CheckBooleanParts(part, ext, CheckedPartType.CPTMainPart,
                    part, ref Other, ref bentOther, ref cylOther, ref failOther);
                // Mirror of the only-normal rule: bentOther must be set and cylOther clear.
                if (bentOther && !cylOther)
                {
                    justSpecificBent.Add(part, x2tParts[part]);
                }
            }
            //导出特殊位置弯管
            ExportFileDict exportDict = new ExportFileDict();
            exportDict.AddTitleStr(LocaleStrs.SExportX2T);
            ExportParts(justSpecificBent, exportDict, FileExtension.FEX2T);
        }
        //包含特殊位置弯管
        private void btnContainSpecialBent_Click(object sender, EventArgs e)
        {
            //选取、筛选构件
            Dictionary<Part, string> t2tParts = new Dictionary<Part, string>();
            Dictionary<Part, string> x2tParts = new Dictionary<Part, string>();
            Dictionary<Part, string> ifcParts = new Dictionary<Part, string>();
            Dictionary<Part, string> failParts = new Dictionary<Part, string>();
            SelectedPartsExport(t2tParts, x2tParts, ifcParts, failParts);
            //导出
            FileExtension ext = FileExtension.FEX2T;
            ExtensionSorter sorter = new ExtensionSorter(FileFormat.Tekla2TubesT);
            bool Other, bentOther, cylOther, failOther;
            Other = bentOther = cylOther = failOther = false;
            Dictionary<Part, string> containSpecificBent = new Dictionary<Part, string>();
            foreach (Part part in x2tParts.Keys)
            {
                Other = bentOther = cylOther = failOther = false;
                sorter.CheckBooleanParts(part, ext, CheckedPartType.CPTMainPart,
                    part, ref Other, ref bentOther, ref cylOther, ref failOther);
                // Keeps any part with bentOther set, regardless of cylOther, so it includes
                // everything the only-special button would export.
                if (bentOther)
                {
                    containSpecificBent.Add(part, x2tParts[part]);
                }
            }
            //导出特殊位置弯管
            ExportFileDict exportDict = new ExportFileDict();
            exportDict.AddTitleStr(LocaleStrs.SExportX2T);
            ExportParts(containSpecificBent, exportDict, FileExtension.FEX2T);
        }
        //包含弯管
        private void btnContainBent_Click(object sender, EventArgs e)
        {
            //选取、筛选构件
            Dictionary<Part, string> t2tParts = new Dictionary<Part, string>();
            Dictionary<Part, string> x2tParts = new Dictionary<Part, string>();
            Dictionary<Part, string> ifcParts = new Dictionary<Part, string>();
            Dictionary<Part, string> failParts = new Dictionary<Part, string>();
            SelectedPartsExport(t2tParts, x2tParts, ifcParts, failParts);
            //导出
            FileExtension ext = FileExtension.FEX2T;
            ExtensionSorter sorter = new ExtensionSorter(FileFormat.Tekla2TubesT);
            bool Other, bentOther, cylOther, failOther;
            Other = bentOther = cylOther = failOther = false;
            Dictionary<Part, string> containBent = new Dictionary<Part, string>();
            foreach (Part part in x2tParts.Keys)
            {
                Other = bentOther = cylOther = failOther = false;
                sorter.CheckBooleanParts(part, ext, CheckedPartType.CPTMainPart,
                    part, ref Other, ref bentOther, ref cylOther, ref failOther);
                // This button filters on the Other flag alone, ignoring the other three.
                if (Other)
                {
                    containBent.Add(part, x2tParts[part]);
                }
            }
            //导出弯管
            ExportFileDict exportDict = new ExportFileDict();
            exportDict.AddTitleStr(LocaleStrs.SExportX2T);
            ExportParts(containBent, exportDict, FileExtension.FEX2T);
        }
        //包含支管造型
        private void btnContainSub_Click(object sender, EventArgs e)
        {
            //选取、筛选构件
            Dictionary<Part, string> t2tParts = new Dictionary<Part, string>();
            Dictionary<Part, string> x2tParts = new Dictionary<Part, string>();
            Dictionary<Part, string> ifcParts = new Dictionary<Part, string>();
            Dictionary<Part, string> failParts = new Dictionary<Part, string>();
            SelectedPartsExport(t2tParts, x2tParts, ifcParts, failParts);
            //导出
            FileExtension ext = FileExtension.FEX2T;
            ExtensionSorter sorter = new ExtensionSorter(FileFormat.Tekla2TubesT);
            bool Other, bentOther, cylOther, failOther;
            Other = bentOther = cylOther = failOther = false;
            Dictionary<Part, string> containSub = new Dictionary<Part, string>();
            foreach (Part part in x2tParts.Keys)
            {
                Other = bentOther = cylOther = failOther = false;
                sorter.CheckBooleanParts(part, ext, CheckedPartType.CPTMainPart,
                    part, ref Other, ref bentOther, ref cylOther, ref failOther);
                // This button filters on failOther alone, ignoring the other three flags.
                if (failOther)
                {
                    containSub.Add(part, x2tParts[part]);
                }
            }
            //导出支管造型
            ExportFileDict exportDict = new ExportFileDict();
            exportDict.AddTitleStr(LocaleStrs.SExportX2T);
            ExportParts(containSub, exportDict, FileExtension.FEX2T);
        }

        /// <summary>
        /// Shows a folder picker. Only on OK does the chosen path replace textBox1's text, which
        /// SelectedPartsExport checks for existence and which the naming and conversion objects
        /// receive.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog folder = new FolderBrowserDialog())
            {
                folder.Description = "请选择文件夹";
                folder.ShowNewFolderButton = true;
                //判断结果
                if (folder.ShowDialog() == DialogResult.OK)
                {
                    this.textBox1.Text = folder.SelectedPath;
                }
            }
        
        }
    }
}
