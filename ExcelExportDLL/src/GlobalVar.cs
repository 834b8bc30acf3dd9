/*
 * Static, process-wide lists that carry each section's parsed layout from the CSV scan to the
 * Excel steps. Entries are added in pairs, so lsCopySheet[i] and lsTestitem[i] describe the same
 * section.
 */
using System.Collections.Generic;

namespace ExcelExportDLL
{
    public class GlobalVar
    {
        
        public GlobalVar()
        { }

        public  static  List<struExcelCopy> lsCopySheet = new List<struExcelCopy>();
        public static List<struSheetInfo > lsTestitem = new List<struSheetInfo>();


        /// <summary>
        /// Ranges for one section: the source range on the data sheet and a target range starting
        /// at A1 on strToSheetName. strFromRange stays null when no table closed.
        /// </summary>
        public  struct  struExcelCopy
        {
            public   string   strFromAllCellHead;
            public   string   strFromAllCellEnd;
            public   string   strToSheetName ;
            public   string   strFromRange;
            public   string   strToRange;
        }

        /// <summary>
        /// One section's tables, as lists with one entry per table; the end lists are shorter when
        /// a table never closes.
        /// </summary>
        public  struct  struSheetInfo
        {
            public   string   strName;
            public   List<int>  lsiStartColum;
            public   List<int>  lsiStartRow;
            public   List<string>  lsstrStartCell;
            public   List<int>  lsiEndColum;
            public   List<int>  lsiEndRow;
            public   List<string>  lsstrEndCell;
            
        }

    }
}
