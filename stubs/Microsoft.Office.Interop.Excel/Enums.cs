// Stand-in for the Excel interop enums that 015 names, with Excel's own values.
namespace Microsoft.Office.Interop.Excel
{
    public enum XlBordersIndex { xlDiagonalDown = 5, xlDiagonalUp = 6, xlEdgeLeft = 7, xlEdgeTop = 8, xlEdgeBottom = 9, xlEdgeRight = 10, xlInsideVertical = 11, xlInsideHorizontal = 12 }
    public enum XlBorderWeight { xlHairline = 1, xlThin = 2, xlMedium = -4138, xlThick = 4 }
    public enum XlLineStyle { xlContinuous = 1, xlDash = -4115, xlDashDot = 4, xlDashDotDot = 5, xlDot = -4118, xlDouble = -4119, xlSlantDashDot = 13, xlLineStyleNone = -4142 }
    public enum XlHAlign { xlHAlignCenter = -4108, xlHAlignCenterAcrossSelection = 7, xlHAlignDistributed = -4117, xlHAlignFill = 5, xlHAlignGeneral = 1, xlHAlignJustify = -4130, xlHAlignLeft = -4131, xlHAlignRight = -4152 }
    public enum XlVAlign { xlVAlignBottom = -4107, xlVAlignCenter = -4108, xlVAlignDistributed = -4117, xlVAlignJustify = -4130, xlVAlignTop = -4160 }
    /// <summary>
    /// Only the members used are declared: Excel's xlShiftToRight, xlSheetVeryHidden and its other
    /// sheet types, among others, have no counterpart here.
    /// </summary>
    public enum XlInsertShiftDirection { xlShiftDown = -4121 }
    public enum XlSheetVisibility { xlSheetVisible = -1, xlSheetHidden = 0 }
    public enum XlSheetType { xlWorksheet = -4167 }
    public enum XlSaveAsAccessMode { xlNoChange = 1 }
    public enum XlReferenceStyle { xlA1 = 1, xlR1C1 = -4150 }
}

namespace Microsoft.Office.Core
{
    // Stand-in for the one enum of the Office core library that 015 names (Shapes.AddLabel).
    public enum MsoTextOrientation { msoTextOrientationHorizontal = 1 }
}
