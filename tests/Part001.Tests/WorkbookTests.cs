/*
 * Checks the workbook wrapper end to end, with each test working in its own temporary folder. Most
 * of its calls return status codes instead of throwing, so every step is asserted against an
 * expected code as well as its value. Several tests save a workbook and open it again to check
 * what survives the file. Two tests write their input with EPPlus directly, so the wrapper must
 * read number formats and colours it did not write itself. The helpers At and First assert S_OK,
 * so a failed lookup stops a test at the lookup and not later at a null.
 */
using System;
using System.IO;
using ExcelAPI_CS;
using OfficeOpenXml;
using Xunit;

namespace Part001.Tests
{
    public class WorkbookTests : IDisposable
    {
        /// <summary>
        /// S_OK, S_FALSE, E_FAIL and E_INVALIDARG are the standard COM HRESULT values as signed
        /// ints. ERR_INVALIDARG_4 is what Find is expected to return when its fifth argument is out
        /// of range.
        /// </summary>
        const int S_OK = 0, S_FALSE = 1, E_FAIL = -2147467259, E_INVALIDARG = -2147024809, ERR_INVALIDARG_4 = -2147090422;
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own GUID-named folder
        /// and shares no files. Dispose deletes the folder with everything in it.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "p001-" + Guid.NewGuid().ToString("N"));

        public WorkbookTests() { Directory.CreateDirectory(dir); }

        public void Dispose() { Directory.Delete(dir, true); }

        /// <summary>
        /// Row and column start at 1; row 0 gives E_INVALIDARG, as
        /// NumbersFromAFileAreTypedByTheirFormat checks.
        /// </summary>
        static Cell At(Worksheet sheet, int row, int column)
        {
            Assert.Equal(S_OK, sheet.Cells(row, column, out Cell cell));
            return cell;
        }

        /// <summary>
        /// The int overload of Item is 1-based. A new workbook holds one sheet, named
        /// Workbook.defaultSheetName.
        /// </summary>
        static Worksheet First(Workbook book)
        {
            Assert.Equal(S_OK, book.GetWorksheets().Item(1, out Worksheet sheet));
            return sheet;
        }

        [Fact]
        public void NewWorkbookIsSavedAndOpenedAgain()
        {
            string file = Path.Combine(dir, "a.xlsx");
            using (var book = new Workbook())
            {
                At(First(book), 2, 3).SetValue("kept");
                Assert.Equal(S_OK, book.SaveAs(file));
            }
            using (var book = new Workbook(file))
            {
                Assert.Equal(Workbook.defaultSheetName, First(book).GetName());
                Assert.Equal(S_OK, At(First(book), 2, 3).GetValue(out string text));
                Assert.Equal("kept", text);
            }
            // Unlike the other calls, opening reports failure by exception. A missing path gives
            // FileNotFoundException. A text file with an .xlsx name gives IOException.
            Assert.Throws<FileNotFoundException>(() => new Workbook(Path.Combine(dir, "missing.xlsx")));
            File.WriteAllText(Path.Combine(dir, "bad.xlsx"), "not a workbook");
            Assert.Throws<IOException>(() => new Workbook(Path.Combine(dir, "bad.xlsx")));
        }

        [Fact]
        public void SheetsAreAddedFoundRenamedAndRemoved()
        {
            // The new book already holds the default sheet, so adding "Data" makes the count 2. A
            // duplicate name gives E_FAIL, while an empty name gives E_INVALIDARG.
            using (var book = new Workbook())
            {
                Worksheets sheets = book.GetWorksheets();
                Assert.Equal(S_OK, sheets.Add("Data", out Worksheet data));
                Assert.Equal(E_FAIL, sheets.Add("Data", out _));
                Assert.Equal(E_INVALIDARG, sheets.Add("", out _));
                Assert.Equal(2, sheets.GetCount());
                Assert.Equal(S_OK, sheets.Item("Data", out Worksheet byName));
                Assert.Equal("Data", byName.GetName());
                // Index 3 is one past the two sheets; an unknown name fails the same way.
                Assert.Equal(E_INVALIDARG, sheets.Item(3, out _));
                Assert.Equal(E_INVALIDARG, sheets.Item("none", out _));
                // Renaming to a name in use gives E_FAIL, whether that name is the sheet's own or
                // the default sheet's.
                Assert.Equal(E_FAIL, data.SetName("Data"));
                Assert.Equal(E_FAIL, data.SetName(Workbook.defaultSheetName));
                Assert.Equal(S_OK, data.SetName("Renamed"));
                Assert.True(sheets.Exists("Renamed"));
                Assert.False(sheets.Exists("Data"));
                Assert.Equal(S_OK, sheets.Remove("Renamed"));
                // A second Remove of the same name finds nothing. Index 0 is invalid because
                // indices start at 1.
                Assert.Equal(E_INVALIDARG, sheets.Remove("Renamed"));
                Assert.Equal(E_INVALIDARG, sheets.Remove(0));
                sheets.Add("Two", out _);
                // Removing index 1, the default sheet, moves "Two" down to index 1, so positions
                // shift after each removal.
                Assert.Equal(S_OK, sheets.Remove(1));
                Assert.Equal(S_OK, sheets.Item(1, out Worksheet left));
                Assert.Equal("Two", left.GetName());
                sheets.Add("Three", out _);
                // RemoveAll is allowed to leave the workbook with no sheets at all.
                sheets.RemoveAll();
                Assert.Equal(0, sheets.GetCount());
            }
        }

        [Fact]
        public void ValuesKeepTheirTypesAcrossSaving()
        {
            string file = Path.Combine(dir, "v.xlsx");
            // Columns 1 to 8 each hold one kind of value. Column 9 is never written, so it must
            // read back as ExcelEmpty.
            using (var book = new Workbook())
            {
                Worksheet sheet = First(book);
                At(sheet, 1, 1).SetValue(2.5);
                At(sheet, 1, 2).SetValue("text");
                At(sheet, 1, 3).SetValue(new DateTime(2020, 5, 17));
                // A time on 1899-12-30 reads back as ExcelTimespan, while 2020-05-17 08:05 stays
                // ExcelDate. So a date on that base day is kept as a duration.
                At(sheet, 1, 4).SetValue(new DateTime(1899, 12, 30, 13, 30, 0));
                At(sheet, 1, 5).SetValue(true);
                At(sheet, 1, 6).SetValue(false);
                // A null string still reads back as ExcelString, with the text "#NV" and a centred
                // horizontal alignment.
                At(sheet, 1, 7).SetValue<string>(null);
                At(sheet, 1, 8).SetValue(new DateTime(2020, 5, 17, 8, 5, 0));
                book.SaveAs(file);
            }
            using (var book = new Workbook(file))
            {
                Worksheet sheet = First(book);
                var expected = new[] { ExcelDataType.ExcelDouble, ExcelDataType.ExcelString, ExcelDataType.ExcelDate,
                    ExcelDataType.ExcelTimespan, ExcelDataType.ExcelBool, ExcelDataType.ExcelBool, ExcelDataType.ExcelString,
                    ExcelDataType.ExcelDate, ExcelDataType.ExcelEmpty };
                for (int column = 1; column <= expected.Length; column++)
                {
                    Assert.Equal(S_OK, At(sheet, 1, column).GetValueType(out ExcelDataType type));
                    Assert.Equal(expected[column - 1], type);
                }
                Assert.Equal(S_OK, At(sheet, 1, 3).GetValue(out DateTime date));
                Assert.Equal(new DateTime(2020, 5, 17), date);
                Assert.Equal(S_OK, At(sheet, 1, 8).GetValue(out DateTime stamp));
                Assert.Equal(new DateTime(2020, 5, 17, 8, 5, 0), stamp);
                // GetValue does not convert between types: a text cell asked for a DateTime, or a
                // number cell asked for a string, gives E_FAIL.
                Assert.Equal(E_FAIL, At(sheet, 1, 2).GetValue(out DateTime _));
                Assert.Equal(E_FAIL, At(sheet, 1, 1).GetValue(out string _));
                Assert.Equal(S_OK, At(sheet, 1, 7).GetValue(out string missing));
                Assert.Equal("#NV", missing);
                Assert.Equal((int)OfficeOpenXml.Style.ExcelHorizontalAlignment.Center, At(sheet, 1, 7).GetHorizontalAlignment());
            }
        }

        [Fact]
        public void NumbersFromAFileAreTypedByTheirFormat()
        {
            string file = Path.Combine(dir, "f.xlsx");
            // Every cell holds 1.5, so only the number format decides the type. "mm:ss" gives
            // Timespan, "dd.mm" gives Date, and "0.00" and "General" give Double. The formula 1/0,
            // once Calculate has run, reads as ExcelError.
            using (var package = new ExcelPackage())
            {
                var sheet = package.Workbook.Worksheets.Add("S");
                string[] formats = { "mm:ss", "0.00", "dd.mm", "General" };
                for (int column = 1; column <= formats.Length; column++)
                {
                    sheet.Cells[1, column].Value = 1.5;
                    sheet.Cells[1, column].Style.Numberformat.Format = formats[column - 1];
                }
                sheet.Cells[1, 5].Formula = "1/0";
                sheet.Calculate();
                package.SaveAs(new FileInfo(file));
            }
            using (var book = new Workbook(file))
            {
                var expected = new[] { ExcelDataType.ExcelTimespan, ExcelDataType.ExcelDouble, ExcelDataType.ExcelDate, ExcelDataType.ExcelDouble, ExcelDataType.ExcelError };
                for (int column = 1; column <= expected.Length; column++)
                {
                    At(First(book), 1, column).GetValueType(out ExcelDataType type);
                    Assert.Equal(expected[column - 1], type);
                }
                Assert.Equal(S_OK, At(First(book), 1, 3).GetValue(out DateTime noon));
                // Read as an OLE date, 1.5 is day 1 after 1899-12-30 plus half a day, which is
                // 1899-12-31 at 12:00.
                Assert.Equal(new DateTime(1899, 12, 31, 12, 0, 0), noon);
                Assert.Equal(E_INVALIDARG, First(book).Cells(0, 1, out _));
            }
        }

        [Fact]
        public void LookIsSetWithinItsRanges()
        {
            using (var book = new Workbook())
            {
                // Each setter accepts a boundary value and rejects the values just past it.
                Cell cell = At(First(book), 3, 2);
                ExcelAPI_CS.Font font = cell.GetFont();
                Assert.Equal(0x000000, font.GetColor()); // unset is black
                Assert.Equal(S_OK, font.SetSize(12.5f));
                Assert.Equal(12.5f, font.GetSize());
                // Font sizes of 0.5 and 410 are rejected, while 12.5 is kept exactly.
                Assert.Equal(E_INVALIDARG, font.SetSize(0.5f));
                Assert.Equal(E_INVALIDARG, font.SetSize(410f));
                // Colours are ints in 0xBBGGRR order, so 0x0000FF is red and 0xFF0000 is blue.
                font.SetColor(0x0000FF); // Win32 order: red
                Assert.Equal(0x0000FF, font.GetColor());
                font.SetBold(true); font.SetItalic(true); font.SetUnderline(true);
                Assert.True(font.GetBold() && font.GetItalic() && font.GetUnderline());
                Interior fill = cell.GetInterior();
                Assert.Equal(0xFFFFFF, fill.GetColor()); // unset is white
                fill.SetColor(0xFF0000); // blue
                Assert.Equal(0xFF0000, fill.GetColor());
                // Horizontal alignment accepts 7 but rejects 8. Vertical alignment accepts 4 but
                // rejects -1.
                Assert.Equal(S_OK, cell.SetHorizontalAlignment(7));
                Assert.Equal(7, cell.GetHorizontalAlignment());
                Assert.Equal(E_INVALIDARG, cell.SetHorizontalAlignment(8));
                Assert.Equal(S_OK, cell.SetVerticalAlignment(4));
                Assert.Equal(4, cell.GetVerticalAlignment());
                Assert.Equal(E_INVALIDARG, cell.SetVerticalAlignment(-1));
                Assert.Equal(S_OK, cell.SetRowHeight(409.5));
                Assert.Equal(409.5, cell.GetRowHeight());
                // A row height of 409.5 is accepted, while NaN and 410 are rejected.
                Assert.Equal(E_INVALIDARG, cell.SetRowHeight(double.NaN));
                Assert.Equal(E_INVALIDARG, cell.SetRowHeight(410));
                Assert.Equal(S_OK, cell.SetColumnWidth(30));
                // The stored width may not equal 30 exactly, so the check uses precision 1, which
                // rounds both values to one decimal. A width of 256 is rejected.
                Assert.Equal(30, cell.GetColumnWidth(), 1);
                Assert.Equal(E_INVALIDARG, cell.SetColumnWidth(256));
                Assert.Equal(3, cell.GetRow());
                Assert.Equal(2, cell.GetColumn());
            }
        }

        [Fact]
        public void ColoursWithoutRgbReadAsTheUnsetOnes()
        {
            // Indexed colours have no RGB value. The font then reads as 0x000000 and the fill as
            // 0xFFFFFF, the same values an unset cell gives.
            string file = Path.Combine(dir, "c.xlsx");
            using (var package = new ExcelPackage())
            {
                // An indexed colour, like a theme colour, has no RGB value.
                var cell = package.Workbook.Worksheets.Add("S").Cells[1, 1];
                cell.Style.Font.Color.Indexed = 10;
                cell.Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
                cell.Style.Fill.BackgroundColor.Indexed = 12;
                package.SaveAs(new FileInfo(file));
            }
            using (var book = new Workbook(file))
            {
                Cell cell = At(First(book), 1, 1);
                Assert.Equal(0x000000, cell.GetFont().GetColor());
                Assert.Equal(0xFFFFFF, cell.GetInterior().GetColor());
            }
        }

        [Fact]
        public void FindFollowsComparisonOrderAndCase()
        {
            using (var book = new Workbook())
            {
                // The Find arguments are the text, a match mode, a start row and column, an order
                // and a case flag. Mode 0 needs the whole value, so "Alpha beta" at (1,3) is
                // passed over. Mode 1 accepts it for "alpha". Mode 2 finds "BETA" inside it. Order
                // 0 scans by rows and order 1 by columns. With the case flag set, "BETA" no longer
                // matches, which gives S_FALSE and a null cell.
                Worksheet sheet = First(book);
                At(sheet, 1, 3).SetValue("Alpha beta");
                At(sheet, 2, 1).SetValue("alpha");
                At(sheet, 3, 2).SetValue("ALPHA");
                At(sheet, 3, 3).SetValue(42.0);

                Assert.Equal(S_OK, sheet.Find("alpha", 0, 0, 0, 0, false, out Cell cell));
                Assert.Equal((2, 1), (cell.GetRow(), cell.GetColumn()));
                Assert.Equal(S_OK, sheet.Find("alpha", 0, 0, 0, 0, true, out cell));
                Assert.Equal((2, 1), (cell.GetRow(), cell.GetColumn()));
                Assert.Equal(S_OK, sheet.Find("alpha", 1, 0, 0, 0, false, out cell));
                Assert.Equal((1, 3), (cell.GetRow(), cell.GetColumn()));
                Assert.Equal(S_OK, sheet.Find("alpha", 1, 0, 0, 1, false, out cell));
                Assert.Equal((2, 1), (cell.GetRow(), cell.GetColumn()));
                // Scanning by columns after (2,1), column 1 has nothing below row 2. The next
                // match is "ALPHA" at (3,2), which comes before (1,3) in column 3.
                Assert.Equal(S_OK, sheet.Find("alpha", 1, 2, 1, 1, false, out cell)); // after (2,1) by columns
                Assert.Equal((3, 2), (cell.GetRow(), cell.GetColumn()));
                Assert.Equal(S_OK, sheet.Find("BETA", 2, 0, 0, 0, false, out cell));
                Assert.Equal((1, 3), (cell.GetRow(), cell.GetColumn()));
                // The number 42 is found by "4", so number cells are searched as text.
                Assert.Equal(S_OK, sheet.Find("4", 2, 0, 0, 0, false, out cell));
                Assert.Equal((3, 3), (cell.GetRow(), cell.GetColumn()));
                Assert.Equal(S_FALSE, sheet.Find("BETA", 2, 0, 0, 0, true, out cell));
                Assert.Null(cell);
                // Scanning by rows after (3,2) leaves only 42, and the "ALPHA" in the start cell
                // itself is not checked.
                Assert.Equal(S_FALSE, sheet.Find("alpha", 0, 3, 2, 0, false, out _)); // start cell excluded
                Assert.Equal(S_FALSE, sheet.Find("alpha", 0, 9, 1, 0, false, out _)); // beyond the used area
                // Empty text gives E_FAIL. Mode 3 gives E_INVALIDARG. Order 2 gives
                // ERR_INVALIDARG_4.
                Assert.Equal(E_FAIL, sheet.Find("", 0, 0, 0, 0, false, out _));
                Assert.Equal(E_INVALIDARG, sheet.Find("a", 3, 0, 0, 0, false, out _));
                Assert.Equal(ERR_INVALIDARG_4, sheet.Find("a", 0, 0, 0, 2, false, out _));
            }
        }
    }
}
