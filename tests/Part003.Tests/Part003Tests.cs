/*
 * Tests the license-manager UI models against the licensing engine. The contact-admin pop-up
 * groups checkout failures by server and license, and the wizard page models keep the lists and
 * maps they are given. User settings survive a version change, and every bitmap and icon resource
 * loads. The tests that use checkout results first set or clear the environment variable named by
 * LicensingEngine.ServersSetting.
 */
using NationalInstruments.LicenseManagement.Activation;
using NationalInstruments.LicenseManagement.ClientInteraction;
using NationalInstruments.LicenseManagement.Engine;
using NationalInstruments.LicenseManagement.EngineInterface;
using NationalInstruments.LicenseManagement.UI.Common;
using NationalInstruments.LicenseManagement.UI.Model;
using NationalInstruments.LicenseManagement.UI.Properties;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using Xunit;
using EngineVersion = NationalInstruments.LicenseManagement.ClientInteraction.Version;

public class Part003Tests
{
    /// <summary>
    /// Builds a license whose features all have version 1.0. With no feature names, its feature
    /// list is empty.
    /// </summary>
    private static WizardLicenseInfo License(string name, params string[] features) =>
        new WizardLicenseInfo(name, features.Select(f => Tuple.Create(f, "1.0")).ToList());

    /// <summary>
    /// A checkout request for one feature at version 1.0, the same version License gives every
    /// feature.
    /// </summary>
    private static CheckoutRequest Request(string feature) => new CheckoutRequest(feature, new EngineVersion("1.0"));

    [Fact]
    public void ContactAdminPopUpShowsTheRefusalsOfTheSettingsServers()
    {
        // With localhost named in the variable, the model is expected to list exactly that one
        // server.
        Environment.SetEnvironmentVariable(LicensingEngine.ServersSetting, "localhost");
        var licenses = new List<WizardLicenseInfo> { License("Pro", "pro", "core"), License("None") };
        CheckoutResults results = LicensingEngine.Checkout(new[] { Request("pro"), Request("core") });

        var model = new ContactAdminPopUpModel(licenses, results);

        IServer server = Assert.Single(model.NetworkServers);
        Assert.Equal("localhost", server.DisplayName);
        // Pro, whose features were requested, shows Refused. None has no features and shows Max.
        Assert.Equal(new[] { Pair("Pro", CheckoutResult.Refused), Pair("None", CheckoutResult.Max) }, model.GetLicenseDisplayNameToCheckoutResultPairs(server));
    }

    [Fact]
    public void WizardPageModelsHoldTheirData()
    {
        var licenses = new List<WizardLicenseInfo> { License("Pro", "pro") };
        // The model keeps the list it is given, so a license added afterwards is counted.
        var results = new ActivationResultsModel(licenses, default(WizardMode));
        licenses.Add(License("Base", "base"));
        Assert.Equal(2, results.WizardLicenseInfos.Count);

        var request = new PackageActivationRequest();
        var first = new PackageActivationResponse();
        var second = new PackageActivationResponse();
        var conflicts = new Dictionary<PackageActivationRequest, IEnumerable<PackageActivationResponse>> { [request] = new[] { first, second } };
        IConflictResolutionModel conflict = new ConflictResolutionModel(licenses, conflicts);
        Assert.Empty(conflict.ResolvedConflicts);
        // Setting the same request twice leaves one entry holding the last response.
        conflict.ResolvedConflicts[request] = first;
        conflict.ResolvedConflicts[request] = second;
        Assert.Same(second, Assert.Single(conflict.ResolvedConflicts).Value);
        // The conflict model also keeps the caller's own list instance.
        Assert.Same(licenses, conflict.WizardLicenseInfos);

        IEnterCodesModel codes = new EnterCodesModel();
        Assert.Empty(codes.EnteredCodes);
        codes.EnteredCodes.Add("ABCD-1234");
        Assert.Equal(new[] { "ABCD-1234" }, codes.EnteredCodes);
    }

    [Fact]
    public void SettingsSaveWindowLayoutAndUpgradeOnANewVersion()
    {
        Settings settings = Settings.Default;
        // A fresh default instance is already stamped with the running version.
        Assert.Equal(VersionUtils.FullVersion, settings.SettingsVersion);
        settings.FrmMainBounds = new Rectangle(10, 20, 800, 600);
        settings.FrmMainMaximized = true;
        settings.EmbMainProductViewsplitContainerControlSplitterPosition = 240;
        // Saving an old version stamp makes the next instance treat the stored settings as written
        // by another version.
        settings.SettingsVersion = "0.0";
        settings.Save();

        // Settings stored by another engine version are upgraded, stamped with this version and saved.
        var upgraded = new Settings();
        Assert.Equal(VersionUtils.FullVersion, upgraded.SettingsVersion);
        Assert.Equal(new Rectangle(10, 20, 800, 600), upgraded.FrmMainBounds);
        Assert.True(upgraded.FrmMainMaximized);
        Assert.Equal(240, upgraded.EmbMainProductViewsplitContainerControlSplitterPosition);
        // Reload reads the store again, which shows that the upgrade made by the new instance was
        // saved.
        settings.Reload();
        Assert.Equal(VersionUtils.FullVersion, settings.SettingsVersion);
    }

    [Fact]
    public void EveryImageLoads()
    {
        // Collects every public static Bitmap or Icon property of the resource class. The count of
        // 56 fails whenever an image is added or removed without the test being updated.
        PropertyInfo[] images = typeof(Resources).GetProperties(BindingFlags.Public | BindingFlags.Static)
            .Where(p => p.PropertyType == typeof(Bitmap) || p.PropertyType == typeof(Icon)).ToArray();
        Assert.Equal(56, images.Length);
        Assert.All(images, p => Assert.NotNull(p.GetValue(null)));
        Assert.Equal(1, Resources.IXRIDEXMainIcon.Width);
    }

    [Fact]
    public void BestResultIsTheLowestRecordedOnTheServerOfThatName()
    {
        // Setting the variable to null removes it, so only the failures recorded below count.
        Environment.SetEnvironmentVariable(LicensingEngine.ServersSetting, null);
        var results = new CheckoutResults();
        // Alpha gets a Refused and a Max failure for two features of the same license, and beta
        // gets one Refused.
        results.AddServerCheckoutFailure(Request("a"), "alpha", CheckoutResult.Refused);
        results.AddServerCheckoutFailure(Request("b"), "alpha", CheckoutResult.Max);
        results.AddServerCheckoutFailure(Request("c"), "beta", CheckoutResult.Refused);
        var model = new ContactAdminPopUpModel(new List<WizardLicenseInfo> { License("AB", "a", "b"), License("C", "c") }, results);

        // On alpha, AB has both results recorded and shows Refused, while C, with nothing recorded
        // there, shows Max. On beta the roles swap.
        Assert.Equal(new[] { Pair("AB", CheckoutResult.Refused), Pair("C", CheckoutResult.Max) }, model.GetLicenseDisplayNameToCheckoutResultPairs(new LicenseServer("alpha")));
        Assert.Equal(new[] { Pair("AB", CheckoutResult.Max), Pair("C", CheckoutResult.Refused) }, model.GetLicenseDisplayNameToCheckoutResultPairs(new LicenseServer("beta")));
    }

    private static KeyValuePair<string, CheckoutResult> Pair(string name, CheckoutResult result) => new KeyValuePair<string, CheckoutResult>(name, result);
}
