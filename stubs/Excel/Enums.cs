// Stand-in for Excel's interop (Microsoft.Office.Interop.Excel): the enums the report code names.
namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// Members count from 0, unlike Excel's own values (there xlContinuous is 1).
    /// </summary>
    public enum XlWBATemplate { xlWBATWorksheet }
    public enum XlHAlign { xlHAlignLeft, xlHAlignCenter }
    public enum XlVAlign { xlVAlignTop }
    public enum XlLineStyle { xlContinuous, xlDouble }
    public enum XlBordersIndex { xlEdgeBottom }
    public enum XlThemeColor { xlThemeColorDark1, xlThemeColorLight1, xlThemeColorAccent2 }
    public enum XlFormatConditionType { xlCellValue }
    public enum XlFormatConditionOperator { xlBetween, xlGreaterEqual }
    public enum XlChartType { xlXYScatterLines }
    public enum XlDataLabelPosition { xlLabelPositionBelow }
    public enum XlAxisType { xlCategory, xlValue }
    public enum XlAxisGroup { xlPrimary }
}
