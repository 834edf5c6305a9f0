// Stand-in for the Microsoft Excel host program (Microsoft.Office.Interop.Excel): the Xl* enums
// the report export passes. Excel itself is not rebuilt; see Application.cs.
namespace Microsoft.Office.Interop.Excel
{
    public enum XlHAlign { xlHAlignCenter, xlHAlignLeft }

    public enum XlVAlign { xlVAlignCenter }

    public enum XlLineStyle { xlContinuous, xlLineStyleNone }

    public enum XlBordersIndex { xlEdgeTop, xlEdgeBottom }

    public enum XlFileFormat { xlCSV }

    public enum XlSaveAsAccessMode { xlNoChange }

    public enum XlFixedFormatType { xlTypePDF }

    public enum XlFixedFormatQuality { xlQualityStandard }
}
