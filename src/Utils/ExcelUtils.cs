/*
 * Builds an Excel report of water film depth results for the current drawing and saves it as
 * Drip.xlsx in the drawing's folder. The constructor drives the whole run: it deletes any old
 * file, starts Excel through COM interop and opens a one-sheet workbook. AddData then turns form
 * inputs and segment data into pipe-delimited rows and a 9-column string grid, which is written
 * from A1. FormatDataCells styles that grid, converts numeric text to numbers and adds formulas
 * and conditional colours, and AddGraphtoWorksheet plots the profile. Formatting and the chart
 * both find their rows through the shared index field, so AddData must run first; the remaining
 * public methods are thin wrappers over the current sheet.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

using Excel = Microsoft.Office.Interop.Excel;

namespace Autodesk.Consulting.C3D.Aquaplaning.Utils
{
    public class ExcelUtils
    {
        /// <summary>
        /// Supplies the texture depth, intensity and design speed strings and the friction flag
        /// that AddData writes into the header rows.
        /// </summary>
        private readonly frmDrip frmDrip;
        /// <summary>
        /// Supplies the per-segment rows and the three DepthRange thresholds used for the legend
        /// and the conditional colours.
        /// </summary>
        private readonly Data.Aquaplane aquaplane;
        /// <summary>
        /// Only its Name is read, to place the workbook in the same directory as the drawing.
        /// </summary>
        private readonly AutoCAD.ApplicationServices.Document acDoc;

        private Excel._Application _excel;
        private Excel.Workbook wb;
        /// <summary>
        /// Every read, write, protect and format call targets this sheet; SelectWorksheet can
        /// repoint it.
        /// </summary>
        private Excel.Worksheet ws;
        /// <summary>
        /// Static, so it holds the path of the most recently initialised workbook across all
        /// instances.
        /// </summary>
        public static string excelFileName;

        /// <summary>
        /// One row per staged line and 9 columns (A to I); cells a row does not supply stay null
        /// and are written as blanks.
        /// </summary>
        private string[,] ExcelDataArray;
        private List<string> ExcelDataList = new List<string>();

        /// <summary>
        /// After AddData this is the Excel row of the last flow-path point, e.g. 33 for three
        /// segments; the total, legend and chart rows are all placed relative to it.
        /// </summary>
        private int index;

        public ExcelUtils(frmDrip frmDrip, Data.Aquaplane aquaplane, AutoCAD.ApplicationServices.Document acDoc)
        {
            this.frmDrip = frmDrip;
            this.aquaplane = aquaplane;
            this.acDoc = acDoc;

            InitialiseExcel();
        }

        internal void InitialiseExcel()
        {
            // If the delete fails, for example because the file is locked, the method returns
            // before Excel starts, so _excel, wb and ws stay null.
            excelFileName = Path.GetDirectoryName(acDoc.Name) + "\\Drip.xlsx";
            try { if (File.Exists(excelFileName)) { File.Delete(excelFileName); } }
            catch (Exception) { MessageBox.Show("Excel file " + excelFileName + " already open. Please close and try again."); return; }

            _excel = new Excel.Application();
            CreateNewWorkbook();
            CreateNewSheet();
            // The chart series formulas refer to the sheet as "Aquaplaning!", so the rename must
            // happen before AddGraphtoWorksheet.
            ws.Name = "Aquaplaning";

            AddData();
            // WriteRange shifts only the start to 1-based, so passing the grid sizes as the end
            // fits exactly, e.g. 40 rows give A1:I40.
            WriteRange(0, 0, ExcelDataArray.GetLength(0), ExcelDataArray.GetLength(1), ExcelDataArray);

            FormatDataCells();
            // This runs after FormatDataCells, so the distance and height cells it reads are
            // already numbers rather than text.
            AddGraphtoWorksheet();
            _excel.Visible = true;
            SaveAs(excelFileName);
        }

        bool IsFileOpen(string excelFileName)
        {
            try
            {
                using (FileStream stream = new FileStream(excelFileName, FileMode.Open, FileAccess.Read, FileShare.None))
                {
                    stream.Close();
                    return false;
                }
            }
            catch (IOException) { return true; }
            catch (Exception) { return true; }
        }

        /// <summary>
        /// Each "|" separates a column, so the position of a field in its string fixes its column,
        /// and the list position fixes its row.
        /// </summary>
        public void AddData()
        {
            ExcelDataList.Add("Aquaplaning Potential Assessment"); ExcelDataList.Add("");
            ExcelDataList.Add("Project Information (Name,Chainage,Direction)|||||||Date"); ExcelDataList.Add($"<Project Info>|||||||{DateTime.Now}");
            ExcelDataList.Add(""); ExcelDataList.Add("Version||||Calculated by|||Checked By");
            ExcelDataList.Add("<Version>||||<Designer>|||<Checker>");
            // Parsing and re-printing normalises the entry (e.g. "0.50" becomes "0.5") and throws
            // FormatException on non-numeric form input.
            ExcelDataList.Add(""); ExcelDataList.Add("Texture Depth (mm)"); ExcelDataList.Add($"{double.Parse(frmDrip.TextureDepth)}");
            ExcelDataList.Add(""); ExcelDataList.Add("Intensity (mm/h)"); ExcelDataList.Add($"{double.Parse(frmDrip.Intensity)}");
            ExcelDataList.Add(""); ExcelDataList.Add("Design Speed (km/h)"); ExcelDataList.Add($"{double.Parse(frmDrip.DesignSpeed)}");
            ExcelDataList.Add(""); string lowhigh = ""; if (frmDrip.Friction) { lowhigh = "High"; } else { lowhigh = "Low"; }
            ExcelDataList.Add("Is Friction Demand High/Low"); ExcelDataList.Add(lowhigh); ExcelDataList.Add("");
            ExcelDataList.Add(""); ExcelDataList.Add(""); ExcelDataList.Add(""); ExcelDataList.Add(""); ExcelDataList.Add(""); ExcelDataList.Add("");
            // The 26 rows staged so far plus the title, header and T-label rows put point 1 on
            // Excel row 30.
            index = 30;
            ExcelDataList.Add("Water Film Depth Prediction"); ExcelDataList.Add("Point|Distance from beginning until change in slope (m)|Section Length (m)|Vertical Design|Total Area (m2)|Equal Area Ordinate (EAO)|Se (%)|Predicted Depth (mm)");
            ExcelDataList.Add("|||||||T = " + frmDrip.TextureDepth + "|T = 0.4");
            // Point 1 is the start of the first segment at distance 0, so its Section Length cell
            // is empty. This needs at least one segment; with none the [0] access throws.
            ExcelDataList.Add($"1|0||{aquaplane.AquaplaneSegments[0].SegmentPt1.Z}");
            for (int i = 0; i < aquaplane.AquaplaneSegments.Count; i++)
            {
                Data.AquaplaneSegment aquaplaneSegment = aquaplane.AquaplaneSegments[i];
                // Point numbers start at 2 because each segment row reports its end point
                // (SegmentPt2); point 1 came from the start point above.
                int pt = i + 2;                 
                double len = aquaplaneSegment.Length;
                double seglen = aquaplaneSegment.LengthSegment;
                double desheight = aquaplaneSegment.SegmentPt2.Z;
                double area = aquaplaneSegment.Area;
                double eao = aquaplaneSegment.EAO;
                double slope = aquaplaneSegment.Slope;
                double depth = aquaplaneSegment.Depth;
                double depthpred = aquaplaneSegment.DepthPredicted;
                ExcelDataList.Add($"{pt}|{len}|{seglen}|{desheight}|{area}|{eao}|{slope}|{depth}|{depthpred}");
                index += 1;
            }
            // Lands on row index+1; column C of this row later receives the SUM formula.
            ExcelDataList.Add("|Total (m)");
            ExcelDataList.Add("|||||||Warnings Legend");
            ExcelDataList.Add("");
            ExcelDataList.Add(""); ExcelDataList.Add(""); 
            // The three legend rows at index+6 to index+8 are coloured to match the conditional
            // formats on the depth columns; DepthRange needs at least three entries.
            ExcelDataList.Add($"|||||||*Between {aquaplane.DepthRange[0]} - {aquaplane.DepthRange[1]}mm");
            ExcelDataList.Add($"|||||||*Between {aquaplane.DepthRange[1]} - {aquaplane.DepthRange[2]}mm");
            ExcelDataList.Add($"|||||||*Greater than {aquaplane.DepthRange[2]}mm");
            ExcelDataList.Add("");
            ExcelDataList.Add("|||||||Flow Path > 60m");

            ExcelDataArray = new string[ExcelDataList.Count, 9];

            // A row with fewer than 9 fields throws IndexOutOfRange at its first missing field,
            // and the empty catch keeps the columns already assigned, so "" fills only column A
            // and the point-1 row fills A to D. Fields past the ninth are ignored.
            for (int i = 0; i < ExcelDataList.Count; i++)
            {
                string[] value = ExcelDataList[i].Split('|');
                try
                {
                    ExcelDataArray[i, 0] = value[0]; ExcelDataArray[i, 1] = value[1]; ExcelDataArray[i, 2] = value[2]; ExcelDataArray[i, 3] = value[3]; ExcelDataArray[i, 4] = value[4];
                    ExcelDataArray[i, 5] = value[5]; ExcelDataArray[i, 6] = value[6]; ExcelDataArray[i, 7] = value[7]; ExcelDataArray[i, 8] = value[8];
                }
                catch (Exception) { }
            }
        }

        private void FormatDataCells()
        {
            Excel.Range row1 = ws.Range["A1"];
            row1.Font.Bold = true; row1.Font.Underline = true;
            // index+10 is the last staged row ("Flow Path > 60m"), so the whole report below the
            // title gets size 10.
            Excel.Range dataCells = ws.Range[ws.Cells[2, 1], ws.Cells[index + 10, 9]];
            dataCells.Font.Size = 10;
            // These are the label rows: project information, version, each input label and the
            // prediction title.
            dataCells = ws.Range["3:3,6:6,9:9,12:12,15:15,18:18,27:27"];
            dataCells.Font.Bold = true;
            ws.Range["A4:D4"].Merge();
            Excel.Range dataCell = ws.Range["A4"];
            // Color packs red + green*256 + blue*65536; the same fill marks every entry box in the
            // header block.
            dataCell.Interior.Color = 204 + 255 * 256 + 204 * 65536;
            ws.Range["H4:I4"].Merge();
            dataCell = ws.Range["H4"];
            dataCell.Font.Size = 8.5; dataCell.Interior.Color = 204 + 255 * 256 + 204 * 65536;
            dataCell.WrapText = true;
            ws.Range["A7:C7"].Merge();
            dataCell = ws.Range["A7"];
            dataCell.Interior.Color = 204 + 255 * 256 + 204 * 65536;
            ws.Range["E7:F7"].Merge();
            dataCell = ws.Range["E7"];
            dataCell.Interior.Color = 204 + 255 * 256 + 204 * 65536;
            ws.Range["H7:I7"].Merge();
            dataCell = ws.Range["H7"];
            dataCell.Interior.Color = 204 + 255 * 256 + 204 * 65536;
            dataCell = ws.Range["A4:D4, H4:I4, A7:C7, E7:F7, H7:I7, A10, A13, A16, A19"];
            dataCell.HorizontalAlignment = Excel.XlHAlign.xlHAlignLeft;
            dataCell.Interior.Color = 204 + 255 * 256 + 204 * 65536;
            dataCell.Borders.LineStyle = Excel.XlLineStyle.xlContinuous;
            dataCell.Borders.Weight = 2;
            dataCell = ws.Range["A10, A13, A16"];
            // Only the three numeric inputs are converted; A19 holds High/Low text.
            ConvertStringToNumber(dataCell);
            dataCell = ws.Range[ws.Cells[28, 1], ws.Cells[29, 9]];
            dataCell.VerticalAlignment = Excel.XlVAlign.xlVAlignTop;
            dataCell.HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
            dataCell.WrapText = true;
            // Columns A to G span both header rows, while H28:I28 is merged sideways so the depth
            // heading sits over the two T columns of row 29.
            ws.Range["A28:A29"].Merge();
            ws.Range["B28:B29"].Merge();
            ws.Range["C28:C29"].Merge();
            ws.Range["D28:D29"].Merge();
            ws.Range["E28:E29"].Merge();
            ws.Range["F28:F29"].Merge();
            ws.Range["G28:G29"].Merge();
            ws.Range["H28:I28"].Merge();
            dataCell = ws.Range[ws.Cells[28, 1], ws.Cells[29, 9]];
            dataCell.Borders.Weight = 2;
            dataCell.Borders.LineStyle = Excel.XlLineStyle.xlContinuous;
            dataCell = ws.Range[ws.Cells[28, 1], ws.Cells[28, 9]];
            dataCell.RowHeight = 15;
            dataCell = ws.Range[ws.Cells[30, 1], ws.Cells[index, 9]];
            dataCell.HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
            dataCell.Borders.LineStyle = Excel.XlLineStyle.xlContinuous;
            dataCell.Borders.Weight = 2;
            // A double bottom border under C(index+1) marks the total cell filled by the SUM
            // formula below.
            dataCell = ws.Range[ws.Cells[index + 1, 3], ws.Cells[index + 1, 3]];
            dataCell.HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
            dataCell.Borders[Excel.XlBordersIndex.xlEdgeBottom].Weight = 2;
            dataCell.Borders[Excel.XlBordersIndex.xlEdgeBottom].LineStyle = Excel.XlLineStyle.xlDouble;
            // The merged block holds the guideline text produced by the CONCATENATE formula
            // written further down.
            ws.Range[ws.Cells[index + 3, 8], ws.Cells[index + 5, 9]].Merge();
            dataCell = ws.Range[ws.Cells[index + 3, 8], ws.Cells[index + 5, 9]];
            dataCell.Font.Size = 8.5;
            dataCell.VerticalAlignment = Excel.XlVAlign.xlVAlignTop;
            dataCell.WrapText = true;
            dataCell = ws.Range[ws.Cells[index + 2, 8], ws.Cells[index + 2, 9]];
            dataCell.Borders[Excel.XlBordersIndex.xlEdgeBottom].Weight = 2;
            // These three rows are the legend swatches, coloured like the three conditional format
            // rules (yellow, accent 2, red per the colour list below).
            dataCell = ws.Range[ws.Cells[index + 6, 8], ws.Cells[index + 6, 9]];
            dataCell.Interior.Color = 65535;
            dataCell = ws.Range[ws.Cells[index + 7, 8], ws.Cells[index + 7, 9]];
            dataCell.Interior.ThemeColor = Excel.XlThemeColor.xlThemeColorAccent2;
            dataCell = ws.Range[ws.Cells[index + 8, 8], ws.Cells[index + 8, 9]];
            dataCell.Interior.Color = 255;
            dataCell = ws.Range[ws.Cells[index + 6, 8], ws.Cells[index + 8, 9]];
            dataCell.Borders.LineStyle = Excel.XlLineStyle.xlContinuous;
            dataCell.Borders.Weight = 2;
            dataCell = ws.Range[ws.Cells[index + 10, 8], ws.Cells[index + 10, 9]];
            dataCell.Interior.ThemeColor = Excel.XlThemeColor.xlThemeColorLight1;
            dataCell.Font.ThemeColor = Excel.XlThemeColor.xlThemeColorDark1;
            // Position and size are in points on the active sheet, which is ws since the workbook
            // has one sheet.
            Excel.Shape textBoxOne = wb.ActiveSheet.Shapes.AddTextbox(Microsoft.Office.Core.MsoTextOrientation.msoTextOrientationHorizontal, 100, 130, 380, 230);
            textBoxOne.TextFrame2.VerticalAnchor = Microsoft.Office.Core.MsoVerticalAnchor.msoAnchorMiddle;
            textBoxOne.TextFrame2.TextRange.Font.Size = 8;
            textBoxOne.TextFrame2.HorizontalAnchor = Microsoft.Office.Core.MsoHorizontalAnchor.msoAnchorCenter;
            textBoxOne.TextFrame2.TextRange.Characters.Text = "Optional - Paste screen shot of flow path contours";
            // Numbers are needed so SUM, the conditional formats and the chart treat the values as
            // numeric; the "Total (m)" text in this range fails TryParse and stays text.
            dataCells = ws.Range[ws.Cells[30, 1], ws.Cells[index + 1, 9]].Cells;
            ConvertStringToNumber(dataCells);
            dataCell = ws.Range[ws.Cells[30, 2], ws.Cells[index + 1, 9]];
            dataCell.NumberFormat = "0.00";
            // For three segments index is 33, so C34 gets =SUM(C30:C33); C30 is blank for point 1.
            ws.Cells[index + 1, 3] = $"=SUM(C30:C{index})";
            // A16 holds the design speed and A19 the High/Low friction text.
            ws.Cells[index + 3, 8] = "= CONCATENATE(\"Guidelines for water film depth for design speed \", A16, \"km/h & friction \" , A19)";
            dataCell = ws.Range[ws.Cells[30, 8], ws.Cells[index, 9]];
            // The rules apply to both depth columns (H and I) of the data rows, and each xlBetween
            // rule includes both of its bounds.
            dataCell.FormatConditions.Add(Excel.XlFormatConditionType.xlCellValue, Excel.XlFormatConditionOperator.xlBetween, aquaplane.DepthRange[0],
                aquaplane.DepthRange[1]).Interior.Color = 65535;
            dataCell.FormatConditions.Add(Excel.XlFormatConditionType.xlCellValue, Excel.XlFormatConditionOperator.xlBetween, aquaplane.DepthRange[1],
                aquaplane.DepthRange[2]).Interior.ThemeColor = Excel.XlThemeColor.xlThemeColorAccent2;
            dataCell.FormatConditions.Add(Excel.XlFormatConditionType.xlCellValue, Excel.XlFormatConditionOperator.xlGreaterEqual,
                aquaplane.DepthRange[2]).Interior.Color = 255;
            dataCell = ws.Range["A1"];
        }

        private void AddGraphtoWorksheet()
        {
            // Top is (index+2)*15 points, which relies on rows of 15 points to start the chart
            // just below the total row, e.g. 525 for index 33.
            Excel.Chart chart = ws.ChartObjects().Add(5, (index + 2) * 15, 320, 200).Chart;
            chart.ChartType = Excel.XlChartType.xlXYScatterLines;
            Excel.Range xAxis = ws.Range["B30:B" + index];
            // The series added from column B is then given explicit X values (distance, column B)
            // and Y values (height, column D) for rows 30 to index.
            chart.SetSourceData(xAxis);

            chart.FullSeriesCollection(1).Name = "=\"Flow Path Profile\""; chart.FullSeriesCollection(1).XValues = "=Aquaplaning!$B$30:$B$" + index;
            chart.FullSeriesCollection(1).Values = "=Aquaplaning!$D$30:$D$" + index;
            int pointNumber = 1;
            // Labels run 1, 2, 3… in row order, matching the Point column.
            foreach (Excel.Point point in chart.FullSeriesCollection(1).Points())
            {
                point.HasDataLabel = true;
                point.DataLabel.Font.Size = 8;
                point.DataLabel.Text = pointNumber.ToString();
                point.DataLabel.Position = Excel.XlDataLabelPosition.xlLabelPositionBelow;
                pointNumber++;
            }
            // The title font is reached through the application Selection, so it depends on the
            // Select call just before it.
            chart.ChartTitle.Select();
            _excel.Selection.Format.TextFrame2.TextRange.Font.Size = 12;
            chart.SetElement(Microsoft.Office.Core.MsoChartElementType.msoElementLegendNone);
            Excel.Axis axis = chart.Axes(Excel.XlAxisType.xlCategory, Excel.XlAxisGroup.xlPrimary);
            axis.HasTitle = true; axis.AxisTitle.Text = "Length along flow path (m)";
            // The X axis runs from the first to the last distance value.
            axis.MinimumScale = double.Parse(ws.Cells[30, 2].Value.ToString());
            axis.MaximumScale = double.Parse(ws.Cells[index, 2].Value.ToString());
            axis = chart.Axes(Excel.XlAxisType.xlValue, Excel.XlAxisGroup.xlPrimary);
            axis.HasTitle = true; axis.AxisTitle.Text = "Vertical Design Height (m)";
            axis.TickLabels.NumberFormat = "0.0";
            // Y axis bounds come from the last row's height minus 1 and the first row's height
            // plus 0.5, e.g. 100.0 at row 30 and 98.2 at the last row give 97.2 to 100.5.
            axis.MinimumScale = double.Parse(ws.Cells[index, 4].Value.ToString()) - 1;
            axis.MaximumScale = double.Parse(ws.Cells[30, 4].Value.ToString()) + 0.5;
        }

        /// <summary>
        /// Cells written from the string grid hold text; this replaces text that parses as a double
        /// in the current culture (the culture the interpolated strings were formatted with) and
        /// leaves empty and non-numeric cells as they are.
        /// </summary>
        private void ConvertStringToNumber(Excel.Range formatRange)
        {
            foreach (Excel.Range cell in formatRange)
            {
                string text = cell.Value as string;
                if (text != null && Double.TryParse(text, out double number))
                { cell.Value = number; }
            }
        }
        /// <summary>
        /// The xlWBATWorksheet template yields a workbook with a single worksheet.
        /// </summary>
        public void CreateNewWorkbook() { wb = _excel.Workbooks.Add(Excel.XlWBATemplate.xlWBATWorksheet); }

        /// <summary>
        /// Selects the first existing sheet rather than adding one.
        /// </summary>
        public void CreateNewSheet() { ws = wb.Worksheets[1]; }

        /// <summary>
        /// Row and col are 0-based here; an empty cell returns "".
        /// </summary>
        public string ReadCell(int row, int col)
        {
            //Need to increment as c# defaults to 0 base.
            row++; col++;
            if (ws.Cells[row, col].Value2 != null)
            { return ws.Cells[row, col].Value2.ToString(); }
            else
            { return ""; }
        }

        public void WriteRange(int startRow, int startCol, int endRow, int endCol, string[,] writeString)
        {
            ws.Range[ws.Cells[startRow + 1, startCol + 1], ws.Cells[endRow, endCol]].Value2 = writeString;
        }

        /// <summary>
        /// Unlike ReadCell and WriteToCell, these bounds are passed straight to Cells, so they are
        /// 1-based Excel indices.
        /// </summary>
        public string[,] ReadRange(int startRow, int startCol, int endRow, int endCol)
        {
            Excel.Range range = ws.Range[ws.Cells[startRow, startCol], ws.Cells[endRow, endCol]];
            object[,] allCellValues = range.Value2;
            // Excel returns a 1-based object array; every row and column of the range is copied,
            // and an empty cell gives "".
            string[,] allCellStrings = new string[endRow - startRow + 1, endCol - startCol + 1];
            for (int i = 1; i <= endRow - startRow + 1; i++) { for (int j = 1; j <= endCol - startCol + 1; j++) { allCellStrings[i - 1, j - 1] = Convert.ToString(allCellValues[i, j]); } }
            return allCellStrings;
        }

        public void WriteToCell(int row, int col, string txt)
        {
            //Need to increment as c# defaults to 0 base.
            row++; col++;
            ws.Cells[row, col].Value2 = txt;
        }

        public void Save() { wb.Save(); }

        public void SaveAs(string path)
        {
            wb.SaveAs(path);
        }

        /// <summary>
        /// sheetNumber is the 1-based Excel worksheet index.
        /// </summary>
        public void SelectWorksheet(int sheetNumber) { ws = wb.Worksheets[sheetNumber]; }

        /// <summary>
        /// ws is not changed, so it should not point at the deleted sheet afterwards.
        /// </summary>
        public void DeleteWorksheet(int sheetNumber) { wb.Worksheets[sheetNumber].Delete(); }

        public void ProtectSheet() { ws.Protect(); }

        public void ProtectSheet(string password) { ws.Protect(password); }

        public void UnprotectSheet() { ws.Unprotect(); }

        public void UnprotectSheet(string password) { ws.Unprotect(password); }

        public void Close() { wb.Close(); }

        /* FIXED RGB COLOUR COLORS
         * Black = 0
         * White = 16777215
         * Red = 255
         * Green = 65280
         * Blue = 16711680
         * Magenta = 16711935
         * Yellow = 65535
         * Cyan = 16776960
         */
    }
}
