/*
 * Kinds of cell content that Cell.GetValueType can report.
 */
namespace ExcelAPI_CS {
  public enum ExcelDataType {
    ExcelEmpty = 0,
    ExcelDouble = 1,
    ExcelString = 2,
    ExcelDate = 3,
    ExcelTimespan = 4,
    ExcelBool = 5,
    ExcelError = 6
  }
}
