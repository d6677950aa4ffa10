/*
 * Collects cylinder and ring measurement records in memory and appends them to the first worksheet
 * of an Excel workbook through COM interop. Each AddData call wraps its twelve values in a
 * TRingBoolData and queues it. ExportExcel starts a hidden Excel instance and either opens the
 * target file or builds a new sheet with a 13-column header. Each queued record then writes itself
 * one row below the last. FileName is shared by every row as its first column, so it must be set
 * before ExportExcel runs.
 */
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.IO;

namespace TeklaForm
{
public struct TRingBoolData
{
	public string CylinderName;

	public string RingBoolName;

	/// <summary>
	/// Stored in radians; WriteWorkSheet converts it to degrees, so a value of π/2 is written as
	/// 90.
	/// </summary>
	public double CylDirAndCirNormAngle;

	public double CylDirAndCirDist;

	public double CylDirAndCirCenterDist;

	/// <summary>
	/// A value below -0.1 here, in CylinderCrsRadius, or in either boolPart field is written as the
	/// text "/" instead of a number.
	/// </summary>
	public double RingCrsRadius;

	public double CylinderCrsRadius;

	public double RingPathRadius;

	public double tubePartCrsWidth;

	public double tubePartCrsHeight;

	public double boolPartCrsWidth;

	public double boolPartCrsHeight;

	public TRingBoolData(string ACylinderName, string ARingBoolName, double ACylDirAndCirNormAngle, double ACylDirAndCirDist, double ACylDirAndCirCenterDist, double ARingCrsRadius, double ACylinderCrsRadius, double ARingPathRadius, double AtubePartCrsWidth, double AtubePartCrsHeight, double AboolPartCrsWidth, double AboolPartCrsHeight)
	{
		CylinderName = ACylinderName;
		RingBoolName = ARingBoolName;
		CylDirAndCirNormAngle = ACylDirAndCirNormAngle;
		CylDirAndCirDist = ACylDirAndCirDist;
		CylDirAndCirCenterDist = ACylDirAndCirCenterDist;
		RingCrsRadius = ARingCrsRadius;
		CylinderCrsRadius = ACylinderCrsRadius;
		RingPathRadius = ARingPathRadius;
		tubePartCrsWidth = AtubePartCrsWidth;
		tubePartCrsHeight = AtubePartCrsHeight;
		boolPartCrsWidth = AboolPartCrsWidth;
		boolPartCrsHeight = AboolPartCrsHeight;
	}

	/// <summary>
	/// Writes one record across 13 consecutive cells of Row, starting at StartCol, in the same
	/// order as the header ExportExcel writes. With StartCol 1, the file name lands in column 1 and
	/// boolPartCrsHeight in column 13. A negative StartCol is raised to 0 first.
	/// </summary>
	public void WriteWorkSheet(Worksheet AWorkSheet, int Row, int StartCol, string FileName)
	{
		int col = Math.Max(StartCol, 0);
		AWorkSheet.Cells[Row, col] = FileName;
		AWorkSheet.Cells[Row, ++col] = CylinderName;
		AWorkSheet.Cells[Row, ++col] = RingBoolName;
		AWorkSheet.Cells[Row, ++col] = CylDirAndCirNormAngle * 180.0 / Math.PI;
		AWorkSheet.Cells[Row, ++col] = CylDirAndCirDist;
		AWorkSheet.Cells[Row, ++col] = CylDirAndCirCenterDist;
		// Threshold for the four optional fields: -1 is written as "/", while 0 or -0.05 are
		// written as numbers. The leading apostrophe in "'/" makes Excel store the cell as literal
		// text.
		double notApplicableBelow = -0.1;
		if (RingCrsRadius < notApplicableBelow)
		{
			AWorkSheet.Cells[Row, ++col] = "'/";
		}
		else
		{
			AWorkSheet.Cells[Row, ++col] = RingCrsRadius;
		}
		if (CylinderCrsRadius < notApplicableBelow)
		{
			AWorkSheet.Cells[Row, ++col] = "'/";
		}
		else
		{
			AWorkSheet.Cells[Row, ++col] = CylinderCrsRadius;
		}
		AWorkSheet.Cells[Row, ++col] = RingPathRadius;
		AWorkSheet.Cells[Row, ++col] = tubePartCrsWidth;
		AWorkSheet.Cells[Row, ++col] = tubePartCrsHeight;
		if (boolPartCrsWidth < notApplicableBelow)
		{
			AWorkSheet.Cells[Row, ++col] = "'/";
		}
		else
		{
			AWorkSheet.Cells[Row, ++col] = boolPartCrsWidth;
		}
		if (boolPartCrsHeight < notApplicableBelow)
		{
			AWorkSheet.Cells[Row, ++col] = "'/";
		}
		else
		{
			AWorkSheet.Cells[Row, ++col] = boolPartCrsHeight;
		}
	}
}
internal class CylinderRingBoolInfo
{
	/// <summary>
	/// Records queued by AddData in call order; ExportExcel writes them to rows in that same order.
	/// </summary>
	private List<TRingBoolData> AllData;

	public string FileName { get; set; }

	public CylinderRingBoolInfo()
	{
		FileName = "";
		AllData = new List<TRingBoolData>();
	}

	public void AddData(string ACylinderName, string ARingBoolName, double ACylDirAndCirNormAngle, double ACylDirAndCirDist, double ACylDirAndCirCenterDist, double ARingCrsRadius, double ACylinderCrsRadius, double ARingPathRadius, double AtubePartCrsWidth, double AtubePartCrsHeight, double AboolPartCrsWidth, double AboolPartCrsHeight)
	{
		TRingBoolData item = new TRingBoolData(ACylinderName, ARingBoolName, ACylDirAndCirNormAngle, ACylDirAndCirDist, ACylDirAndCirCenterDist, ARingCrsRadius, ACylinderCrsRadius, ARingPathRadius, AtubePartCrsWidth, AtubePartCrsHeight, AboolPartCrsWidth, AboolPartCrsHeight);
		AllData.Add(item);
	}

	public void ExportExcel(string OutCsvName)
	{
		// Creates the COM object from a fixed class ID and casts it to the Excel Application
		// interface; if the result is null, the method returns without writing anything.
		Application application = (Application)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("00024500-0000-0000-C000-000000000046")));
		if (application == null)
		{
			return;
		}
		application.Visible = false;
		Workbooks workbooks = application.Workbooks;
		Workbook workbook;
		Worksheet worksheet;
		int row;
		// A missing file gets a fresh workbook with header row 1, so data starts at row 2. An
		// existing file is opened and its first sheet's used-row count is taken as the last filled
		// row, so with 5 used rows new data starts at row 6.
		if (!File.Exists(OutCsvName))
		{
			workbook = workbooks.Add(XlWBATemplate.xlWBATWorksheet);
			worksheet = (Worksheet)workbook.Worksheets[1];
			worksheet.Name = "CylinderRingBoolData";
			worksheet.Cells[1, 1] = "文件名称";
			worksheet.Cells[1, 2] = "主管名称";
			worksheet.Cells[1, 3] = "支管名称";
			worksheet.Cells[1, 4] = "拉伸轴和圆弧路径平面法向量夹角";
			worksheet.Cells[1, 5] = "拉伸轴和路径的距离";
			worksheet.Cells[1, 6] = "拉伸轴和路径圆心的距离";
			worksheet.Cells[1, 7] = "截面为圆时，支管截面半径";
			worksheet.Cells[1, 8] = "截面为圆时，主管截面半径";
			worksheet.Cells[1, 9] = "弯管扫掠路径半径 ";
			worksheet.Cells[1, 10] = "主管截面宽";
			worksheet.Cells[1, 11] = "主管截面高";
			worksheet.Cells[1, 12] = "支管截面宽";
			worksheet.Cells[1, 13] = "支管截面高";
			row = 1;
		}
		else
		{
			workbook = workbooks.Open(OutCsvName, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
			worksheet = (Worksheet)workbook.Worksheets[1];
			row = worksheet.UsedRange.Rows.Count;
		}
		for (int i = 0; i < AllData.Count; i++)
		{
			// Pre-increment moves row past the header or the last used row before each record is
			// written.
			AllData[i].WriteWorkSheet(worksheet, ++row, 1, FileName);
		}
		// In the new-workbook branch the file still does not exist here, so an empty file is
		// created first and the workbook is written with SaveCopyAs. Setting Saved to true marks
		// the in-memory workbook as having no pending changes.
		if (!File.Exists(OutCsvName))
		{
			FileStream fileStream = new FileStream(OutCsvName, FileMode.OpenOrCreate);
			fileStream.Close();
			fileStream.Dispose();
			workbook.Saved = true;
			workbook.SaveCopyAs(OutCsvName);
		}
		else
		{
			workbook.Save();
		}
		// Closes the workbook without saving again, then quits Excel; the locals are nulled
		// afterwards to drop the COM references.
		workbook.Close(false, Type.Missing, Type.Missing);
		workbooks.Close();
		application.Quit();
		worksheet = null;
		workbook = null;
		workbooks = null;
		application = null;
	}
}
}
