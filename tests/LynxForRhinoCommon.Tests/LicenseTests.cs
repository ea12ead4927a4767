/*
 * Checks that the licence check refuses both with no licence file and with an expired one. Each
 * test runs in its own temporary exchange folder, so only the licence a test writes is found.
 */
using System;
using System.IO;
using GalneRa.Types;
using Xunit;

[Collection("Rhino document")]
public class LicenseTests : IDisposable
{
    readonly ExchangeFolder folder = new ExchangeFolder();

    public void Dispose() => folder.Dispose();

    [Fact]
    public void LicenceCheck_RefusesWithoutALicenceFile()
    {
        // Loads the messages first, so the summary holds the expected wording.
        Messages.LoadLanguage(StartupStage.Commands);
        Assert.False(LicenseInfo.alu());
        Assert.Contains("the license is not activated", LicenseInfo.alv());
        Assert.Equal(LicenseInfo.alv(), LicenseInfo.GetSummary());
    }

    [Theory]
    [InlineData(true, false)]
    [InlineData(false, true)]
    public void LicenceCheck_RefusesAnExpiredLicence(bool byDate, bool byDays)
    {
        // Each case turns on one expiry check: byDate with an ExpireDate of yesterday, or byDays
        // with a creation date 31 days back against a 30 day limit.
        Serial serial = new Serial { Id = "S1", CheckExpireDate = byDate, ExpireDate = DateTime.Now.AddDays(-1), CheckExpireDays = byDays, CreationDate = DateTime.Now.AddDays(-31), ExpireDays = 30 };
        License license = new License { Customer = new Customer { Name = "Ana" }, Serial = serial };
        // The data folder does not yet exist in the new temporary directory, so it is created
        // before the licence file is written.
        Directory.CreateDirectory(Storage.DataFolder);
        File.WriteAllText(AppInfo.GetInfo().PathLicense, DataContractHelper.SerializeDataContract(license));

        // Load reads the file back, so the refusal comes from expiry rather than from a missing
        // file.
        Assert.Equal("Ana", (LicenseInfo.Load().Customer as Customer)?.Name);
        Assert.False(LicenseInfo.alu());
        Assert.EndsWith("expired", LicenseInfo.GetSummary());
    }
}
