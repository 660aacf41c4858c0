/*
 * Gets and sets the fill colour of one cell range, using the same Win32 integer encoding as Font.
 */
using System;
using System.Drawing;
using OfficeOpenXml;
using OfficeOpenXml.Style;

namespace ExcelAPI_CS {
  using HRESULT = System.Int32;

  public class Interior {
    private ExcelRangeBase range;

    public Interior(ExcelRangeBase range) {
      this.range = range;
    }

    /// <summary>
    /// An unset background reads as white rather than failing.
    /// </summary>
    public HRESULT GetColor() {
      ExcelFill interior = range.Style.Fill;
      Color color;

      if (!string.IsNullOrEmpty(interior.BackgroundColor.Rgb))
        color = ColorTranslator.FromHtml("#" + interior.BackgroundColor.Rgb);
      else
        color = Color.White;

      return ColorTranslator.ToWin32(color);
    }

    public void SetColor(HRESULT color) {
      ExcelFill interior = range.Style.Fill;
      Color clr = ColorTranslator.FromWin32(color);

      // Patterns other than None are kept, so a patterned fill only gets its background colour
      // changed.
      if (interior.PatternType == ExcelFillStyle.None)
        // Change pattern type because it won't show the color.
        interior.PatternType = ExcelFillStyle.Solid;

      interior.BackgroundColor.SetColor(clr);
    }
  }
}
