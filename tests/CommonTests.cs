/*
 * Exercises Utilities, Loadifno and Log from Common. MakeSheet builds sheets whose column tags
 * drive ChangeToDataTable. WritePage puts an HTML page of a chosen height in a fresh temporary
 * folder, which the Capture tests load through a file URI and then search for saved images.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using Common;
using FarPoint.Win.Spread;
using Xunit;

namespace Common.Tests
{
    /// <summary>
    /// One class, so that the Windows Forms calls run one at a time.
    /// </summary>
    public class CommonTests
    {
        /// <summary>
        /// Tags may include null, which the missing-tag test relies on.
        /// </summary>
        private static SheetView MakeSheet(params object[] arrTags)
        {
            SheetView oSheet = new SheetView();
            oSheet.ColumnCount = arrTags.Length;
            for (int i = 0; i < arrTags.Length; i++)
            {
                oSheet.Columns.Get(i).Tag = arrTags[i];
            }
            return oSheet;
        }

        [Fact]
        public void ChangeToDataTableTakesTheSheetsColumnsByTag()
        {
            DataTable oQuery = new DataTable();
            oQuery.Columns.Add("CODE");
            oQuery.Columns.Add("NAME");
            oQuery.Columns.Add("HIDDEN");
            oQuery.Rows.Add(" A01 ", "  Kim ", "x");
            oQuery.Rows.Add("B02  ", " Lee", "y");

            // HIDDEN has no tagged column, so it is dropped. PRD09 names no query column, so it
            // comes back as an empty string, and the remaining values are expected trimmed.
            DataTable oResult = Utilities.ChangeToDataTable(oQuery, MakeSheet("NAME", "CODE", "PRD09"));

            Assert.Equal(new[] { "NAME", "CODE", "PRD09" }, oResult.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            Assert.Equal(new object[] { "Kim", "A01", "" }, oResult.Rows[0].ItemArray);
            Assert.Equal(new object[] { "Lee", "B02", "" }, oResult.Rows[1].ItemArray);
        }

        [Fact]
        public void ChangeToDataTableThrowsAtAColumnWithoutTag()
        {
            DataTable oQuery = new DataTable();
            oQuery.Columns.Add("CODE");
            oQuery.Rows.Add("A01");

            // The second column's tag is null, so conversion is expected to fail with
            // NullReferenceException.
            Assert.Throws<NullReferenceException>(() => Utilities.ChangeToDataTable(oQuery, MakeSheet("CODE", null)));
        }

        [Fact]
        public void GetIpGivesAnAddressOfThisHost()
        {
            IPAddress oAddress = IPAddress.Parse(Utilities.getIp());

            // The returned text must parse as an address and be one of those DNS reports for this
            // host's name.
            Assert.Contains(oAddress, Dns.GetHostAddresses(Dns.GetHostName()));
        }

        [Fact]
        public void GetConnStrGivesTheOdbcParts()
        {
            clsConst Const = new Loadifno().GetConnStr();

            Assert.Equal("{iSeries Access ODBC Driver}", Const.DRIVER);
            Assert.Equal("10.1.1.193", Const.DATASOURCE);
            Assert.Equal("SLDBLIB", Const.CATEGORY);
            Assert.Equal("dbuser", Const.USERID);
        }

        [Fact]
        public void DebugStringDoesNotThrow()
        {
            Log.DebugString("CommonTests: 디버그 출력");
        }

        private static string WritePage(int iHeight)
        {
            // A new GUID folder per call keeps each test's report files apart, so the report*
            // search sees only that test's output.
            string strFolder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(strFolder);
            // The body's inline width and height in pixels set the page size that the capture
            // measures, here 800 wide.
            File.WriteAllText(Path.Combine(strFolder, "page.html"), "<html><body style=\"width:800px; height:" + iHeight + "px\">page</body></html>");
            return strFolder;
        }

        /// <summary>
        /// 2138 pixels cut into two pieces of 1069 and 1110 gives one piece of 1110. 1000 gives no
        /// file at all, since in cut mode only pieces are saved.
        /// </summary>
        [Theory]
        [InlineData(2138, 2, 1069)]
        [InlineData(1110, 1, 1110)]
        [InlineData(1000, 0, 0)]
        public void CaptureCutsA4AndB5PagesIntoPieces(int iHeight, int iPieces, int iPieceHeight)
        {
            string strFolder = WritePage(iHeight);
            string strFileName = Path.Combine(strFolder, "report");

            Utilities.Capture(new Uri(Path.Combine(strFolder, "page.html")).AbsoluteUri, strFileName, "_", "png", true);

            string[] arrFiles = Directory.GetFiles(strFolder, "report*").OrderBy(f => f).ToArray();
            // Pieces are expected as name, separator, a zero and the piece number, for example
            // report_01.png and report_02.png.
            Assert.Equal(Enumerable.Range(1, iPieces).Select(i => strFileName + "_0" + i + ".png"), arrFiles);
            foreach (string strFile in arrFiles)
            {
                // Disposing the image releases the file that Image.FromFile keeps open.
                using (Image oImage = Image.FromFile(strFile))
                {
                    Assert.Equal(new Size(800, iPieceHeight), oImage.Size);
                }
            }
        }

        /// <summary>
        /// A .bmp extension is expected to carry JPEG data, while tiff yields TIFF data.
        /// </summary>
        [Theory]
        [InlineData("tiff", "Tiff")]
        [InlineData("bmp", "Jpeg")]
        public void CaptureSavesTheWholePageInTheExtensionsFormat(string strExe, string strFormat)
        {
            string strFolder = WritePage(1000);
            string strFileName = Path.Combine(strFolder, "report");

            Utilities.Capture(new Uri(Path.Combine(strFolder, "page.html")).AbsoluteUri, strFileName, "_", strExe);

            using (Image oImage = Image.FromFile(strFileName + "." + strExe))
            {
                Assert.Equal(new Size(800, 1000), oImage.Size);
                // Formats are compared by Guid, since RawFormat and the converter's result are
                // separate ImageFormat objects.
                Assert.Equal(((ImageFormat)new ImageFormatConverter().ConvertFromString(strFormat)).Guid, oImage.RawFormat.Guid);
            }
        }

        [Fact]
        public void CaptureThrowsWhenTheImageCannotBeSaved()
        {
            string strFolder = WritePage(1000);

            // The missing subfolder is never created, so saving into it must throw.
            Assert.ThrowsAny<Exception>(() => Utilities.Capture(new Uri(Path.Combine(strFolder, "page.html")).AbsoluteUri, Path.Combine(strFolder, "missing", "report"), "_", "png"));
        }
    }
}
