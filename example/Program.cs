/*
 * Runs the Common jobs in sequence: a debug line, a sheet-driven table conversion, the host
 * address and the connection parts. Only when exactly four arguments are given does it also
 * capture a page and list the files saved.
 */
using System;
using System.Data;
using System.IO;
using Common;
using FarPoint.Win.Spread;

namespace Example
{
    /// <summary>
    /// Calls each job of Common once and prints what comes back.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Optional arguments for Capture: URL, file name without extension, extension, and "cut" to
        /// save A4/B5 pieces.
        /// </summary>
        [STAThread]
        public static void Main(string[] args)
        {
            Log.DebugString("DebugString: 디버그 출력");

            DataTable oQuery = new DataTable();
            oQuery.Columns.Add("CODE");
            oQuery.Columns.Add("NAME");
            oQuery.Rows.Add(" A01 ", " Kim  ");
            // The sheet tags NAME before CODE, the reverse of the query's order, so the printed
            // row shows that the result follows the sheet's tag order.
            SheetView oSheet = new SheetView();
            oSheet.ColumnCount = 2;
            oSheet.Columns.Get(0).Tag = "NAME";
            oSheet.Columns.Get(1).Tag = "CODE";
            foreach (DataRow oRow in Utilities.ChangeToDataTable(oQuery, oSheet).Rows)
            {
                Console.WriteLine("ChangeToDataTable: NAME=[" + oRow["NAME"] + "] CODE=[" + oRow["CODE"] + "]");
            }

            Console.WriteLine("getIp: " + Utilities.getIp());

            clsConst Const = new Loadifno().GetConnStr();
            Console.WriteLine("GetConnStr: " + Const.DRIVER + " " + Const.DATASOURCE + " " + Const.CATEGORY + " " + Const.USERID);

            if (args.Length == 4)
            {
                Utilities.Capture(args[0], args[1], "_", args[2], args[3] == "cut");
                // Resolving the full path first lets a bare or relative file name still yield a
                // folder to search.
                string strFolder = Path.GetDirectoryName(Path.GetFullPath(args[1]));
                // The pattern name*.ext matches the whole image or its numbered pieces alike, and
                // sorting gives a stable listing order.
                string[] arrFiles = Directory.GetFiles(strFolder, Path.GetFileName(args[1]) + "*." + args[2]);
                Array.Sort(arrFiles);
                foreach (string strFile in arrFiles)
                {
                    Console.WriteLine("Capture: " + strFile);
                }
            }
        }
    }
}
