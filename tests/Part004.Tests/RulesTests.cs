/*
 * Checks four export rules with small, fixed inputs. Feed names generated within one export stay
 * unique regardless of case. Suite-file feed paths are written relative to the output's bin
 * folder. Source dependencies and excluded license agreements stay out of the exported pool. A
 * media product's name follows the current UI culture, then English, then its plain value.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using NationalInstruments.PackageManagement.Deployment;
using Xunit;
using static Part004.Tests.DeploymentSandbox;

namespace Part004.Tests
{
    /// <summary>The rules the export rests on.</summary>
    public class RulesTests
    {
        [Fact]
        public void FeedNames_AreUniquePerExport_IgnoringCase()
        {
            // Only the output folder is given; name generation needs no engine, so the other
            // arguments are null.
            var exportInfo = new DeploymentExportInformation(null, "out", null, CancellationToken.None, null, null, null);
            // Select is lazy, so names are generated in order when Assert.Equal enumerates them.
            // Each request is compared, ignoring case, with the names already issued: the second
            // "feed" becomes "feed-2", "FEED" clashes with both and becomes "FEED-3" in its own
            // casing, and a requested "feed-2" that is already taken becomes "feed-2-2".
            var names = new[] { "feed", "feed", "FEED", "other", "feed-2" }.Select(exportInfo.GenerateUniqueFeedName);
            Assert.Equal(new[] { "feed", "feed-2", "FEED-3", "other", "feed-2-2" }, names);
        }

        [Theory]
        [InlineData("out/feeds/app", "../feeds/app")]
        [InlineData("out/bin/local", "local")]
        [InlineData("elsewhere/feed", "../../elsewhere/feed")]
        public void SuiteFileFeedPaths_AreRelativeToTheBinFolder(string feed, string expected)
        {
            // Both paths share one temp root, so only their layout matters. The expected values
            // are relative to out/bin, not out: out/bin/local gives "local", out/feeds/app gives
            // "../feeds/app", and a folder outside out climbs two levels. All use forward slashes.
            var root = Path.Combine(Path.GetTempPath(), "rules");
            Assert.Equal(expected, Helpers.ToSuiteFileFeedRelativeFormat(Path.Combine(root, feed), Path.Combine(root, "out")));
        }

        [Fact]
        public async Task SourceDependencies_AndExcludedEulas_AreLeftOutOfTheExport()
        {
            using (var s = new DeploymentSandbox())
            {
                var appFile = s.AppWithDependencies();
                var libFile = Path.Combine(s.Feed, "lib_2.0_x64.nipkg");
                var source = new InlinePackageDependenciesSource(appFile, s.Engine) { ExcludeEULAS = true };
                source.SourceDependenciesHandler.Add(new InlinePackageSource(libFile, s.Engine));
                // Confirms the handler recognises lib from its read metadata before exporting, so
                // the single-file pool below reflects the exclusion rules.
                Assert.True(source.SourceDependenciesHandler.IsPackageASourceDependency(s.Engine.ReadPackageFile(libFile)));

                await ExportTests.Export(s, new SelfContainedProduct("App", "", "1", source));
                // Only the app's own file reaches the pool; lib, registered as a source
                // dependency, is left out.
                Assert.Equal(new[] { "app_1.0_x64.nipkg" }, s.PoolFiles());
            }
        }

        [Theory]
        [InlineData("fr-FR", "English")]
        [InlineData("de-DE", "Deutsch")]
        [InlineData("zh-CN", "Chinese (PRC)")]
        [InlineData("zh-TW", "English")]
        public void LocalizedNames_FollowTheUiLanguage_ThenEnglish(string culture, string expected)
        {
            var product = new MediaProductDefinition { Name = "plain" };
            // The English entry uses the neutral "en", German the neutral "de", and Chinese the
            // specific "zh-CN".
            product.LocalizedNames.AddRange(new[] { ("en", "English"), ("de", "Deutsch"), ("zh-CN", "Chinese (PRC)") }
                .Select(v => new LocalizedValueDefinition { Language = v.Item1, Value = v.Item2 }));
            // CurrentUICulture is per-thread state; the finally block restores it so a failed
            // assertion cannot leak the culture into later tests on this thread.
            var before = CultureInfo.CurrentUICulture;
            try
            {
                CultureInfo.CurrentUICulture = new CultureInfo(culture);
                // fr-FR has no entry and falls back to English; de-DE matches the neutral "de";
                // zh-CN matches exactly; zh-TW matches no entry and falls back to English.
                Assert.Equal(expected, product.Name);
                product.LocalizedNames.Clear();
                // With no localized names left, Name returns the value that was set.
                Assert.Equal("plain", product.Name);
            }
            finally
            {
                CultureInfo.CurrentUICulture = before;
            }
        }
    }
}
