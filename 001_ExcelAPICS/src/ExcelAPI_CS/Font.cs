/*
 * Reads and writes the font of one cell range, checking size bounds and converting colours between
 * the sheet's hex RGB text and Win32 colour integers.
 */
using System;
using System.Drawing;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using RalsaLix;

namespace ExcelAPI_CS {
  using HRESULT = System.Int32;

  public class Font {
    private ExcelRangeBase range;

    public Font(ExcelRangeBase range) {
      this.range = range;
    }

    public float GetSize() {
      return range.Style.Font.Size;
    }

    public HRESULT SetSize(float size) {
      // Sizes from 1 to 409.5 are stored; anything else returns E_INVALIDARG and leaves the font
      // unchanged.
      if (size >= 1f && size <= 409.5) {
        range.Style.Font.Size = size;
        return ErrorConstants.S_OK;
      }

      return ErrorConstants.E_INVALIDARG;
    }

    /// <summary>
    /// Parses the stored hex text and returns it as a Win32 colour integer with red in the low
    /// byte, so pure red gives 255. An unset colour reads as black.
    /// </summary>
    public HRESULT GetColor() {
      ExcelFont font = range.Style.Font;
      Color color;

      if (!string.IsNullOrEmpty(font.Color.Rgb))
        color = ColorTranslator.FromHtml("#" + font.Color.Rgb);
      else
        color = Color.Black;

      return ColorTranslator.ToWin32(color);
    }

    public void SetColor(HRESULT color) {
      Color clr = ColorTranslator.FromWin32(color);
      range.Style.Font.Color.SetColor(clr);
    }

    public bool GetBold() {
      return range.Style.Font.Bold;
    }

    public void SetBold(bool bold) {
      range.Style.Font.Bold = bold;
    }

    public bool GetItalic() {
      return range.Style.Font.Italic;
    }

    public void SetItalic(bool italic) {
      range.Style.Font.Italic = italic;
    }

    public bool GetUnderline() {
      return range.Style.Font.UnderLine;
    }

    public void SetUnderline(bool underline) {
      range.Style.Font.UnderLine = underline;
    }
  }
}
