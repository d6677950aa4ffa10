/*
 * Builds Excel workbooks through COM interop from three kinds of input: a list of ExcelInfo
 * records, a DataTable, or a list of ExportFileDict groups that pair title lines with per-file
 * counts. AddToDictionary and ModifyDesc maintain the name-keyed ExcelInfo dictionaries that
 * ExportFileDict holds, and GetExtTypeStr turns an extension flag into a cell label. Every
 * ExportExcel overload follows the same sequence. It starts a hidden Excel instance, fills the
 * first worksheet from row 1 using 1-based cell indices, touches the target path with a
 * FileStream, saves a copy there, closes and quits. The two list-based overloads then open the
 * saved file.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Excel = Microsoft.Office.Interop.Excel;
using Missing = System.Reflection.Missing;
using System.Data;
using System.Runtime.InteropServices;

namespace TeklaForm
{
    /// <summary>
    /// ExcelInfo is a value type, so a copy taken from a dictionary or list must be written back
    /// for a change to last; AddToDictionary and ModifyDesc both do this.
    /// </summary>
    public struct ExcelInfo
    {
        /// <summary>
        /// 数量
        /// </summary>
        public int Count;
        public string FileName;
        /// <summary>
        /// 零件号
        /// </summary>
        public string PartNum;
        public string AssemblyNum;
        public string Desc;
        public FileExtension PartExt;
        public ExcelInfo(int count, string fileName, string partNum, string assemblyNum, string desc, FileExtension partExt)
        {
            Count = count; FileName = fileName; PartNum = partNum; AssemblyNum = assemblyNum; Desc = desc; PartExt = partExt;
        }
        /// <summary>
        /// With default(ExcelInfo) the string fields are null; this gives empty strings and FENone
        /// instead, so callers can read every field without null checks.
        /// </summary>
        public static ExcelInfo Empty()
        {
            return new ExcelInfo()
            {
                Count = 0,
                PartNum = string.Empty,
                AssemblyNum = string.Empty,
                Desc = string.Empty,
                FileName = string.Empty,
                PartExt = FileExtension.FENone,
            };
        }
    }
    /// <summary>
    /// 文件名和其中的构件信息
    /// </summary>
    public class ExportFileDict
    {
        /// <summary>
        /// These lines are written one per row in column 1, above this group's file rows, by the
        /// runTime overload of ExportExcel.
        /// </summary>
        public List<string> TitleStrs { get; }
        //文件名和构件类型
        public Dictionary<string, ExcelInfo> FileDict { get; }
        public ExportFileDict()
        {
            TitleStrs = new List<string>();
            FileDict = new Dictionary<string, ExcelInfo>();
        }
        /// <summary>
        /// Dictionary.Add throws ArgumentException if fileName is already present; merging repeated
        /// names by counting is done by AddToDictionary instead.
        /// </summary>
        public void AddFile(string fileName, ExcelInfo excelInfo)
        {
            FileDict.Add(fileName, excelInfo);
        }
        /// <summary>
        /// Removing a name that is not present does nothing.
        /// </summary>
        public void RemoveFile(string fileName)
        {
            FileDict.Remove(fileName);
        }
        public void AddTitleStr(string titleStr)
        {
            TitleStrs.Add(titleStr);
        }
    }
    public static class ExcelExporter
    {
        /// <summary>
        /// 导出内容前的操作
        /// </summary>
        /// <param name="workSheet"></param>
        /// <param name="row"></param>
        private static void SetHintAtStart(Excel.Worksheet workSheet, ref int row)
        {
        }

        /// <summary>
        /// 向字典中追加方法
        /// </summary>
        /// <param name="dict"></param>
        /// <param name="key"></param>
        public static void AddToDictionary(Dictionary<string, ExcelInfo> dict, string key, string desc)
        {
            // A repeated key only counts up and keeps its first description; the desc argument is
            // ignored then. For example, adding "a.ifc" three times gives Count 3 with the desc
            // from the first call.
            if (dict.TryGetValue(key, out ExcelInfo count))
            {
                count.Count++;
                // count is a copy of the stored struct, so this write-back is what makes the
                // increment stick.
                dict[key] = count;
            }
            else
            {
                // On a miss, count holds the default struct, so only Count and Desc are set;
                // FileName, PartNum and AssemblyNum stay null and PartExt keeps the enum's default
                // value.
                count.Count = 1;
                count.Desc = desc;
                dict.Add(key, count);
            }
        }
        public static void ModifyDesc(Dictionary<string, ExcelInfo> dict, string key, string desc)
        {
            // A key that is not yet present stays absent; this method never adds entries.
            if (dict.TryGetValue(key, out ExcelInfo count))
            {
                count.Desc = desc;
                // Without this assignment the new description would live only in the local copy.
                dict[key] = count;
            }
        }
        /// <summary>
        /// getExtTypeStr
        /// </summary>
        /// <param name="ext"></param>
        /// <returns></returns>
        static private string GetExtTypeStr(FileExtension ext)
        {
            // FENone and any value not listed both print "/", so a missing extension and an
            // unknown one look the same in the sheet.
            switch (ext)
            {
                case FileExtension.FENone:
                    return "/";
                case FileExtension.FEIFC:
                    return "IFC";                  
                case FileExtension.FEX2T:
                    return "X2T";
                case FileExtension.FET2T:
                    return "T2T";
                default:
                    return "/";
            }
        }
        /// <summary>
        /// Writes one sheet with a header row and one row per item, with the columns chosen by
        /// type, then saves to fileName and opens it. If Excel is unavailable it returns silently;
        /// a file that cannot be written is thrown to the caller.
        /// </summary>
        public static void ExportExcel(List<ExcelInfo> partInfos, string fileName, PartInfoType type)
        {
            Excel.Application excelApplication = null;
            try
            {
                // The object is created from a fixed CLSID and cast with as. If the result is not
                // an Excel.Application it is null, and the method returns before any sheet work;
                // the finally block then has nothing to quit.
                excelApplication
                       = Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("00024500-0000-0000-C000-000000000046"))) as Excel.Application;
                if (excelApplication == null)
                {
                    return;
                }
                // Excel stays hidden while the sheet is filled; the result is shown only when the
                // saved file is opened at the end.
                excelApplication.Visible = false;
                Excel.Workbooks excelWorkbooks = excelApplication.Workbooks;
                Excel.Workbook excelWorkbook
                    = excelWorkbooks.Add(Excel.XlWBATemplate.xlWBATWorksheet);
                Excel.Worksheet excelWorksheet
                    = (Excel.Worksheet)excelWorkbook.Worksheets[1];

                excelWorksheet.Name = "TeklaData";

                //row : 0 excelWorksheet :1
                int row = 0;

                //标题不算第一行
                SetHintAtStart(excelWorksheet, ref row);

                //设置标题栏
                excelWorksheet.Cells[++row, 1] = LocaleStrs.SFileName;

                // row starts at 0 and SetHintAtStart leaves it unchanged, so the header goes in
                // row 1 and items from row 2 onward; with three items the last one lands in row 4.
                // Each case writes its own header and its own item loop, so a column change must
                // be made in both.
                switch (type)
                {
                    case PartInfoType.AssemblyNum:
                        excelWorksheet.Cells[row, 2] = LocaleStrs.SAssemblyNum;
                        excelWorksheet.Cells[row, 3] = LocaleStrs.SCount;
                        excelWorksheet.Cells[row, 4] = LocaleStrs.SExtType;
                        excelWorksheet.Cells[row, 5] = LocaleStrs.SDescInfo;
                        // 标题栏后的行
                        row++;
                        // An empty list leaves only the header row.
                        for (int i = 0; i < partInfos.Count; i++)
                        {
                            excelWorksheet.Cells[row, 1] = partInfos[i].FileName;
                            excelWorksheet.Cells[row, 2] = partInfos[i].AssemblyNum;
                            excelWorksheet.Cells[row, 3] = partInfos[i].Count;
                            excelWorksheet.Cells[row, 4] = GetExtTypeStr(partInfos[i].PartExt);
                            excelWorksheet.Cells[row, 5] = partInfos[i].Desc;
                            row++;
                        }
                        break;
                    case PartInfoType.PartNum:
                        excelWorksheet.Cells[row, 2] = LocaleStrs.SPartNum;
                        excelWorksheet.Cells[row, 3] = LocaleStrs.SCount;
                        excelWorksheet.Cells[row, 4] = LocaleStrs.SExtType;
                        excelWorksheet.Cells[row, 5] = LocaleStrs.SDescInfo;
                        // 标题栏后的行
                        row++;
                        for (int i = 0; i < partInfos.Count; i++)
                        {
                            excelWorksheet.Cells[row, 1] = partInfos[i].FileName;
                            excelWorksheet.Cells[row, 2] = partInfos[i].PartNum;
                            excelWorksheet.Cells[row, 3] = partInfos[i].Count;
                            excelWorksheet.Cells[row, 4] = GetExtTypeStr(partInfos[i].PartExt);
                            excelWorksheet.Cells[row, 5] = partInfos[i].Desc;
                            row++;
                        }
                        break;
                    // Only this layout has six columns, with AssemblyNum before PartNum, so every
                    // later column shifts right by one.
                    case PartInfoType.PartNumAndAssemblyNum:

                        excelWorksheet.Cells[row, 2] = LocaleStrs.SAssemblyNum;
                        excelWorksheet.Cells[row, 3] = LocaleStrs.SPartNum;
                        excelWorksheet.Cells[row, 4] = LocaleStrs.SCount;
                        excelWorksheet.Cells[row, 5] = LocaleStrs.SExtType;
                        excelWorksheet.Cells[row, 6] = LocaleStrs.SDescInfo;
                        row++;
                        // 标题栏后的行
                        for (int i = 0; i < partInfos.Count; i++)
                        {
                            excelWorksheet.Cells[row, 1] = partInfos[i].FileName;
                            excelWorksheet.Cells[row, 2] = partInfos[i].AssemblyNum;
                            excelWorksheet.Cells[row, 3] = partInfos[i].PartNum;
                            excelWorksheet.Cells[row, 4] = partInfos[i].Count;
                            excelWorksheet.Cells[row, 5] = GetExtTypeStr(partInfos[i].PartExt);
                            excelWorksheet.Cells[row, 6] = partInfos[i].Desc;
                            row++;
                        }
                        break;
                    // Any other type drops the number column entirely, giving FileName, count,
                    // extension and description in columns 1 to 4.
                    default:
                        excelWorksheet.Cells[row, 2] = LocaleStrs.SCount;
                        excelWorksheet.Cells[row, 3] = LocaleStrs.SExtType;
                        excelWorksheet.Cells[row, 4] = LocaleStrs.SDescInfo;
                        // 标题栏后的行
                        row++;
                        for (int i = 0; i < partInfos.Count; i++)
                        {
                            excelWorksheet.Cells[row, 1] = partInfos[i].FileName;
                            excelWorksheet.Cells[row, 2] = partInfos[i].Count;
                            excelWorksheet.Cells[row, 3] = GetExtTypeStr(partInfos[i].PartExt);
                            excelWorksheet.Cells[row, 4] = partInfos[i].Desc;
                            row++;
                        }
                        break;
                }

                //保存
                excelWorkbook.Saved = true;
                // OpenOrCreate creates the file if it is missing and throws if the path cannot be
                // opened, such as when Excel holds it locked. That ends the export before any save
                // happens.
                FileStream file = new FileStream(fileName, FileMode.OpenOrCreate);
                // The stream is closed before SaveCopyAs, so this process holds no handle on the
                // path while Excel writes there.
                file.Close();
                file.Dispose();
                // SaveCopyAs writes to fileName without making it the workbook's own path, so the
                // workbook stays unsaved. Saved = true above and Close(false) let it close without
                // a save prompt.
                excelWorkbook.SaveCopyAs(fileName);
                excelWorkbook.Close(false, Missing.Value, Missing.Value);
                excelWorkbooks.Close();
                excelApplication.Quit();

                // 释放资源
                excelWorksheet = null;
                excelWorkbook = null;
                excelWorkbooks = null;
                // Clearing this reference stops the finally block from calling Quit a second time
                // after a successful save.
                excelApplication = null;
                // This runs only once the save has succeeded, and hands the saved path to the
                // system to open.
                Process.Start(fileName);
            }
            // Excel's own failures (none installed) and opening the file where no program opens
            // .xlsx stay silent; a file that cannot be written is thrown to the caller.
            catch (ExternalException) { }
            finally
            {
                // Excel is quit on a failure too, so no hidden Excel stays behind.
                if (excelApplication != null)
                {
                    excelApplication.Quit();
                }
            }
        }
        /// <summary>
        /// Writes the column names as the header row and each DataRow below it as text, then saves
        /// to fileName. Unlike the other overloads it does not open the saved file afterward.
        /// </summary>
        public static void ExportExcel(DataTable dt, string fileName)
        {
            Excel.Application excelApplication = null;
            try
            {
                // 判断行和清楚是否为null
                if (dt == null)
                {
                    // A null table returns before Excel is started, so there is no instance left
                    // to quit.
                    return;
                }

                // 创建对象
                excelApplication = Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("00024500-0000-0000-C000-000000000046"))) as Excel.Application;

                if (excelApplication == null)
                {
                    return;
                }
                excelApplication.Visible = false;
                Excel.Workbooks excelWorkbooks = excelApplication.Workbooks;

                Excel.Workbook excelWorkbook = excelWorkbooks.Add(Excel.XlWBATemplate.xlWBATWorksheet);
                Excel.Worksheet excelWorksheet = (Excel.Worksheet)excelWorkbook.Worksheets[1];

                // Both sizes are read once. With 3 columns and 2 rows, the header fills cells A1
                // to C1 and the data fills rows 2 and 3.
                int colum = dt.Columns.Count;
                int row = dt.Rows.Count;

                excelWorksheet.Name = "TeklaData";

                //row : 0 excelWorksheet :1
                int startRow = 0;

                //标题不算第一行
                SetHintAtStart(excelWorksheet, ref startRow);

                //设置标题栏
                for (int i = 0; i < colum; i++)
                {
                    excelWorksheet.Cells[startRow + 1, i + 1] = dt.Columns[i].ColumnName;
                }

                // 标题栏后的行
                for (int i = 0; i < row; i++)
                {
                    for (int j = 0; j < colum; j++)
                    {
                        // Every value goes through ToString, so DBNull entries become empty
                        // strings and all other values are written in their string form.
                        excelWorksheet.Cells[i + 2 + startRow, j + 1] = dt.Rows[i][j].ToString();
                    }
                }

                //保存
                excelWorkbook.Saved = true;
                // As in the list overload, the stream only creates or checks the path, and it is
                // closed before SaveCopyAs writes there.
                FileStream file = new FileStream(fileName, FileMode.OpenOrCreate);
                file.Close();
                file.Dispose();
                excelWorkbook.SaveCopyAs(fileName);
                excelWorkbook.Close(false, Missing.Value, Missing.Value);
                excelWorkbooks.Close();
                excelApplication.Quit();

                // 释放资源
                excelWorksheet = null;
                excelWorkbook = null;
                excelWorkbooks = null;
                // Nulling the reference keeps the finally block from quitting Excel twice.
                excelApplication = null;
            }
            // Excel's own failures (none installed) stay silent; a file that cannot be written is
            // thrown to the caller.
            catch (ExternalException) { }
            finally
            {
                // Excel is quit on a failure too, so no hidden Excel stays behind.
                if (excelApplication != null)
                {
                    excelApplication.Quit();
                }
            }
        }

        /// <summary>
        /// Writes a report whose first row is the run time, followed by one header row and then
        /// each group's title lines and per-file counts.
        /// </summary>
        public static void ExportExcel(List<ExportFileDict> fileDicts, string fileName, decimal runTime )
        {
            Excel.Application excelApplication = null;
            try
            {
                excelApplication
                       = Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("00024500-0000-0000-C000-000000000046"))) as Excel.Application;
                if (excelApplication == null)
                {
                    return;
                }
                excelApplication.Visible = false;
                Excel.Workbooks excelWorkbooks = excelApplication.Workbooks;
                Excel.Workbook excelWorkbook
                    = excelWorkbooks.Add(Excel.XlWBATemplate.xlWBATWorksheet);
                Excel.Worksheet excelWorksheet
                    = (Excel.Worksheet)excelWorkbook.Worksheets[1];
                // Row 1 holds the export time: runTime 12.5 gives the SExportTime text followed by
                // "12.5s". This pushes the header to row 2.
                excelWorksheet.Name = "TeklaData";

                //row : 0 excelWorksheet :1
                int row = 0;
                //第零行显示导出时间
                excelWorksheet.Cells[++row, 1] = LocaleStrs.SExportTime + runTime.ToString()
                    +"s";
                //标题不算第一行
                SetHintAtStart(excelWorksheet, ref row);

             

                //设置标题栏
                excelWorksheet.Cells[++row, 1] = LocaleStrs.SFileName;
                excelWorksheet.Cells[row, 2] = LocaleStrs.SCount;
                excelWorksheet.Cells[row, 3] = LocaleStrs.SDescInfo;
                // 标题栏后的行
                for (int i = 0; i < fileDicts.Count; i++)
                {
                    // A group with no files is skipped entirely, titles included. row++ steps past
                    // the last written row, so the first group starts right after the header and
                    // later groups get one blank row before them. Example: header in row 2, two
                    // titles in rows 3-4, three files in rows 5-7, then the next group starts at
                    // row 9 with row 8 left blank.
                    if (fileDicts[i].FileDict.Count != 0) 
                    {
                        row++;
                        for (int j = 0;j< fileDicts[i].TitleStrs.Count;j++) 
                        {
                            excelWorksheet.Cells[row, 1] = fileDicts[i].TitleStrs[j];
                            row++;
                        }
                        foreach (var key in fileDicts[i].FileDict.Keys) 
                        {
                            // Column 1 takes the dictionary key, not the FileName stored inside
                            // the ExcelInfo; only Count and Desc are read from the value.
                            excelWorksheet.Cells[row, 1] = key;
                            excelWorksheet.Cells[row, 2] = fileDicts[i].FileDict[key].Count;
                            excelWorksheet.Cells[row, 3] = fileDicts[i].FileDict[key].Desc;
                            row++;
                        }
                    }
                }      

                //保存
                excelWorkbook.Saved = true;
                FileStream file = new FileStream(fileName, FileMode.OpenOrCreate);
                file.Close();
                file.Dispose();
                excelWorkbook.SaveCopyAs(fileName);
                excelWorkbook.Close(false, Missing.Value, Missing.Value);
                excelWorkbooks.Close();
                excelApplication.Quit();

                // 释放资源
                excelWorksheet = null;
                excelWorkbook = null;
                excelWorkbooks = null;
                excelApplication = null;
                // As in the first overload, the file is opened only after the save has completed.
                Process.Start(fileName);
            }
            // Excel's own failures (none installed) and opening the file where no program opens
            // .xlsx stay silent; a file that cannot be written is thrown to the caller.
            catch (ExternalException) { }
            finally
            {
                // Excel is quit on a failure too, so no hidden Excel stays behind.
                if (excelApplication != null)
                {
                    excelApplication.Quit();
                }
            }
        }
    }
}
