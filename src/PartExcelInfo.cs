/*
 * Holds an item of PartInfoType together with its part data table.
 */
using System;
using System.Data;

namespace TeklaForm
{
    public class PartExcelInfo
    {
        public PartInfoType Type { get; set; }
        public DataTable PartTable { get; set; }
        /// <summary>
        /// Starts as PartInfoType.None with no table.
        /// </summary>
        public PartExcelInfo()
        {
            Type = PartInfoType.None;
            PartTable = null;
        }
    }
}
