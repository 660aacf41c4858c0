/*
 * Owns an EPPlus package, created new with one sheet named by defaultSheetName or loaded from an
 * existing file, and saves it under a given name. Disposing it releases the package.
 */
using System;
using System.IO;
using OfficeOpenXml;
using RalsaLix;

namespace ExcelAPI_CS {
  using HRESULT = System.Int32;

  public class Workbook : IDisposable {
    public static string defaultSheetName = "Sheet1";

    private ExcelPackage package;

    public Workbook() {
      package = new ExcelPackage();
      package.Workbook.Worksheets.Add(defaultSheetName);
    }

    public Workbook(string filename) {
      FileInfo file = new FileInfo(filename);
      // A missing file throws FileNotFoundException, and any failure while loading is rethrown as
      // IOException.
      if (!file.Exists)
        throw new FileNotFoundException("file " + filename + " not found");

      try {
        package = new ExcelPackage(file);
      }
      catch (Exception) {
        throw new IOException("file cannot be loaded");
      }
    }

    public HRESULT SaveAs(string filename) {
      // Only InvalidOperationException is mapped to E_ACCESSDENIED; other exceptions reach the
      // caller.
      try {
        package.SaveAs(new FileInfo(filename));
        return ErrorConstants.S_OK;
      }
      catch (InvalidOperationException) {
        return ErrorConstants.E_ACCESSDENIED;
      }
    }

    public Worksheets GetWorksheets() {
      return new Worksheets(package.Workbook.Worksheets);
    }

    #region IDisposable Support
    private bool disposedValue; // false by default

    /// <summary>
    /// disposedValue makes repeated calls no-ops.
    /// </summary>
    protected virtual void Dispose(bool disposing) {
      if (!disposedValue) {
        if (disposing)
          package.Dispose();

        disposedValue = true;
      }
    }

    public void Dispose() {
      Dispose(true);
    }
    #endregion
  }
}
