/*
 * Wraps the workbook's EPPlus sheet collection. It checks names, and indexes from 1 to Count,
 * before adding, fetching or deleting sheets, and it returns status codes instead of throwing.
 */
using System;
using System.Linq;
using OfficeOpenXml;
using RalsaLix;

namespace ExcelAPI_CS {
  using HRESULT = System.Int32;

  public class Worksheets {
    private ExcelWorksheets worksheets;

    public Worksheets(ExcelWorksheets worksheets) {
      this.worksheets = worksheets;
    }

    public HRESULT Add(string name, out Worksheet sheet) {
      // A duplicate name returns E_FAIL, and a name EPPlus rejects with ArgumentException returns
      // E_INVALIDARG.
      if (Exists(name)) {
        sheet = null;
        return ErrorConstants.E_FAIL;
      }

      try {
        sheet = new Worksheet(worksheets.Add(name));
      }
      catch (ArgumentException) {
        sheet = null;
        return ErrorConstants.E_INVALIDARG;
      }

      return ErrorConstants.S_OK;
    }

    public HRESULT Item(string name, out Worksheet sheet) {
      if (!Exists(name)) {
        sheet = null;
        return ErrorConstants.E_INVALIDARG;
      }

      sheet = new Worksheet(worksheets[name]);
      return ErrorConstants.S_OK;
    }

    /// <summary>
    /// Only indexes from 1 through Count are passed on; any other index returns E_INVALIDARG.
    /// </summary>
    public HRESULT Item(int index, out Worksheet sheet) {
      if (index < 1 || index > worksheets.Count) {
        sheet = null;
        return ErrorConstants.E_INVALIDARG;
      }

      sheet = new Worksheet(worksheets[index]);
      return ErrorConstants.S_OK;
    }

    public HRESULT Remove(string name) {
      if (!Exists(name))
        return ErrorConstants.E_INVALIDARG;

      worksheets.Delete(name);
      return ErrorConstants.S_OK;
    }

    public HRESULT Remove(int index) {
      if (index < 1 || index > worksheets.Count)
        return ErrorConstants.E_INVALIDARG;

      worksheets.Delete(index);
      return ErrorConstants.S_OK;
    }

    public void RemoveAll() {
      // Reversing the order to avoid re-indexing the sheets after each delete.
      foreach (var sheet in worksheets.Reverse())
        worksheets.Delete(sheet);
    }

    /// <summary>
    /// Returns the sheet count itself, not a status.
    /// </summary>
    public HRESULT GetCount() {
      return worksheets.Count;
    }

    /// <summary>
    /// Treats a null result from the name indexer as an absent sheet. The name-based Add, Item and
    /// Remove all call this first.
    /// </summary>
    public bool Exists(string name) {
      var sheet = worksheets[name];
      return sheet != null;
    }
  }
}
