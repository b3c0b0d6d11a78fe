/*
 * Static helpers for a Windows Forms program: rendering a web page into image files, building a
 * string DataTable whose columns follow a sheet and whose values come from a query result, and
 * reading a local host address. The extension-based Capture picks an ImageFormat and calls the
 * other overload, which loads the page in an off-screen WebBrowser, grows it to the page body, and
 * saves one image or equal horizontal strips chosen by body height.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Data;
using FarPoint.Win.Spread;
using System.Net;

namespace Common
{
    public static class Utilities
    {
        /// <summary>
        /// A failure, such as a missing document body or a file that cannot be saved, is thrown
        /// to the caller; a layout not in the list writes no pieces.
        /// </summary>
        public static void Capture(string strURL, string strFileName, string strSep, string strExe, ImageFormat imgFormat, bool bCut)
        {
            // Created outside the try so the finally block disposes it whether capture succeeds or
            // throws.
            WebBrowser oWeb = new WebBrowser();
            try
            {
                string strSize = "";
                int iHeight = -1;
                int iCutHeight = -1;
                int iSplitCount = -1;

                oWeb.ScrollBarsEnabled = false;
                // ActiveX 사용 거부 에러 방지
                oWeb.ScriptErrorsSuppressed = true;
                oWeb.Navigate(strURL);

                // Navigate returns before loading finishes; DoEvents pumps messages so the control
                // can progress until ReadyState reaches Complete.
                while (oWeb.ReadyState != WebBrowserReadyState.Complete)
                {
                    Application.DoEvents();
                }

                // 창크기를 컨텐츠 높이에 맞게 키우기
                oWeb.Width = oWeb.Document.Body.ScrollRectangle.Width;
                // Sizing the control to the body's full scroll rectangle lets DrawToBitmap render
                // the whole page, not only a visible window.
                oWeb.Height = oWeb.Document.Body.ScrollRectangle.Height;

                // Only these exact heights set a strip height; any other height leaves iCutHeight
                // at -1, which still allows an uncut save.
                switch (oWeb.Height)
                {
                    case 1069:
                    case 1282:
                    case 1496:
                    case 1710:
                    case 1924:
                    case 2138:
                        strSize = "A4";
                        iCutHeight = 756;
                        break;
                    case 925:
                    case 1110:
                    case 1295:
                    case 1480:
                    case 1665:
                    case 1850:
                        strSize = "B5";
                        iCutHeight = 655;
                        break;
                }

                iHeight = oWeb.Height;
                // Integer division truncates: 2138 / 756 gives 2 strips, 1282 / 756 gives 1, 1850
                // / 655 gives 2.
                iSplitCount = oWeb.Height / iCutHeight;

                Bitmap oBitmap = new Bitmap(oWeb.Width, oWeb.Height);
                oWeb.DrawToBitmap(oBitmap, new Rectangle(0, 0, oWeb.Width, oWeb.Height));

                Bitmap oBitmap2 = new Bitmap(oWeb.Width, oWeb.Height);
                oWeb.DrawToBitmap(oBitmap2, new Rectangle(0, 0, oWeb.Width, oWeb.Height));

                PixelFormat format = oBitmap2.PixelFormat;

                if (bCut)
                {
                    for (int iStart = 1; iStart <= iSplitCount; iStart++)
                    {
                        // Each strip is iHeight / iSplitCount tall, not iCutHeight: for 2138 with
                        // 2 strips, both are 1069 high, starting at y 0 and 1069; leftover rows
                        // from uneven division are dropped.
                        Rectangle cloneRect = new Rectangle(0, iHeight / iSplitCount * (iStart - 1), oWeb.Width, iHeight / iSplitCount);
                        Bitmap cloneBitmap = oBitmap2.Clone(cloneRect, format);
                        // Names read strFileName, strSep, a two-digit index and the extension,
                        // e.g. page_01.jpg with separator _.
                        cloneBitmap.Save(strFileName + strSep + iStart.ToString().PadLeft(2, '0') + "." + strExe, imgFormat);
                        cloneBitmap.Dispose();
                    }
                }
                else
                {
                    oWeb.DrawToBitmap(oBitmap, new Rectangle(0, 0, oWeb.Width, oWeb.Height));
                    oBitmap.Save(strFileName + "." + strExe, imgFormat);
                }
                oBitmap.Dispose();
                oBitmap2.Dispose();
            }
            catch (Exception e)
            {
                // Bare throw rethrows with the original stack trace.
                throw;
            }
            finally
            {
                oWeb.Dispose();
            }
        }
        /// <summary>
        /// 웹페이지 캡쳐 함수
        /// </summary>
        /// <param name="strURL">대상 URL</param>
        /// <param name="strFileName">저장될 파일명 (확장자 제외)</param>
        /// <param name="strSep">분할 파일명 구분자</param>
        /// <param name="strExe">저장될 확장자 (JPG(Default), TIFF, PNG)</param>
        /// <param name="bCut">용지 크기별 분할 저장 여부</param>
        public static void Capture(string strURL, string strFileName, string strSep, string strExe = "jpg", bool bCut = false)
        {
            // Extensions outside the switch keep JPEG encoding but still give the file name, so
            // bmp yields JPEG data in a .bmp file.
            ImageFormat imgFormat = ImageFormat.Jpeg;

            // ToUpper makes the match case-insensitive, so png and PNG both choose Png.
            switch (strExe.ToUpper())
            {
                case "JPG":
                    imgFormat = ImageFormat.Jpeg;
                    break;
                case "TIFF":
                    imgFormat = ImageFormat.Tiff;
                    break;
                case "PNG":
                    imgFormat = ImageFormat.Png;
                    break;
                default:
                    break;
            }

            Capture(strURL, strFileName, strSep, strExe, imgFormat, bCut);
        }

        /// <summary>
        /// Spread Sheet의 Data를 DataTable로 변환하여 반환
        /// </summary>
        /// <param name="r_Dt">SQL로 작성된 DataTable</param>
        /// <param name="r_sheet">Spread Sheet의 Sheet</param>
        /// <returns></returns>
        public static System.Data.DataTable ChangeToDataTable(System.Data.DataTable r_Dt, SheetView r_sheet)
        {
            System.Data.DataTable oDt
                = new System.Data.DataTable();

            try
            {
                //Column 생성
                for (int i = 0; i < r_sheet.ColumnCount; i++)
                {
                    // Each sheet column's Tag names a result column; a null Tag or a repeated name
                    // throws, and the exception reaches the caller.
                    oDt.Columns.Add(new System.Data.DataColumn(r_sheet.Columns.Get(i).Tag.ToString()));
                }

                //SheetView의 Tag는 SQL | oDT의 Column은 Tag형태로 만듬

                for (int i = 0; i < r_Dt.Rows.Count; i++)
                {
                    System.Data.DataRow oRow = oDt.NewRow();
                    oRow.BeginEdit();
                    foreach (System.Data.DataColumn oCol in oDt.Columns)
                    {
                        try
                        {
                            // Values become trimmed strings; DBNull turns into an empty string
                            // through ToString.
                            oRow[oCol.ColumnName] = r_Dt.Rows[i][oCol.ColumnName].ToString().Trim();
                        }
                        catch //PRD07인데 옵션으로 PRD09에서만 사용하는 컬럼이 들어가서 오류 발생시킬거임
                        {
                            // A Tag with no matching r_Dt column leaves that cell empty instead of
                            // failing the row.
                            oRow[oCol.ColumnName] = "";
                        }

                    }

                    oRow.EndEdit();
                    oDt.Rows.Add(oRow);
                }
                return oDt;
            }
            catch (Exception e)
            {
                throw;
            }


        }

        public static string getIp()
        {
            IPHostEntry v4entry = Dns.GetHostByName(Dns.GetHostName());
            // Takes the first address the host lookup lists; an empty list throws
            // IndexOutOfRangeException.
            string v4addr = v4entry.AddressList[0].ToString();
            return v4addr;
        }
    }
}
