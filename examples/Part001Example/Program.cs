/*
 * Picks a job by the first command-line word, runs it on the paths and values that follow, and
 * turns the outcome into the exit code. A job that returns a status code goes through Report,
 * giving 0 on success and 1 otherwise; show and find return 0 after printing. An export stopped by
 * an InvalidOperationException gives 1, and an unknown or missing job gives 2.
 */
using System;
using System.Linq;
using ExcelAPI_CS;

// Runs the spreadsheet, zip and presentation jobs of part 001 on the files named on the command line.
static class Program
{
    static int Main(string[] args)
    {
        switch (args.FirstOrDefault())
        {
            case "new":   // new <out.xlsx> [sheet ...]
                using (var book = new Workbook())
                {
                    // Every argument after the output path names a new sheet, and each Add result
                    // is printed.
                    foreach (string name in args.Skip(2))
                        Console.WriteLine($"add {name}: {book.GetWorksheets().Add(name, out _)}");
                    return Report(book.SaveAs(args[1]));
                }
            case "set":   // set <file.xlsx> <sheet> <row> <column> <value>: numbers, true/false, dates and text keep their types
                using (var book = new Workbook(args[1]))
                {
                    book.GetWorksheets().Item(args[2], out Worksheet sheet);
                    sheet.Cells(int.Parse(args[3]), int.Parse(args[4]), out Cell cell);
                    // The parsers are tried in this order, so "1" is stored as a number, "true" as
                    // a boolean, and only text that no parser accepts stays text. The number and
                    // date parsers follow the current culture.
                    if (double.TryParse(args[5], out double number)) cell.SetValue(number);
                    else if (bool.TryParse(args[5], out bool flag)) cell.SetValue(flag);
                    else if (DateTime.TryParse(args[5], out DateTime date)) cell.SetValue(date);
                    else cell.SetValue(args[5]);
                    return Report(book.SaveAs(args[1]));
                }
            case "show":  // show <file.xlsx> <sheet> <rows> <columns>
                using (var book = new Workbook(args[1]))
                {
                    Worksheets sheets = book.GetWorksheets();
                    for (int i = 1; i <= sheets.GetCount(); i++)
                    {
                        sheets.Item(i, out Worksheet s);
                        Console.WriteLine($"sheet {i}: {s.GetName()}");
                    }
                    sheets.Item(args[2], out Worksheet sheet);
                    // Rows and columns are counted from 1, so "show a.xlsx S 2 3" reads the six
                    // cells from (1,1) to (2,3).
                    for (int row = 1; row <= int.Parse(args[3]); row++)
                        for (int column = 1; column <= int.Parse(args[4]); column++)
                        {
                            sheet.Cells(row, column, out Cell cell);
                            cell.GetValueType(out ExcelDataType type);
                            // Date cells are read as DateTime first. When that read fails, or the
                            // cell is of another type, the generic read is used, and if that also
                            // fails nothing is printed.
                            object value = type == ExcelDataType.ExcelDate && cell.GetValue(out DateTime date) == 0 ? date : (cell.GetValue(out object raw) == 0 ? raw : null);
                            Console.WriteLine($"({row},{column}) {type}: {value}");
                        }
                    return 0;
                }
            case "find":  // find <file.xlsx> <sheet> <text> [comparison 0|1|2] [order 0|1]
                using (var book = new Workbook(args[1]))
                {
                    book.GetWorksheets().Item(args[2], out Worksheet sheet);
                    // Comparison defaults to 2 and order to 0 when those arguments are left out.
                    int comparison = args.Length > 4 ? int.Parse(args[4]) : 2, order = args.Length > 5 ? int.Parse(args[5]) : 0;
                    int row = 0, column = 0;
                    while (sheet.Find(args[3], comparison, row, column, order, false, out Cell cell) == 0)
                    {
                        // Each hit becomes the start of the next search, and the loop ends when
                        // Find returns a nonzero code.
                        row = cell.GetRow(); column = cell.GetColumn();
                        Console.WriteLine($"found at ({row},{column})");
                    }
                    return 0;
                }
            case "zip":   // zip <folder> <file.zip>
                return Report(Zip.ZipFile.CreateFromDirectory(args[1], args[2]));
            case "unzip": // unzip <file.zip> <folder>
                return Report(Zip.ZipFile.ExtractToDirectory(args[1], args[2]));
            case "ppt":   // ppt <template.pptx> <out.pptx> <image> <title> [<image> <title> ...]
                try
                {
                    string[] rest = args.Skip(3).ToArray();
                    // The words after the output path are split by position: "a.png A b.png B"
                    // gives the images a.png and b.png and the titles A and B.
                    return Report(PowerPointExport.Handler.pptExport(args[1], args[2],
                        rest.Where((_, i) => i % 2 == 0).ToArray(), rest.Where((_, i) => i % 2 == 1).ToArray()));
                }
                catch (InvalidOperationException e)
                {
                    Console.WriteLine("export stopped: " + e.Message);
                    return 1;
                }
            default:
                Console.WriteLine("usage: new|set|show|find|zip|unzip|ppt ... (see Program.cs)");
                return 2;
        }
    }

    static int Report(int code)
    {
        Console.WriteLine($"result: 0x{code:X8}");
        // Prints the code as eight hex digits, e.g. 5 as 0x00000005 and -1 as 0xFFFFFFFF, and
        // folds any nonzero code to exit code 1.
        return code == 0 ? 0 : 1;
    }
}
