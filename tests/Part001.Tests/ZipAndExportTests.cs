using System;
using System.IO;
using Xunit;

namespace Part001.Tests
{
    public class ZipAndExportTests : IDisposable
    {
        const int E_FAIL = -2147467259, E_INVALIDARG = -2147024809, ERR_INVALIDARG_2 = -2147090424;
        readonly string dir = Path.Combine(Path.GetTempPath(), "p001z-" + Guid.NewGuid().ToString("N"));

        public ZipAndExportTests() { Directory.CreateDirectory(dir); }

        public void Dispose() { Directory.Delete(dir, true); }

        [Fact]
        public void FolderIsZippedAndExtracted()
        {
            string source = Directory.CreateDirectory(Path.Combine(dir, "src")).FullName;
            File.WriteAllText(Path.Combine(source, "a.txt"), "hello");
            string zip = Path.Combine(dir, "a.zip"), target = Directory.CreateDirectory(Path.Combine(dir, "out")).FullName;

            Assert.Equal(0, Zip.ZipFile.CreateFromDirectory(source, zip));
            Assert.Equal(0, Zip.ZipFile.ExtractToDirectory(zip, target));
            Assert.Equal("hello", File.ReadAllText(Path.Combine(target, "a.txt")));
        }

        [Fact]
        public void ZipErrorsHaveTheirCodes()
        {
            string source = Directory.CreateDirectory(Path.Combine(dir, "src")).FullName;
            string zip = Path.Combine(dir, "a.zip");
            Assert.Equal(E_INVALIDARG, Zip.ZipFile.CreateFromDirectory(Path.Combine(dir, "none"), zip));
            Assert.Equal(ERR_INVALIDARG_2, Zip.ZipFile.CreateFromDirectory(source, Path.Combine(dir, "none", "a.zip")));
            Assert.Equal(0, Zip.ZipFile.CreateFromDirectory(source, zip));
            Assert.Equal(E_FAIL, Zip.ZipFile.CreateFromDirectory(source, zip)); // already there
            Assert.Equal(E_INVALIDARG, Zip.ZipFile.ExtractToDirectory(Path.Combine(dir, "none.zip"), source));
            Assert.Equal(ERR_INVALIDARG_2, Zip.ZipFile.ExtractToDirectory(zip, Path.Combine(dir, "none")));
            File.WriteAllText(Path.Combine(dir, "bad.zip"), "not a zip");
            Assert.Equal(E_FAIL, Zip.ZipFile.ExtractToDirectory(Path.Combine(dir, "bad.zip"), source));
        }

        [Fact]
        public void PresentationExportStopsAtTheLicenceCheck()
        {
            string template = Path.Combine(dir, "t.pptx");
            File.WriteAllText(template, "");
            var refused = Assert.Throws<InvalidOperationException>(() =>
                PowerPointExport.Handler.pptExport(template, Path.Combine(dir, "o.pptx"), new string[0], new string[0]));
            Assert.Contains("licence", refused.Message);
            Assert.False(File.Exists(Path.Combine(dir, "o.pptx")));
        }
    }
}
