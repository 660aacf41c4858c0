/*
 * Wraps one EPPlus worksheet: it hands out Cell wrappers by 1-based position, renames the sheet
 * and searches cell text. Find converts each cell value to text and filters it by a match mode and
 * by position after a start cell. It then returns the first hit in row or column order, or S_FALSE
 * when nothing matches.
 */
using System;
using System.Linq;
using OfficeOpenXml;
using RalsaLix;

namespace ExcelAPI_CS {
  using HRESULT = System.Int32;

  public class Worksheet {
    private ExcelWorksheet worksheet;

    public Worksheet(ExcelWorksheet worksheet) {
      this.worksheet = worksheet;
    }

    public HRESULT Cells(HRESULT row, HRESULT column, out Cell cell) {
      ExcelRange range;

      try {
        // An address EPPlus rejects with ArgumentException becomes E_INVALIDARG and a null cell.
        range = worksheet.Cells[row, column];
      }
      catch (ArgumentException) {
        cell = null;
        return ErrorConstants.E_INVALIDARG;
      }

      cell = new Cell(range);
      return ErrorConstants.S_OK;
    }

    public string GetName() {
      return worksheet.Name;
    }

    public HRESULT SetName(string name) {
      // An existing sheet with that name returns E_FAIL before any rename is tried. Any exception
      // from the rename itself returns E_INVALIDARG.
      if (worksheet.Workbook.Worksheets[name] != null)
        return ErrorConstants.E_FAIL;

      try {
        worksheet.Name = name;
        return ErrorConstants.S_OK;
      }
      catch (Exception) {
        return ErrorConstants.E_INVALIDARG;
      }
    }

    public HRESULT Find(string text, HRESULT comparison, HRESULT row, HRESULT column,
      HRESULT searchorder, bool matchcase, out Cell cell) {

      if (string.IsNullOrEmpty(text)) {
        cell = null;
        return ErrorConstants.E_FAIL;
      }

      // matchcase picks culture-aware comparison with or without case.
      StringComparison strcomp = matchcase ?
        StringComparison.CurrentCulture : StringComparison.CurrentCultureIgnoreCase;

      Func<string, string, bool> MatchesSearch;
      // comparison 0 means equal text, 1 means prefix and 2 means substring. Null cell values
      // never match, because the lifted comparison with null is false.
      switch (comparison) {
        case 0:
          MatchesSearch = (s1, s2) => s2?.Equals(s1, strcomp) ?? false;
          break;
        case 1:
          MatchesSearch = (s1, s2) => s2?.StartsWith(s1, strcomp) ?? false;
          break;
        case 2:
          MatchesSearch = (s1, s2) => s2?.IndexOf(s1, strcomp) >= 0;
          break;
        default:
          cell = null;
          return ErrorConstants.E_INVALIDARG;
      }

      if (row > worksheet.Cells.End.Row || column > worksheet.Cells.End.Column) {
        cell = null;
        return ErrorConstants.S_FALSE;
      }

      HRESULT startrow, startcolumn;
      Func<int, int, bool> IsCellInRange;
      // The start cell is excluded. With searchorder 0, row 2 and column 3, the scan begins at row
      // 2 column 4 and then covers all of row 3 onward. Passing 0 for both searches from A1
      // inclusive.
      switch (searchorder) {
        case 0:
          startrow = Math.Max(row, 1);
          startcolumn = 1;
          IsCellInRange = (r, c) => r > row || (r == row && c > column);
          break;
        case 1:
          startrow = 1;
          startcolumn = Math.Max(column, 1);
          IsCellInRange = (r, c) => c > column || (c == column && r > row);
          break;
        default:
          cell = null;
          return ErrorConstants.ERR_INVALIDARG_4;
      }

      var cells = worksheet.Cells[startrow, startcolumn, 
        worksheet.Cells.End.Row, worksheet.Cells.End.Column];

      var matches = from c in cells.Cast<ExcelRangeBase>()
                    where MatchesSearch(text, c.Value?.ToString()) && IsCellInRange(c.Start.Row, c.Start.Column)
                    select c;

      ExcelRangeBase match;
      switch (searchorder) {
        case 0:
          match = matches.FirstOrDefault();
          break;
        case 1:
          // Candidates are re-sorted by column, then by row, so the first hit follows column
          // order.
          match = matches.OrderBy(c => c.Start.Column).ThenBy(c => c.Start.Row).FirstOrDefault();
          break;
        default:
          cell = null;
          return ErrorConstants.ERR_INVALIDARG_4;
      }

      if (match == null) {
        cell = null;
        return ErrorConstants.S_FALSE;
      }

      cell = new Cell(match);
      return ErrorConstants.S_OK;
    }
  }
}
