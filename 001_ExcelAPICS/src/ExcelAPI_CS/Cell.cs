/*
 * Wraps one EPPlus cell range and reports its value, number format, alignment and row or column
 * size through COM-style status codes from ErrorConstants instead of exceptions. Reads classify
 * the stored object by its type and number format, and writes choose a format from the value.
 * GetFont and GetInterior return wrappers over the same range, so their changes reach this cell's
 * style.
 */
using System;
using System.Drawing;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using RalsaLix;

namespace ExcelAPI_CS {
  using HRESULT = System.Int32;

  public class Cell {
    public static string timeformat = "hh:mm:ss";
    public static string dateformat = "mm/dd/yyyy";
    public static string datetimeformat = "m/d/yy h:mm";

    /// <summary>
    /// Date letters are tested before time letters, so a format such as m/d/yy h:mm counts as a
    /// date, while m alone counts as time.
    /// </summary>
    private static char[] dateChars = new char[] { 'y', 'd' };
    private static char[] timeChars = new char[] { 'h', 'm', 's' };

    private ExcelRangeBase range;

    public Cell(ExcelRangeBase range) {
      this.range = range;
    }

    /// <summary>
    /// Tests the stored object's type in a fixed order. A null value fails every is test and
    /// reaches ExcelEmpty, while any unlisted type returns E_FAIL with type still set to
    /// ExcelEmpty.
    /// </summary>
    public HRESULT GetValueType(out ExcelDataType type) {
      if (range.Value is double) {
        string fmt = range.Style.Numberformat.Format;

        // Only the format separates dates and times from plain numbers: hh:mm:ss gives
        // ExcelTimespan, and General gives ExcelDouble.
        if (fmt.IndexOfAny(dateChars) != -1)
          type = ExcelDataType.ExcelDate;
        else if (fmt.IndexOfAny(timeChars) != -1)
          type = ExcelDataType.ExcelTimespan;
        else
          type = ExcelDataType.ExcelDouble;

        return ErrorConstants.S_OK;
      }

      if (range.Value is string) {
        type = ExcelDataType.ExcelString;
        return ErrorConstants.S_OK;
      }

      if (range.Value is DateTime) {
        if (range.Style.Numberformat.Format.IndexOfAny(dateChars) != -1)
          type = ExcelDataType.ExcelDate;
        else
          type = ExcelDataType.ExcelTimespan;

        return ErrorConstants.S_OK;
      }

      if (range.Value is bool) {
        type = ExcelDataType.ExcelBool;
        return ErrorConstants.S_OK;
      }

      if (range.Value == null) {
        type = ExcelDataType.ExcelEmpty;
        return ErrorConstants.S_OK;
      }

      if (range.Value is ExcelErrorValue) {
        type = ExcelDataType.ExcelError;
        return ErrorConstants.S_OK;
      }

      type = ExcelDataType.ExcelEmpty;
      return ErrorConstants.E_FAIL;
    }

    /// <summary>
    /// Succeeds only when the stored object already is a T. Nothing is converted, so a double read
    /// as int returns E_FAIL and default(T).
    /// </summary>
    public HRESULT GetValue<T>(out T value) {
      if (range.Value is T) {
        value = range.GetValue<T>();
        return ErrorConstants.S_OK;
      }

      value = default(T);
      return ErrorConstants.E_FAIL;
    }

    /// <summary>
    /// Falls back to reading a double as an OLE Automation date, whose fractional part is the time
    /// of day, so 0.5 means noon.
    /// </summary>
    public HRESULT GetValue(out DateTime value) {
      if (range.Value is DateTime) {
        value = range.GetValue<DateTime>();
        return ErrorConstants.S_OK;
      }

      double dvalue;
      if (GetValue<double>(out dvalue) == ErrorConstants.S_OK) {
        value = DateTime.FromOADate(dvalue);
        return ErrorConstants.S_OK;
      }

      value = default(DateTime);
      return ErrorConstants.E_FAIL;
    }

    /// <summary>
    /// A null argument writes the text #NV and centres it. A call such as SetValue(someDateTime)
    /// binds to the non-generic overload below instead.
    /// </summary>
    public HRESULT SetValue<T>(T value) {
      if (value == null) {
        range.Value = "#NV";
        range.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
      }
      else
        range.Value = value;

      return ErrorConstants.S_OK;
    }

    /// <summary>
    /// Values before the year 1900, such as a bare time of day on the default date, get timeformat.
    /// An exact midnight gets dateformat, and every other value gets datetimeformat.
    /// </summary>
    public HRESULT SetValue(DateTime value) {
      range.Value = value;
      if (value.CompareTo(new DateTime(1900, 1, 1)) < 0)
        range.Style.Numberformat.Format = timeformat;
      else if (value.Hour == 0 && value.Minute == 0 && value.Second == 0 && value.Millisecond == 0)
        range.Style.Numberformat.Format = dateformat;
      else
        range.Style.Numberformat.Format = datetimeformat;

      return ErrorConstants.S_OK;
    }

    public Font GetFont() {
      return new Font(range);
    }

    public Interior GetInterior() {
      return new Interior(range);
    }

    public HRESULT GetRow() {
      return range.Start.Row;
    }

    public HRESULT GetColumn() {
      return range.Start.Column;
    }

    public HRESULT GetHorizontalAlignment() {
      return (HRESULT)range.Style.HorizontalAlignment;
    }

    /// <summary>
    /// Accepts 0 to 7, cast straight to the EPPlus enum. Anything else returns E_INVALIDARG and
    /// leaves the style alone.
    /// </summary>
    public HRESULT SetHorizontalAlignment(HRESULT halign) {
      if (halign < 0 || halign > 7)
        return ErrorConstants.E_INVALIDARG;

      range.Style.HorizontalAlignment = (ExcelHorizontalAlignment)halign;
      return ErrorConstants.S_OK;
    }

    public HRESULT GetVerticalAlignment() {
      return (HRESULT)range.Style.VerticalAlignment;
    }

    public HRESULT SetVerticalAlignment(HRESULT valign) {
      if (valign < 0 || valign > 4)
        return ErrorConstants.E_INVALIDARG;

      range.Style.VerticalAlignment = (ExcelVerticalAlignment)valign;
      return ErrorConstants.S_OK;
    }

    public double GetRowHeight() {
      return range.Worksheet.Row(GetRow()).Height;
    }

    public HRESULT SetRowHeight(double height) {
      // NaN is rejected by name because every comparison with NaN is false, so it would otherwise
      // pass the range test.
      if (double.IsNaN(height) || height < 0.0 || height > 409.5)
        return ErrorConstants.E_INVALIDARG;

      range.Worksheet.Row(GetRow()).Height = height;
      return ErrorConstants.S_OK;
    }

    public double GetColumnWidth() {
      return range.Worksheet.Column(GetColumn()).Width;
    }

    public HRESULT SetColumnWidth(double width) {
      if (double.IsNaN(width) || width < 0.0 || width > 255.0)
        return ErrorConstants.E_INVALIDARG;

      range.Worksheet.Column(GetColumn()).Width = width;
      return ErrorConstants.S_OK;
    }
  }
}
