// Stand-in for the COM interfaces of Microsoft Excel's interop assembly (Microsoft.Office.Interop.Excel).
// Not the real thing: it holds only the members this project calls, with interface ids of its own.
// ApplicationClass.cs does the work behind them; stubs/native/ole32.c hands it out through COM.
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlWBATemplate
    {
        xlWBATWorksheet = 1
    }

    [ComImport, Guid("9ad04c6c-431a-448c-bd6e-ccb553408969"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface Application
    {
        bool Visible { get; set; }
        Workbooks Workbooks { get; }
        void Quit();
    }

    [ComImport, Guid("b1f97854-e3ee-4523-a4c6-f1f48bb4f1f6"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface Workbooks
    {
        Workbook Add(object Template);
        Workbook Open(string Filename, object UpdateLinks, object ReadOnly, object Format, object Password,
            object WriteResPassword, object IgnoreReadOnlyRecommended, object Origin, object Delimiter,
            object Editable, object Notify, object Converter, object AddToMru, object Local, object CorruptLoad);
        void Close();
    }

    [ComImport, Guid("8b2db3f8-9007-42b4-add9-f65fcd9fdd9e"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface Workbook
    {
        Sheets Worksheets { get; }
        bool Saved { get; set; }
        void SaveCopyAs(object Filename);
        void Save();
        void Close(object SaveChanges, object Filename, object RouteWorkbook);
    }

    [ComImport, Guid("82816f40-7276-4120-897e-47367973b3e4"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface Sheets
    {
        object this[object Index] { get; }
    }

    [ComImport, Guid("d3227125-e22b-4809-b5f0-dbf1e312c510"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface Worksheet
    {
        string Name { get; set; }
        Range Cells { get; }
        Range UsedRange { get; }
    }

    [ComImport, Guid("2b356c56-e175-4610-b55e-9f7104ff7c69"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface Range
    {
        /// <summary>
        /// The indexer here can only be set, while the interop Range's cell indexer can be read as
        /// well, so reading a cell back is not possible through this stub.
        /// </summary>
        object this[object RowIndex, object ColumnIndex] { set; }
        Range Rows { get; }
        int Count { get; }
    }
}
