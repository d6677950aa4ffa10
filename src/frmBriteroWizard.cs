/*
 * Exports parts from the open Tekla model to files for one of two output formats, chosen by the
 * tab that is selected. The constructor checks the model connection, loads the stored format and
 * per-format settings, and lays the controls out from measured text. Export runs along one of two
 * paths. In the selection path, the current Tekla selection is split by the extension
 * ExtensionSorter picks, and ExportParts then names and converts each group. In the table path,
 * rows edited into a PartExcelInfo are cleaned, merged and matched one by one against the model.
 * Both paths write a result workbook into the output folder and put a summary into lblStatus. One
 * picture, one description label and the two group boxes are moved between the tab pages. Settings
 * are saved on Deselected and loaded on Selected, so the same controls serve both formats.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;
using System.Runtime.Remoting.Messaging;
using System.Collections.Concurrent;
using Microsoft.WindowsAPICodePack.Dialogs;
using System.Globalization;
using Tekla.Structures;
using Tekla.Structures.Catalogs;
using Tekla.Structures.Filtering;
using Tekla.Structures.Model;
using Tekla.Structures.Geometry3d;
using TSM = Tekla.Structures.Model;
using TSMUI = Tekla.Structures.Model.UI;
using TeklaForm.Properties;
using Tekla.Structures.Model.Operations;
using ICS = ICSharpCode.SharpZipLib.Zip;

namespace TeklaForm
{
    public partial class frmBriteroWizard : Form
    {
        /// <summary>
        /// Sets up the form in a fixed order. Controls must exist before anything touches them. If
        /// the model is not connected, the constructor returns early with IsActive false, and the
        /// filter tables, settings, language and layout are never loaded.
        /// </summary>
        public frmBriteroWizard()
        {
	        InitializeComponent();
	        HomeCall.CallService();
            if (!(new Model().GetConnectionStatus()))
            {
	            // GlobalStrs.TeklaVersion is only assigned further down from the running program.
	            // This message therefore shows whatever value it held before the constructor ran.
	            MessageBox.Show(string.Format(LocaleStrs.SInitializeFailue, GlobalStrs.TeklaVersion) +
		            LocaleStrs.SPleaseCheckVesion);
                IsActive = false;
                return;
            }
            IsActive = true;
            TubesTFilterInfo = new PartExcelInfo();
            FACutFilterInfo = new PartExcelInfo();
	        // From here on, the UI thread formats and parses numbers and dates with English
	        // culture rules. This covers the timestamps in the workbook names and the int.TryParse
	        // in GetCountFromString.
	        Thread.CurrentThread.CurrentCulture = new CultureInfo("en");

	        // The release date shown in lblReleaseInfo is the executable's last write time,
	        // formatted as year.month.day with dots.
	        FileInfo fileInfo=new FileInfo(Application.ExecutablePath);
	        GlobalStrs.ReleaseDate = fileInfo.LastWriteTime.ToString("yyyy.MM.dd");
            InitializeSettings();
	        LanguageHelper.LoadLanguage(this,this.GetType());
	        // Keeps the first four characters of the program version. A version of "2023.0" gives
	        // "2023" and "19.1 SR" gives "19.1". A version string shorter than four characters
	        // would make Substring throw.
	        GlobalStrs.TeklaVersion = TeklaStructuresInfo.GetCurrentProgramVersion().Substring(0, 4);
	        this.Text = "BriteroWizard " + GlobalStrs.PRODUCT_VERSION + " Tekla" + GlobalStrs.TeklaVersion;
	        lblVersionInfo.Text = String.Format(LocaleStrs.SVersionInfo, GlobalStrs.PRODUCT_VERSION);
            lblReleaseInfo.Text = String.Format(LocaleStrs.SReleaseInfo,GlobalStrs.ReleaseDate);
            // Layout runs last because AdjustFrame sizes and stacks controls from the texts just
            // assigned.
            AdjustFrame();
        }

        /// <summary>
        /// Each format keeps its own filter table, so rows edited under one tab are never used when
        /// exporting from the other. GetPartExcel picks one of the two by the selected tab.
        /// </summary>
        private PartExcelInfo TubesTFilterInfo { get; set; }
        private PartExcelInfo FACutFilterInfo { get; set; }
        /// <summary>
        /// Stays false when the model connection check fails in the constructor. In that case the
        /// rest of the form state is never initialised.
        /// </summary>
        public bool IsActive { get; set; }

        /// <summary>
        /// Saves the controls into the current tab's settings first. It then records which tab was
        /// open. InitializeSettings reopens the TubesT tab only for the exact value "TubesT" and
        /// the FACut tab for anything else.
        /// </summary>
        private void frmBriteroWizard_FormClosing(object sender, FormClosingEventArgs e)
        {
            SaveExportSettings();
            if (fullTabControlFormat.SelectedTab == tabPageFACut)
            {
                GlobalSettings.Default.ExportFormat = "FACut";

            }
            else
            {
                GlobalSettings.Default.ExportFormat = "TubesT";
            }
            GlobalSettings.Default.Save();
        }

        /// <summary>
        /// Every settings read and write goes through this method. It picks FACutSettings when the
        /// FACut page is selected and TubesTSettings otherwise, so the result depends on which page
        /// SelectedTab reports at the moment of the call.
        /// </summary>
        ApplicationSettingsBase ChooseSettings()  
        {
            if (fullTabControlFormat.SelectedTab == tabPageFACut)
            {
                return FACutSettings.Default;
            }
            else
            {
                return TubesTSettings.Default;
            }
        }

        /// <summary>
        /// Writes five values by key name, so both settings classes must define every key.
        /// ApplicationSettingsBase throws for a name it does not know. The X2T checkbox is not
        /// stored; LoadExportSettings sets it from debug mode instead.
        /// </summary>
        private void SaveExportSettings()
        {
            ApplicationSettingsBase commonSettings = ChooseSettings();
            commonSettings["OutputPath"] = txtPath.Text;
            commonSettings["IsClassifiedWithProfile"] = cbProfile.Checked;
            commonSettings["IsWeldMarked"] = cbWeld.Checked;
            commonSettings["IsFileNameWithAssembly"] = rbAssembly.Checked;
            commonSettings["IsTableFilter"] = rbPartsInTable.Checked;
            commonSettings.Save();
        }
        
        /// <summary>
        /// Restores the controls from the current tab's settings. Checking one radio button
        /// unchecks its sibling in the same group box. rbPartsInTable's CheckedChanged handler
        /// updates btnEditTable and the naming options.
        /// </summary>
        private void LoadExportSettings()
        {
            ApplicationSettingsBase commonSettings = ChooseSettings();
            txtPath.Text = (string)commonSettings["OutputPath"];
            cbProfile.Checked = (bool)commonSettings["IsClassifiedWithProfile"];
            cbWeld.Checked = (bool)commonSettings["IsWeldMarked"];
            bool IsAssembly = (bool)commonSettings["IsFileNameWithAssembly"];
            if (IsAssembly)
            {
                rbAssembly.Checked = true;
            }
            else
            {
                rbPart.Checked = true;
            }

            bool IsTableFilter = (bool)commonSettings["IsTableFilter"];
            if (IsTableFilter)
            {
                rbPartsInTable.Checked = true;
            }
            else
            {
                // When rbPartsInTable was already unchecked, checking rbSelectedParts raises no
                // CheckedChanged on it. The edit button is therefore disabled here directly.
                rbSelectedParts.Checked = true;
                btnEditTable.Enabled = false;
            }

            // Weld marking is only offered when file names include the assembly. It is forced off
            // otherwise, the same rule UpdateOutputSelections applies for selected parts.
            cbWeld.Enabled = rbAssembly.Checked;
            if (!cbWeld.Enabled)
            {
                cbWeld.Checked = false;
            }

            // Outside debug mode the X2T option is hidden and forced on. With it on, neither
            // export path downgrades an X2T result to IFC.
            if (GlobalSettings.Default.EnableDebugMode)
            {
                cbExportX2T.Visible = true;
            }
            else
            {
                cbExportX2T.Visible = false;
                cbExportX2T.Checked = true;
            }
        }

        /// <summary>
        /// Runs once from the constructor. The language is switched first so that UpdateDescription
        /// picks localised text, and then the stored format chooses the starting page.
        /// </summary>
        private void InitializeSettings()
        {
	        LocaleStrs.ChangeLanguage();
            if (GlobalSettings.Default.ExportFormat == "TubesT")
            {
                fullTabControlFormat.SelectedTab = tabPageTubesT;
                pictureBoxZenrotor.Image = Properties.Resources.imgTubesT;
                UpdateDescription();
            }
            else
            {
                fullTabControlFormat.SelectedTab = tabPageFACut;
                pictureBoxZenrotor.Image = Properties.Resources.imgFACut;
                UpdateDescription();
            }

            #region 区域位置

            // The designer places the shared controls on the TubesT page. Adding them to the
            // selected page moves them, because a WinForms control has only one parent, and this
            // covers a start on the FACut page.
            fullTabControlFormat.SelectedTab.Controls.Add(pictureBoxZenrotor);
            fullTabControlFormat.SelectedTab.Controls.Add(lblDescription);
            fullTabControlFormat.SelectedTab.Controls.Add(grpSelections);
            fullTabControlFormat.SelectedTab.Controls.Add(grpRange);

            #endregion

            // Settings load after the controls have been moved so that ChooseSettings sees the
            // page just selected.
            LoadExportSettings();
        }

        /// <summary>
        /// Returns true only for an existing directory. Null, an empty string and a path to a file
        /// all give false.
        /// </summary>
        private bool IsFolder(string path)
        {
            if (System.IO.Directory.Exists(path))
            {
                return true;
            }

            return false;
        }
        
        /// <summary>
        /// Refuses to export unless the text box names an existing folder. It then shows an
        /// exporting status and dispatches on the range radio buttons.
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            string path = txtPath.Text;
            if (!IsFolder(path))
            {
	            MessageBox.Show(this,LocaleStrs.SUnexistedPathError, LocaleStrs.SHint);
                return;
            }

            if (path == null)
            {
	            MessageBox.Show(this,LocaleStrs.SPleaseSelectedPath, LocaleStrs.SHint);
                return;
            }

	        lblStatus.ForeColor = SystemColors.ControlText;
	        lblStatus.Text = LocaleStrs.SExportingStatus;
	        lblStatus.Visible = true;
            if (rbSelectedParts.Checked)
            {
                SelectedPartsExport();
            }
            else if (rbPartsInTable.Checked)
            {
                PartsInTableExport();
            }

            // lblStatus is AutoSize with a maximum width of 240 in the designer, so a long result
            // wraps and grows the label's height. Re-running the layout moves the export button
            // and the footer below the new height.
            AdjustFrame();
        }

        /// <summary>
        /// Builds the count line and then adds at most one extra line. IFC output takes precedence
        /// over unexported features. For example, partCount 5, errorCount 1 and IFCCount 2 give the
        /// count line plus the IFC note, whatever HasUnExportFeature is.
        /// </summary>
        private string GetlblStatusHintText(bool HasUnExportFeature, int partCount, int errorCount, int IFCCount)
        {
	        string hintStr = String.Format(LocaleStrs.SExportNumberResultStatus, partCount, errorCount);
            if (IFCCount > 0)
            {
                hintStr = hintStr + "\r\n" + LocaleStrs.SResultHaveIfcFiles + LocaleStrs.SPleaseReadResult;
            }
            else if ((HasUnExportFeature))
            {
                hintStr = hintStr + "\r\n" + LocaleStrs.SResultHaveUnExportFeature + LocaleStrs.SPleaseReadResult;
            }

            return hintStr;
        }

        /// <summary>
        /// Any selected page other than the TubesT page counts as FACut.
        /// </summary>
        public FileFormat GetFormat()
        {
            if (fullTabControlFormat.SelectedTab == tabPageTubesT)
            {
                return FileFormat.Tekla2TubesT;
            }

            return FileFormat.Tekla2FACut;
        }

        /// <summary>
        /// Returns the filter table that belongs to the current format, as chosen by GetFormat.
        /// </summary>
        public PartExcelInfo GetPartExcel()
        {
            if (GetFormat() == FileFormat.Tekla2TubesT)
            {
                return TubesTFilterInfo;
            }

            return FACutFilterInfo;
        }
        
        /// <summary>
        /// Table-driven export. The table is cleaned and merged, and each remaining row is turned
        /// into a model filter. The first matching part is exported with the row's count, and each
        /// row adds one line to the result workbook.
        /// </summary>
        private void PartsInTableExport()
        {
	        string outPath = txtPath.Text;
	        PartExcelInfo partExcelInfo = GetPartExcel();
            int partCount = 0;
            int errorCount = 0;
            bool HasUnExportFeature = false;

            // Type None means the table was never filled in for this format, so there is nothing
            // to match.
            if (partExcelInfo.Type == PartInfoType.None)
            {
                MessageBox.Show(LocaleStrs.STableUneditedError,LocaleStrs.SHint);
                lblStatus.Text = LocaleStrs.STableUneditedError;
                return;
            }

            // Fully blank rows are dropped before the emptiness check. A table made only of blank
            // rows is therefore reported as unedited.
            RemoveEmpty(partExcelInfo.PartTable);
            if (partExcelInfo.PartTable.Rows.Count == 0)
            {
                MessageBox.Show(LocaleStrs.STableUneditedError, LocaleStrs.SHint);
                lblStatus.Text = LocaleStrs.STableUneditedError;
                return;
            }
            List<ExcelInfo> partInfoList = new List<ExcelInfo>();

            try
            {
                // A timestamped copy of the filter table is written before CombineSameTerms runs.
                // The copy keeps duplicate rows as they were entered, only without blank rows.
                ExcelExporter.ExportExcel(partExcelInfo.PartTable,
	                outPath + String.Format(LocaleStrs.SFilterExcelFileName,$"{DateTime.Now:yyyyMMddHHmmss}"));

                // Merges duplicate keys and sums their counts, so every remaining row stands for
                // one distinct part or assembly.
                CombineSameTerms(partExcelInfo.PartTable, partExcelInfo.Type);
                int ifcCount = 0;
                for (int i = 0; i < partExcelInfo.PartTable.Rows.Count; i++)
                {
                    string errorStr;
                    // A blank count becomes 1 with no error. An invalid count also becomes 1, but
                    // errorStr carries the error text into the row's description.
                    int count = GetCountFromString(partExcelInfo.PartTable.Rows[i][LocaleStrs.SCount] as string, out errorStr);
                    string partPos;
                    string assemblyPos;
                    // For part-number tables assemblyPos stays empty. For assembly-number tables
                    // partPos stays empty until it is read from the model below.
                    BinaryFilterExpressionCollection expressions = FiltrateParts(partExcelInfo, i, out partPos, out assemblyPos);
                    ExcelInfo errorPart = ExcelInfo.Empty();

                    // Rows whose numbers contain * or ? are not searched. They are recorded as
                    // errors with "/" in place of a file name.
                    if (HasWildCard(partPos) || HasWildCard(assemblyPos))
                    {
                        errorPart = new ExcelInfo(count, @"/", partPos, assemblyPos, LocaleStrs.SInvalidCharInNumError, FileExtension.FENone);
                        partInfoList.Add(errorPart);
                        errorCount++;
                        continue;
                    }
                    // A row that matches nothing in the model becomes an error line and adds to
                    // errorCount.
                    ModelObjectEnumerator modelObjectEnumerator = new Model().GetModelObjectSelector().GetObjectsByFilter(expressions);
                    if (modelObjectEnumerator.GetSize() == 0)
                    {
                        errorPart = new ExcelInfo(count, @"/", partPos, assemblyPos, LocaleStrs.SCannotFindPartError, FileExtension.FENone);
                        partInfoList.Add(errorPart);
                        errorCount++;
                        continue;
                    }
                    // Only the first matching object is used. The break at the end leaves the loop
                    // after one line has been added, so the row's count, not the number of
                    // matches, sets the quantity.
                    while (modelObjectEnumerator.MoveNext())
                    {
                        Part currentPart = modelObjectEnumerator.Current as Part;
                        if (partExcelInfo.Type == PartInfoType.AssemblyNum)
                        {
                            // For assembly-number rows, the main part's own PART_POS becomes the
                            // part number used in the file name and the result line.
                            currentPart.GetReportProperty("PART_POS", ref partPos);
                        }

                        string fileName;
                        // With assembly naming, the name is assembly, "++", then part, so A1 and
                        // P3 give "A1++P3". Tables with both columns get a numbered part name from
                        // AddSerialNumber. Any other case uses the part number alone.
                        if (rbAssembly.Checked)
                        {
                            fileName = assemblyPos + "++" + partPos;
                        }
                        else if (partExcelInfo.Type == PartInfoType.PartNumAndAssemblyNum)
                        {
                            fileName = AddSerialNumber(partPos, partExcelInfo.PartTable, i);
                        }
                        else
                        {
                            fileName = partPos;
                        }

                        NamingTool.AdjustFileName(ref fileName);
                        TeklaConvert teklaConvert = new TeklaConvert(rbAssembly.Checked, cbWeld.Checked, cbProfile.Checked, txtPath.Text, GetFormat());
                        ArrayList arrSelect = new ArrayList {currentPart};
                        // The Tekla UI selection is set to this part before it is converted.
                        new TSMUI.ModelObjectSelector().Select(arrSelect);
                        ExtensionSorter sorter = new ExtensionSorter(GetFormat());
                        string outputDesc;
                        // ExtensionSorter picks the output type and a description. When the X2T
                        // option is off, an X2T choice is exported as IFC instead.
                        FileExtension actualExtension = sorter.SelectExtension(currentPart, out outputDesc);
                        if (!(cbExportX2T.Checked) && actualExtension == FileExtension.FEX2T)
                        {
	                        actualExtension = FileExtension.FEIFC;
                        }
                        string convertDesc;
                        teklaConvert.GetFile(currentPart, fileName, count, actualExtension, out convertDesc);

                        // Joins the sorter's and the converter's descriptions. "a" and "b" give
                        // "a;b", an empty sorter description leaves "b", and an empty converter
                        // description keeps "a".
                        if (convertDesc != "")
                        {
                            if (outputDesc != "")
                            {
                                outputDesc = outputDesc + ";";
                            }

                            convertDesc = outputDesc + convertDesc;
                        }
                        else
                        {
                            convertDesc = outputDesc;
                        }


                        // IFC results are counted for the status hint. A T2T result that carries
                        // any description marks the export as having unexported features.
                        if (actualExtension == FileExtension.FEIFC)
                        {
	                        ifcCount++;
                        }
                        else if (actualExtension == FileExtension.FET2T && convertDesc != "")
                        {
                            HasUnExportFeature = true;
                        }
                        // A count error is put in front of the conversion notes with a semicolon,
                        // so both reach the result line.
                        if (errorStr != "")
                        {
                            errorPart = new ExcelInfo(count, fileName, partPos, assemblyPos, errorStr + @";" + convertDesc, actualExtension);
                        }
                        else
                        {
                            errorPart = new ExcelInfo(count, fileName, partPos, assemblyPos, convertDesc, actualExtension);
                        }
                        // An FENone result is listed with "/" as its file name and counted as an
                        // error. Any other result adds one to partCount, so this path counts rows,
                        // not quantities.
                        if (currentPart != null)
                        {
                            if (actualExtension == FileExtension.FENone)
                            {
                                errorPart.FileName ="/";
                                errorCount++;
                            }
                            else
                            {
                                partCount++;
                            }
                            partInfoList.Add(errorPart);
                            break;
                        }
                    }
                }

                // The result workbook goes into the output folder. Its name is a backslash,
                // "Tekla" and the version, followed by the localised timestamped name, and
                // GetFullPath normalises the joined path.
                string outExcelPath = @"\Tekla" + GlobalStrs.TeklaVersion + String.Format(LocaleStrs.SResultExcelFileName,$"{DateTime.Now:yyyyMMddHHmmss}");
                ExcelExporter.ExportExcel(partInfoList, System.IO.Path.GetFullPath(outPath + outExcelPath), partExcelInfo.Type);
                lblStatus.Text = GetlblStatusHintText(HasUnExportFeature, partCount, errorCount, ifcCount);
            }
            catch (Exception ex)
            {
				// A TypeInitializationException is reported as a failure to initialise for this
				// Tekla version, and the form closes. Any other error only shows its message in
				// red in the status label.
				lblStatus.ForeColor = Color.Red;
	            if (ex is TypeInitializationException)
	            {
		            lblStatus.Text = String.Format(LocaleStrs.SInitializeFailue, GlobalStrs.TeklaVersion);
		            MessageBox.Show(String.Format(LocaleStrs.SInitializeFailue, GlobalStrs.TeklaVersion) + LocaleStrs.SPleaseCheckVesion);
		            Close();
	            }
	            else
	            {
		            lblStatus.Text = ex.Message;
	            }
            }
        }
        
        /// <summary>
        /// Builds "object type is PART AND …" filters from one table row. Each item's operator
        /// joins it to the next item, and the last item has none. Cell values are trimmed, and a
        /// null cell becomes an empty string, which is also what the out parameters return.
        /// </summary>
        private BinaryFilterExpressionCollection FiltrateParts(PartExcelInfo partExcelInfo, int curIdx, out string partPos, out string assemblyPos)
        {
            Tekla.Structures.Filtering.Categories.ObjectFilterExpressions.Type typeFilter = new Tekla.Structures.Filtering.Categories.ObjectFilterExpressions.Type();
            NumericConstantFilterExpression numFilter = new NumericConstantFilterExpression(TeklaStructuresDatabaseTypeEnum.PART);
            BinaryFilterExpression typeExpression = new BinaryFilterExpression(typeFilter, NumericOperatorType.IS_EQUAL, numFilter);
            partPos = string.Empty;
            assemblyPos = string.Empty;
            
            BinaryFilterExpressionCollection binCollection;
            if (partExcelInfo.Type == PartInfoType.PartNum)
            {
                partPos = partExcelInfo.PartTable.Rows[curIdx][LocaleStrs.SPartNum] as string;
                partPos = (partPos ?? string.Empty).Trim();
                Tekla.Structures.Filtering.Categories.PartFilterExpressions.PositionNumber partNumFilter = new Tekla.Structures.Filtering.Categories.PartFilterExpressions.PositionNumber();
                StringConstantFilterExpression partNumValueFilter = new StringConstantFilterExpression(partPos);
                BinaryFilterExpression partNumExpression = new BinaryFilterExpression(partNumFilter, StringOperatorType.IS_EQUAL, partNumValueFilter);
                binCollection = new BinaryFilterExpressionCollection
                {
                    new BinaryFilterExpressionItem(typeExpression, BinaryFilterOperatorType.LOGICAL_AND),
                    new BinaryFilterExpressionItem(partNumExpression)
                };
            }
            else if (partExcelInfo.Type == PartInfoType.AssemblyNum)
            {
                assemblyPos = partExcelInfo.PartTable.Rows[curIdx][LocaleStrs.SAssemblyNum] as string;
                assemblyPos = (assemblyPos ?? string.Empty).Trim();
                Tekla.Structures.Filtering.Categories.AssemblyFilterExpressions.PositionNumber assemblyNumFilter = new Tekla.Structures.Filtering.Categories.AssemblyFilterExpressions.PositionNumber();
                StringConstantFilterExpression assemblyNumValueFilter = new StringConstantFilterExpression(assemblyPos);
                Tekla.Structures.Filtering.Categories.PartFilterExpressions.PrimaryPart primaryPartfilter = new Tekla.Structures.Filtering.Categories.PartFilterExpressions.PrimaryPart();
                // 主零件数目必定为1
                StringConstantFilterExpression primaryPartValueFilter = new StringConstantFilterExpression("1");
                BinaryFilterExpression assemblyNumExpression = new BinaryFilterExpression(assemblyNumFilter, StringOperatorType.IS_EQUAL, assemblyNumValueFilter);
                BinaryFilterExpression primaryPartExpression = new BinaryFilterExpression(primaryPartfilter, StringOperatorType.IS_EQUAL, primaryPartValueFilter);
                // The three conditions are joined with AND: object type, assembly position, and
                // the primary-part flag. The filter therefore matches the main part of each
                // assembly with that position.
                binCollection = new BinaryFilterExpressionCollection
                {
                    new BinaryFilterExpressionItem(typeExpression, BinaryFilterOperatorType.LOGICAL_AND),
                    new BinaryFilterExpressionItem(assemblyNumExpression, BinaryFilterOperatorType.LOGICAL_AND),
                    new BinaryFilterExpressionItem(primaryPartExpression)
                };
            }
            else if (partExcelInfo.Type == PartInfoType.PartNumAndAssemblyNum)
            {
                partPos = partExcelInfo.PartTable.Rows[curIdx][LocaleStrs.SPartNum] as string;
                partPos = (partPos ?? string.Empty).Trim();
                Tekla.Structures.Filtering.Categories.PartFilterExpressions.PositionNumber partNumFilter = new Tekla.Structures.Filtering.Categories.PartFilterExpressions.PositionNumber();
                StringConstantFilterExpression partNumValueFilter = new StringConstantFilterExpression(partPos);
                BinaryFilterExpression partNumExpression = new BinaryFilterExpression(partNumFilter, StringOperatorType.IS_EQUAL, partNumValueFilter);
                assemblyPos = partExcelInfo.PartTable.Rows[curIdx][LocaleStrs.SAssemblyNum] as string;
                assemblyPos = (assemblyPos ?? string.Empty).Trim();
                Tekla.Structures.Filtering.Categories.AssemblyFilterExpressions.PositionNumber assemblyNumFilter = new Tekla.Structures.Filtering.Categories.AssemblyFilterExpressions.PositionNumber();
                StringConstantFilterExpression assemblyNumValueFilter = new StringConstantFilterExpression(assemblyPos);
                BinaryFilterExpression assemblyNumExpression = new BinaryFilterExpression(assemblyNumFilter, StringOperatorType.IS_EQUAL, assemblyNumValueFilter);

                binCollection = new BinaryFilterExpressionCollection
                {
                    new BinaryFilterExpressionItem(typeExpression, BinaryFilterOperatorType.LOGICAL_AND),
                    new BinaryFilterExpressionItem(assemblyNumExpression, BinaryFilterOperatorType.LOGICAL_AND),
                    new BinaryFilterExpressionItem(partNumExpression)
                };
            }
            else
            {
                // Reached only for Type None, which PartsInTableExport rejects before any row is
                // filtered.
                return null;
            }

            return binCollection;
        }

        /// <summary>
        /// Numbers file names when the same part number appears on more than one row, for example
        /// under different assemblies. Rows (A1,P2), (A2,P2) and (A3,P5) give "P2-1", "P2-2" and
        /// "P5". The suffix is one more than the number of earlier rows with an identical
        /// part-number cell, compared exactly as stored.
        /// </summary>
        private string AddSerialNumber(string partPos, DataTable dt, int currentRowIdx)
        {
            int afterDuplicateCount = 0;
            int beforeDuplicateCount = 0;
            int i;
            PartExcelInfo partExcelInfo = GetPartExcel();
            for (i = 0; i < currentRowIdx; i++)
            {
                if ((partExcelInfo.PartTable.Rows[currentRowIdx][LocaleStrs.SPartNum] as string).CompareTo(partExcelInfo.PartTable.Rows[i][LocaleStrs.SPartNum] as string) == 0)
                {
                    beforeDuplicateCount++;
                }
            }
            for (i = currentRowIdx + 1; i < partExcelInfo.PartTable.Rows.Count; i++)
            {
                if ((partExcelInfo.PartTable.Rows[currentRowIdx][LocaleStrs.SPartNum] as string).CompareTo(partExcelInfo.PartTable.Rows[i][LocaleStrs.SPartNum] as string) == 0)
                {
                    afterDuplicateCount++;
                }
            }
            if (afterDuplicateCount + beforeDuplicateCount > 0)
            {
                return partPos + @"-" + (beforeDuplicateCount + 1);
            }
            else
            {
                return partPos;
            }
        }
        
        /// <summary>
        /// Checks that the table has the key columns the merge needs. The combined type passes if
        /// either column exists, and None always passes.
        /// </summary>
        private bool CheckInfoType(DataTable table, PartInfoType type)
        {
            switch (type)
            {
                case PartInfoType.AssemblyNum:
                    {
                        if (table.Columns.Contains(LocaleStrs.SAssemblyNum))
                        {
                            return true;
                        }
						return false;
					}
                case PartInfoType.PartNum:
                    {
                        if (table.Columns.Contains(LocaleStrs.SPartNum))
                        {
                            return true;
                        }
						return false;
					}
                case PartInfoType.PartNumAndAssemblyNum:
                    {
                        if (table.Columns.Contains(LocaleStrs.SAssemblyNum) || table.Columns.Contains(LocaleStrs.SPartNum))
                        {
                            return true;
                        }
						return false;
					}
                case PartInfoType.None:
                    {
                        return true;
                    }
            }

            return false;
        }

        /// <summary>
        /// Does nothing when the key columns are missing. Otherwise it merges on the assembly
        /// number, the part number, or both, according to the table type.
        /// </summary>
        private void CombineSameTerms(DataTable table, PartInfoType type)
        {
            if (!CheckInfoType(table, type))
            {
                return;
            }

            switch (type)
            {
                case PartInfoType.AssemblyNum:
                {
                    CombineRows(table, LocaleStrs.SAssemblyNum);
                    break;
                }
                case PartInfoType.PartNum:
                {
                    CombineRows(table, LocaleStrs.SPartNum);
                    break;
                }
                case PartInfoType.PartNumAndAssemblyNum:
                {
                    CombineRows(table, LocaleStrs.SAssemblyNum, LocaleStrs.SPartNum);
                    break;
                }
            }
        }

        /// <summary>
        /// 结合相同的构件名
        /// </summary>
        /// <param name="table"></param>
        /// <param name="columnName"></param>
        private void CombineRows(DataTable table, string columnName)
        {
	        for (int i = table.Rows.Count - 1; i > -1; i--)
	        {
		        for (int j = 0; j < i; j++)
		        {
			        if (String.Compare(table.Rows[i][columnName] as string, table.Rows[j][columnName] as string) == 0)
			        {
				        string errorStr1;
				        string errorStr2;
				        int temp1 = GetCountFromString(table.Rows[j][LocaleStrs.SCount] as string, out errorStr1);
				        int temp2 = GetCountFromString(table.Rows[i][LocaleStrs.SCount] as string, out errorStr2);
				        if (String.IsNullOrEmpty(errorStr1)&&String.IsNullOrEmpty(errorStr2))
				        {
					        table.Rows[j][LocaleStrs.SCount] = (temp1 + temp2).ToString();
				        }
				        else
				        {
					        table.Rows[j][LocaleStrs.SCount] = "-";
				        }
				        table.Rows.RemoveAt(i);
				        break;
			        }
		        }
	        }
        }
        
        /// <summary>
        /// Same merge as the one-column overload, but both key columns must match. String.Compare
        /// treats two null cells as equal, so rows that both leave a key blank are merged.
        /// </summary>
        private void CombineRows(DataTable table, string columnName1, string columnName2)
        {
	        for (int i = table.Rows.Count - 1; i > -1; i--)
	        {
		        for (int j = 0; j < i; j++)
		        {
			        if (String.Compare(table.Rows[i][columnName1] as string, table.Rows[j][columnName1] as string) == 0)
			        {
				        if (String.Compare(table.Rows[i][columnName2] as string, table.Rows[j][columnName2] as string) == 0)
				        {
					        string errorStr1;
					        string errorStr2;
					        int temp1 = GetCountFromString(table.Rows[j][LocaleStrs.SCount] as string, out errorStr1);
					        int temp2 = GetCountFromString(table.Rows[i][LocaleStrs.SCount] as string, out errorStr2);
					        if (String.IsNullOrEmpty(errorStr1)&&String.IsNullOrEmpty(errorStr2))
					        {
						        table.Rows[j][LocaleStrs.SCount] = (temp1 + temp2).ToString();
					        }
					        else
					        {
						        table.Rows[j][LocaleStrs.SCount] = "-";
					        }
					        table.Rows.RemoveAt(i);
					        break;
				        }
			        }
		        }
	        }
        }

        /// <summary>
        /// A row counts as empty when every cell's text is blank after trimming; a DBNull cell
        /// gives an empty string. Rows are gathered first and removed afterwards so that the scan's
        /// indices do not shift.
        /// </summary>
        protected void RemoveEmpty(DataTable dt)
        {
	        List<DataRow> removeList = new List<DataRow>();
	        for (int i = 0; i < dt.Rows.Count; i++)
	        {
		        bool rowIsNull = true;
		        for (int j = 0; j < dt.Columns.Count; j++)
		        {
			        if (!string.IsNullOrEmpty(dt.Rows[i][j].ToString().Trim()))
			        {
				        rowIsNull = false;
			        }
		        }

		        if (rowIsNull)
		        {
			        removeList.Add(dt.Rows[i]);
		        }
	        }

	        for (int i = 0; i < removeList.Count; i++)
	        {
		        dt.Rows.Remove(removeList[i]);
	        }
        }

        /// <summary>
        /// The callers pass values that FiltrateParts has already turned from null into empty
        /// strings.
        /// </summary>
        private bool HasWildCard(string str)
        {
	        if (str.Contains("*") || str.Contains("?"))
	        {
		        return true;
	        }

	        return false;
        }

        /// <summary>
        /// 验证数目的合法性
        /// </summary>
        /// <param name="countStr">数目字符串</param>
        /// <param name="errorStr">错误信息</param>
        /// <returns>合法返回大于0的数字，非法返回1</returns>
        private int GetCountFromString(string countStr, out string errorStr)
        {
	        errorStr = String.Empty;
	        if (String.IsNullOrEmpty(countStr))
	        {
		        return 1;
	        }
	        countStr = countStr.Trim();
	        if (countStr==String.Empty)
	        {
				return 1;
	        }
            int countNum;
	        if (int.TryParse(countStr, out countNum))
	        {
		        if (countNum>0)
		        {
			        return countNum;
		        }
	        }
	        errorStr = LocaleStrs.SCountError;
	        return 1;
        }

        /// <summary>
        /// Two passes over one extension group. The first pass names every part and records it in
        /// fileDict under that name, keeping the first part seen for each name. The second pass
        /// converts each distinct name once and merges the converter's notes into that name's
        /// description. Parts that share a name therefore share one output file.
        /// </summary>
        private void ExportParts(Dictionary<Part, string> partDict, ExportFileDict fileDict, FileExtension ext)
        {
	        Dictionary<string, List<SimpleWeld>> fileMarkDict = new Dictionary<string, List<SimpleWeld>>();
	        Dictionary<string, Part> convertFileDict = new Dictionary<string, Part>();
            foreach (Part part in partDict.Keys)
            {
	            NamingTool nameTool = new NamingTool(rbAssembly.Checked, cbWeld.Checked, cbProfile.Checked, txtPath.Text);
	            string fileName = nameTool.GetFileName(part,fileMarkDict, ext, out KeyValuePair<string, string> mKv);
                // When NamingTool returns a pair with a non-empty Key, entries already filed under
                // Key are moved to Value in both dictionaries. This keeps the description and the
                // part to convert under the same name.
                if (mKv.Key != "")
                {
                    #region 同名零件的处理

                    if (fileDict.FileDict.ContainsKey(mKv.Key))
                    {
                        ExcelInfo excelInfo = fileDict.FileDict[mKv.Key];
                        fileDict.FileDict.Remove(mKv.Key);
                        fileDict.FileDict.Add(mKv.Value, excelInfo);
                    }
                    if (convertFileDict.ContainsKey(mKv.Key))
                    {
                        Part convertPart = convertFileDict[mKv.Key];
                        convertFileDict.Remove(mKv.Key);
                        convertFileDict.Add(mKv.Value, convertPart);
                    }

                    #endregion
                }
                ExcelExporter.AddToDictionary(fileDict.FileDict, fileName, partDict[part]);
                // Only the first part that gets a given name is converted. Later parts with the
                // same name only add to fileDict.
                if (!convertFileDict.ContainsKey(fileName))
                {
                    convertFileDict.Add(fileName, part);
                }
            }
            
            // Failed parts are only listed. No file is produced for them.
            if (ext == FileExtension.FENone)
            {
                return;
            }

            foreach (string fileName in convertFileDict.Keys)
            {
                TeklaConvert teklaConvert = new TeklaConvert(rbAssembly.Checked, cbWeld.Checked, cbProfile.Checked, txtPath.Text, GetFormat());
                string outDesc;
                Part curPart = convertFileDict[fileName];
                ExcelInfo curExcelInfo = fileDict.FileDict[fileName];
                // The count passed to the converter comes from the name's ExcelInfo, not from the
                // part.
                teklaConvert.GetFile(curPart, fileName, curExcelInfo.Count, ext, out outDesc);
                // Merges the descriptions: an existing "x" and a new "y" give "x;y", an empty new
                // note keeps "x", and an empty existing description gives "y".
                if (outDesc != "")
                {
                    if (curExcelInfo.Desc != "")
                    {
                        outDesc = curExcelInfo.Desc + ";" + outDesc;
                    }
                }
                else
                {
                    outDesc = curExcelInfo.Desc;
                }
                ExcelExporter.ModifyDesc(fileDict.FileDict, fileName, outDesc);
            }
        }

        /// <summary>
        /// Exports the Tekla selection. It sorts parts into T2T, X2T, IFC and failed groups,
        /// exports each group through ExportParts, writes one workbook with the elapsed time, and
        /// sums the groups for the status text.
        /// </summary>
        private void SelectedPartsExport()
        {
            string outPath = txtPath.Text;
            Stopwatch sw = new Stopwatch();
			sw.Start();
            try
            {
                ExportFileDict t2tFileDict = new ExportFileDict();
                ExportFileDict x2tFileDict = new ExportFileDict();
                ExportFileDict ifcFileDict = new ExportFileDict();
                ExportFileDict failedFileDict = new ExportFileDict();

                // The first group's title depends on the format. The IFC group gets two title
                // lines.
                if (GetFormat() == FileFormat.Tekla2FACut)
                {
	                t2tFileDict.AddTitleStr(LocaleStrs.SExportT2F);
                }
                else
                {
	                t2tFileDict.AddTitleStr(LocaleStrs.SExportT2T);
                }
                x2tFileDict.AddTitleStr(LocaleStrs.SExportX2T);
                ifcFileDict.AddTitleStr(LocaleStrs.SExportIFC);
                ifcFileDict.AddTitleStr(LocaleStrs.SExportIFCNoCountInfo);
                failedFileDict.AddTitleStr(LocaleStrs.SExportFailed);

                List<Part> partList = new List<Part>();
                ModelObjectEnumerator modelObjectEnumerator = new TSMUI.ModelObjectSelector().GetSelectedObjects();
                while (modelObjectEnumerator.MoveNext())
                {
                    // A selected component contributes its children, each cast with as to Part,
                    // instead of itself.
                    if (modelObjectEnumerator.Current is BaseComponent)
                    {
                        ArrayList assemblyArray = modelObjectEnumerator.Current.GetChildren();
                        foreach (object child in assemblyArray)
                        {
                            partList.Add(child as Part);
                        }
                        continue;
                    }

                    if (modelObjectEnumerator.Current is Part)
	                {
		                partList.Add(modelObjectEnumerator.Current as Part);
	                }
	                else
	                {
		                // Selected objects that are neither components nor parts are recorded in
		                // the failure group under one key for non-part types.
		                ExcelExporter.AddToDictionary(failedFileDict.FileDict, LocaleStrs.SNonPartTypeError, LocaleStrs.SUnknownTypeError);
	                }
                }
                modelObjectEnumerator = null;

                Dictionary<Part, string> t2tDict = new Dictionary<Part, string>();
                Dictionary<Part, string> x2tDict = new Dictionary<Part, string>();
                Dictionary<Part, string> ifcDict = new Dictionary<Part, string>();
                Dictionary<Part, string> errorDict = new Dictionary<Part, string>();

                // Chooses each part's group from its extension, applying the same X2T-to-IFC
                // downgrade as the table path when the option is off.
                foreach (var part in partList)
                {
	                ExtensionSorter sorter = new ExtensionSorter(GetFormat());
	                FileExtension actualExtension = sorter.SelectExtension(part, out string outputDesc);
	                if (!(cbExportX2T.Checked) && actualExtension == FileExtension.FEX2T)
	                {
		                actualExtension = FileExtension.FEIFC;
	                }
					switch (actualExtension)
                    {
	                    case FileExtension.FET2T:
	                    {
		                    t2tDict.Add(part, outputDesc);
		                    break;
	                    }
	                    case FileExtension.FEX2T:
	                    {
		                    x2tDict.Add(part, outputDesc);
		                    break;
	                    }
	                    case FileExtension.FEIFC:
	                    {
		                    ifcDict.Add(part, outputDesc);
		                    break;
	                    }
	                    case FileExtension.FENone:
	                    {
		                    if (part != null)
		                    {
			                    errorDict.Add(part, outputDesc);
		                    }
		                    break;
	                    }
                    }
                }

                // The failed group goes through ExportParts only to be named and listed, since
                // ExportParts returns before converting FENone.
                ExportParts(t2tDict, t2tFileDict, FileExtension.FET2T);
                ExportParts(x2tDict, x2tFileDict, FileExtension.FEX2T);
                ExportParts(ifcDict, ifcFileDict, FileExtension.FEIFC);
                ExportParts(errorDict, failedFileDict, FileExtension.FENone);

                sw.Stop();
                // Elapsed seconds as a decimal. For example, 3,000,000 ticks at a frequency of
                // 10,000,000 Hz give 0.3.
                decimal costTime = (decimal)sw.ElapsedTicks / Stopwatch.Frequency;
                int partCount = 0;
                int errorCount = 0;
                bool HasUnExportFeature = false;
                string outExcelPath = @"\Tekla" + GlobalStrs.TeklaVersion + String.Format(LocaleStrs.SResultExcelFileName, $"{DateTime.Now:yyyyMMddHHmmss}");
                List<ExportFileDict> fileList = new List<ExportFileDict>()
                {
	                t2tFileDict, x2tFileDict, ifcFileDict, failedFileDict
                };
                ExcelExporter.ExportExcel(fileList, System.IO.Path.GetFullPath(outPath + outExcelPath), costTime);

                // partCount sums the quantities in the T2T, IFC and X2T groups, while errorCount
                // sums the failed group. Any T2T description flags unexported features. IFCCount
                // counts IFC file names, not quantities, so two IFC files of 3 each add 6 parts
                // and 2 files.
                foreach (string key in t2tFileDict.FileDict.Keys)
                {
	                partCount += t2tFileDict.FileDict[key].Count;
	                if (t2tFileDict.FileDict[key].Desc != "")
	                {
		                HasUnExportFeature = true;
	                }
                }

                int IFCCount = 0;
                foreach (string s in ifcFileDict.FileDict.Keys)
                {
	                partCount += ifcFileDict.FileDict[s].Count;
	                ++IFCCount;
                }

                foreach (string s in x2tFileDict.FileDict.Keys)
                {
	                partCount += x2tFileDict.FileDict[s].Count;
                }

                if (failedFileDict.FileDict.Count > 0)
                {
	                foreach (var s in failedFileDict.FileDict.Keys)
	                {
		                errorCount += failedFileDict.FileDict[s].Count;
	                }
                    
                }

                lblStatus.Text = GetlblStatusHintText(HasUnExportFeature, partCount, errorCount, IFCCount);
            }
            catch (Exception ex)
            {
	            lblStatus.ForeColor = Color.Red;
	            if (ex is TypeInitializationException)
	            {
		            lblStatus.Text = String.Format(LocaleStrs.SInitializeFailue, GlobalStrs.TeklaVersion);
					MessageBox.Show(String.Format(LocaleStrs.SInitializeFailue, GlobalStrs.TeklaVersion) + LocaleStrs.SPleaseCheckVesion);
		            Close();
	            }
	            else
	            {
		            lblStatus.Text = ex.Message;
	            }
            }

        }

        /// <summary>
        /// Opens a folder picker that starts at the current path. The text box takes whatever name
        /// the dialog returns on OK; an empty name also shows a hint.
        /// </summary>
        private void buttonPathSelect_Click(object sender, EventArgs e)
        {
	        CommonOpenFileDialog commonOpenFileDialog = new CommonOpenFileDialog();
	        commonOpenFileDialog.Title = LocaleStrs.SSelectExportPath;
	        commonOpenFileDialog.InitialDirectory = txtPath.Text;
	        commonOpenFileDialog.IsFolderPicker = true;
	        commonOpenFileDialog.RestoreDirectory = true;

	        if (commonOpenFileDialog.ShowDialog() == CommonFileDialogResult.Ok)
	        {
		        if (String.IsNullOrEmpty(commonOpenFileDialog.FileName))
		        {
			        MessageBox.Show(this, LocaleStrs.SEmptyPathHint, LocaleStrs.SHint);
		        }

		        txtPath.Text = commonOpenFileDialog.FileName;
	        }
	        commonOpenFileDialog.Dispose();
        }

        /// <summary>
        /// Opens frmPartTable modally with this form as its owner. Once it closes, the naming
        /// options are re-evaluated for whatever table type the current format now holds.
        /// </summary>
        private void buttonEditTable_Click(object sender, EventArgs e)
        {
	        frmPartTable frmPro=new frmPartTable()
	        {
		        Owner=this
	        };
	        frmPro.ShowDialog();
	        frmPro.Dispose();
	        UpdateOutputSelections();
        }

        /// <summary>
        /// CheckedChanged fires both when this button is checked and when it is unchecked. The edit
        /// button therefore always follows the table mode.
        /// </summary>
        private void rbPartsInTable_CheckedChanged(object sender, EventArgs e)
        {
	        if (rbPartsInTable.Checked)
	        {
		        btnEditTable.Enabled = true;
            }
            else
            {
                btnEditTable.Enabled = false;
            }
            UpdateOutputSelections();
        }

        /// <summary>
        /// Enables and forces the naming options to fit the export range and the table type. For
        /// selected parts both naming options stay open, with weld marking only under assembly
        /// names. A part-number table has no assembly to name, so it forces part naming with weld
        /// marking off. An assembly-number table forces assembly naming. Other table types leave
        /// everything enabled.
        /// </summary>
        private void UpdateOutputSelections()
        {
            PartExcelInfo partExcelInfo = GetPartExcel();
            if (rbSelectedParts.Checked)
            {
                cbWeld.Enabled = rbAssembly.Checked;
                if (!cbWeld.Enabled)
                {
                    cbWeld.Checked = false;
                }

                rbAssembly.Enabled = true;
                rbPart.Enabled = true;
                return;
            }
            if (partExcelInfo.Type == PartInfoType.PartNum)
            {
                cbWeld.Enabled = false;
                cbWeld.Checked = false;
                rbAssembly.Enabled = false;
                rbPart.Enabled = true;
                rbPart.Checked = true;
            }
            else if (partExcelInfo.Type == PartInfoType.AssemblyNum)
            {
                cbWeld.Enabled = true;
                rbAssembly.Enabled = true;
                rbPart.Enabled = false;
                rbAssembly.Checked = true;

            }
            else
            {
                cbWeld.Enabled = true;
                rbAssembly.Enabled = true;
                rbPart.Enabled = true;
            }
        }
        
        /// <summary>
        /// Centres ctrlAdjust vertically on ctrlRef. A reference at Top 88 with Height 17 has its
        /// centre at 96, so a control 21 high gets Top 86.
        /// </summary>
        private void AlignCenterVertical(Control ctrlRef, Control ctrlAdjust)
        {
	        int refCenterVert = ctrlRef.Top + ctrlRef.Height / 2;

	        ctrlAdjust.Top = refCenterVert - ctrlAdjust.Height / 2;
        }

        /// <summary>
        /// Stacks the controls from top to bottom, sizing each one from its measured text so that
        /// localised strings fit. Each Top is taken from the Bottom of the control above, so the
        /// order of these steps matters.
        /// </summary>
        private void AdjustFrame()
        {
	        lblDescription.Left = 20;
	        lblDescription.Top = pictureBoxZenrotor.Bottom + 15;
	        lblDescription.Width = this.Width - 40;

	        Size size;
	        size = TextRenderer.MeasureText(lblDescription.Text, lblDescription.Font);
	        // A description wider than the label gets room for two lines, and otherwise one.
	        if (size.Width > lblDescription.Width)
	        {
		        lblDescription.Height = 2 * size.Height;
	        }
	        else
	        {
		        lblDescription.Height = size.Height;
	        }

	        grpRange.Left = 15;
	        grpRange.Top = lblDescription.Bottom + 15;
	        rbPartsInTable.Left = 20;
	        rbPartsInTable.Top = 25;

	        // Text buttons are sized to their text plus 10 pixels of width and 5 of height, and
	        // the edit button is right-aligned 20 pixels inside grpRange.
	        size = TextRenderer.MeasureText(btnEditTable.Text, btnEditTable.Font);
	        size.Width += 10;
	        size.Height += 5;
	        btnEditTable.Size = size;
	        btnEditTable.Top = rbPartsInTable.Top;
	        btnEditTable.Left = grpRange.Width - 20 - btnEditTable.Width;

	        rbSelectedParts.Left = 20;
	        rbSelectedParts.Top = rbPartsInTable.Bottom + 10;

	        grpRange.Height = rbSelectedParts.Bottom + 15;

	        #region 位置自动调整

	        grpSelections.Left = 15;
	        grpSelections.Top = grpRange.Bottom + 10;

	        cbWeld.Left = 20;
	        cbWeld.Top = 25;

	        cbProfile.Left = 20;
	        cbProfile.Top = cbWeld.Bottom + 10;
	        cbExportX2T.Top = cbProfile.Top;

	        lblFileName.Left = 17;
	        lblFileName.Top = cbProfile.Bottom + 10;
	        lblFileName.Size = TextRenderer.MeasureText(lblFileName.Text, lblFileName.Font);

	        rbAssembly.Left = lblFileName.Right + 5;
	        rbAssembly.Top = lblFileName.Top - 2;
	        rbAssembly.Width = grpSelections.Width - rbAssembly.Left - 20;

	        size = TextRenderer.MeasureText(rbAssembly.Text, rbAssembly.Font);
            // The 20-pixel margins stand for the radio glyph and the right padding. When the text
            // does not fit, the button is made two lines tall, and in both cases it is centred on
            // lblFileName.
            if (size.Width + 20 + rbAssembly.Left+20> grpSelections.Width)
	        {
		        rbAssembly.Height = 2 * size.Height + 4;
		        AlignCenterVertical(lblFileName, rbAssembly);
            }
            else
            {
                rbAssembly.Height = size.Height + 4;
                AlignCenterVertical(lblFileName, rbAssembly);
            }


            rbPart.Left = rbAssembly.Left;
	        rbPart.Top = rbAssembly.Bottom + 3;
	        rbPart.Width = grpSelections.Width - rbPart.Left - 20;
            size = TextRenderer.MeasureText(rbPart.Text, rbPart.Font);
	        if (size.Width + 20 + rbPart.Left + 20 > grpSelections.Width)
	        {
		        rbPart.Height = 2 * size.Height + 4;
	        }

			lblPath.Left = 17;
	        lblPath.Top = rbPart.Bottom + 10;
	        lblPath.Size = TextRenderer.MeasureText(lblPath.Text, lblPath.Font);

	        txtPath.Left = lblPath.Right;
	        txtPath.Top = lblPath.Top - 2;
	        size = TextRenderer.MeasureText(btnPathSelect.Text, btnPathSelect.Font);
	        size.Width += 10;
	        size.Height += 5;
	        btnPathSelect.Size = size;
	        // The select button is right-aligned against grpRange's width, which the designer sets
	        // to 290 for both group boxes. The path box then fills the gap up to 5 pixels before
	        // the button.
	        btnPathSelect.Left = grpRange.Width - 5 - btnPathSelect.Width;
	        btnPathSelect.Top = lblPath.Top - 2;
	        txtPath.Width = btnPathSelect.Left - txtPath.Left - 5;
	        grpSelections.Height = txtPath.Bottom + 15;
	        
	        // The tab control ends 15 pixels below grpSelections plus another 25 pixels.
	        fullTabControlFormat.Height = grpSelections.Bottom + 15 + 25;

	        lblStatusCaption.Left = 20;
	        lblStatusCaption.Top = fullTabControlFormat.Bottom + 10;
	        lblStatus.Left = lblStatusCaption.Right + 5;
	        lblStatus.Top = lblStatusCaption.Top;
	        lblStatus.Width = this.Width - 20 - lblStatus.Left;

	        btnExport.Top = lblStatus.Bottom + 10;
	        lblVersionInfo.Top = btnExport.Bottom + 15;

            lblReleaseInfo.Top = lblVersionInfo.Bottom;
            pictureBox1.Top = lblVersionInfo.Bottom;
            #endregion

	        // Both footer labels are sized to their text. The version label is centred on the
	        // form's outer width.
	        lblVersionInfo.Size = TextRenderer.MeasureText(lblVersionInfo.Text, lblVersionInfo.Font);
            lblReleaseInfo.Size = TextRenderer.MeasureText(lblReleaseInfo.Text, lblReleaseInfo.Font);
            lblVersionInfo.Left = (this.Width - lblVersionInfo.Width) / 2;

            // The info icon is a square as tall as the release label, and the label and icon are
            // centred together. With Width 330, a label 188 wide and an icon 17 wide give Left
            // (330-188-17)/2 = 62 and put the icon at 250.
            pictureBox1.Width = lblReleaseInfo.Height;
            lblReleaseInfo.Left = (this.Width - lblReleaseInfo.Width - pictureBox1.Width) / 2;
            pictureBox1.Left = lblReleaseInfo.Left + lblReleaseInfo.Width;
            pictureBox1.Size = new Size(lblReleaseInfo.Height, lblReleaseInfo.Height);
            // The form's height is fitted to the lowest footer control plus a fixed margin.
            this.Height = lblReleaseInfo.Bottom + 15 + 40;
        }

        /// <summary>
        /// Chooses the localised description by the selected page; any page other than FACut shows
        /// the TubesT text.
        /// </summary>
        private void UpdateDescription()
        {
            if (fullTabControlFormat.SelectedTab == tabPageFACut)
            {
                lblDescription.Text = LocaleStrs.SFACutDescription;
            }
            else
            {
                lblDescription.Text = LocaleStrs.STubesTDescription;
            }
        }

        /// <summary>
        /// Does nothing when the requested language is already the stored default. Otherwise it
        /// switches and reloads the resources, clears the status, rebuilds the formatted footer
        /// texts and the description, and lays everything out again for the new text lengths.
        /// </summary>
        private void SetLanguage(string newLanguage)
        {
	        if (newLanguage.CompareTo(GlobalSettings.Default.DefaultLanguage) == 0)
	        {
		        return;
	        }

	        LanguageHelper.SetDefaultLanguage(newLanguage);
	        LanguageHelper.LoadLanguage(this, this.GetType());
            lblStatus.Text = "";
	        lblVersionInfo.Text = String.Format(LocaleStrs.SVersionInfo, GlobalStrs.PRODUCT_VERSION);
	        lblReleaseInfo.Text = String.Format(LocaleStrs.SReleaseInfo,GlobalStrs.ReleaseDate);
            UpdateDescription();
            AdjustFrame();
        }

        private void englishToolStripMenuItem_Click(object sender, EventArgs e)
        {
	        SetLanguage("en-US");
        }

        private void sChineseToolStripMenuItem_Click(object sender, EventArgs e)
        {
	        SetLanguage("zh-CN");
        }

        /// <summary>
        /// Moves the shared picture, description and group boxes onto the page just selected,
        /// setting the matching banner image. It then loads that format's settings and redoes the
        /// layout.
        /// </summary>
        private void fullTabControlFormat_Selected(object sender, TabControlEventArgs e)
        {
            if (e.TabPage == tabPageTubesT)
            {
                tabPageTubesT.Controls.Add(pictureBoxZenrotor);
                pictureBoxZenrotor.Image = Properties.Resources.imgTubesT;
                tabPageTubesT.Controls.Add(lblDescription);
                tabPageTubesT.Controls.Add(grpSelections);
                tabPageTubesT.Controls.Add(grpRange);
                UpdateDescription();
            }
            else if (e.TabPage == tabPageFACut)
            {
                tabPageFACut.Controls.Add(pictureBoxZenrotor);
                pictureBoxZenrotor.Image = Properties.Resources.imgFACut;
                tabPageFACut.Controls.Add(lblDescription);
                tabPageFACut.Controls.Add(grpSelections);
                tabPageFACut.Controls.Add(grpRange);
                UpdateDescription();
            }

            LoadExportSettings();
            AdjustFrame();
        }

        /// <summary>
        /// Stores the controls' values into the settings of the page being left, before Selected
        /// loads the next page's settings into the same controls.
        /// </summary>
        private void fullTabControlFormat_Deselected(object sender, TabControlEventArgs e)
        {
            SaveExportSettings();
        }

        /// <summary>
        /// Shows the supported-version list in the SupportVersion tooltip next to the icon for 2500
        /// milliseconds.
        /// </summary>
        private void pictureBox1_MouseEnter(object sender, EventArgs e)
        {
	        SupportVersion.Show(
		        "[19.0]，[19.1]，[21.0]，[21.1]，[2020]，[2022]，[2023]，[2024]，[2025]",
		        pictureBox1, 2500);
        }

        /// <summary>
        /// Clicking either naming option re-applies the enable and force rules in
        /// UpdateOutputSelections.
        /// </summary>
        private void rbAssembly_Click(object sender, EventArgs e)
        {
	        UpdateOutputSelections();
        }

        private void rbPart_Click(object sender, EventArgs e)
        {
	        UpdateOutputSelections();
        }
    }
}
