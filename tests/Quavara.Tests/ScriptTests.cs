/*
 * Runs the same chain as the Calculate button, end to end. A site's items are edited through
 * SeedDataList and gathered into one input list. That list is written to an input workbook, which
 * LaunchScript hands to the script named in the test configuration, and the output workbook is
 * read back with ExcelOutput. The tests check each module's output names, order, value form and
 * recommendation. They also check that a changed input changes a result, and that a setting naming
 * a missing program makes the start throw. Calculate is shared with ReportTests.
 */
using System.Configuration;
using System.Diagnostics;
using System.Globalization;
using Quavara.Export.Export;
using Quavara.Models.Models;
using Quavara.Persistence.Entities;
using Quavara.Persistence.List;
using Quavara.Script.Business;
using Xunit;

namespace Quavara.Tests;

/// <summary>
/// The calculation chain as the Calculate button runs it, with the script's stand-in named by the
/// tests' App.config.
/// </summary>
[Collection("script")]
public class ScriptTests : IDisposable
{
    private readonly TestDatabase _db = new();

    public void Dispose() => _db.Dispose();

    /// <summary>
    /// Writes the input workbook of a site's items, runs the script and reads its output.
    /// </summary>
    internal static async Task<ExcelOutput> Calculate(TestDatabase db, Guid siteId, Action<SeedDataList>? edit = null)
    {
        // The edit runs on the same list that is gathered next, so the values it sets reach the
        // input workbook.
        using var context = db.NewContext();
        var list = new SeedDataList(context, siteId);
        edit?.Invoke(list);
        var data = WorkbookTests.SiteInputs(list);

        // Each run gets a fresh id of 32 hex digits without dashes. This keeps the input, output
        // and log files of two runs on one database apart, as ChangedInputChangesTheOutput needs.
        var run = Guid.NewGuid().ToString("N");
        var input = Path.Combine(db.Folder, "Files", $"input_{run}.xlsx");
        var output = Path.Combine(db.Folder, "Files", $"output_{run}.xlsx");
        new ExcelInput(data).GenerateFile(input);
        await new LaunchScript(input, output, Path.Combine(db.Folder, "Files", $"log_{run}.txt"), ProcessWindowStyle.Hidden, true).StartAsync();
        return new ExcelOutput(output);
    }

    private Guid NewSite()
    {
        using var context = _db.NewContext();
        var site = new Site { Name = "S", DepositName = "D", DepositNumber = 1, EncoderName = "E" };
        context.Sites.Add(site);
        context.SaveChanges();
        return site.Id;
    }

    /// <summary>
    /// Single throws when the key is absent or appears twice, so a misspelled key fails the test at
    /// once.
    /// </summary>
    private static void Set(IEnumerable<DataModel> items, string key, string value) => items.Single(x => x.OutputName == key).Value = value;

    [Fact]
    public async Task CalculationReturnsEveryOutputInOrderAndForm()
    {
        var output = await Calculate(_db, NewSite(), list =>
        {
            Set(list.GetGeophysicsInvestigationList(), "Q1", "1");
            Set(list.GetExcavationInvestigationList(), "waterTable", "2");
            Set(list.GetMineralInvestigationList(), "size", "30");
            // The value is written with a comma as its decimal separator.
            Set(list.GetEcocatalystLaboratoryList(), "pHsoil", "6,5");
        });

        Assert.Equal(new[] { "GPR", "ERT", "IP", "SRT", "MASW", "EMI", "Mag" }, output.Geophysics.ToList().Select(x => x.Name));
        // Geophysics values are parsed in the current culture and must be scores from 0 to 1.
        Assert.All(output.Geophysics.ToList(), x => Assert.InRange(double.Parse(x.Value, CultureInfo.CurrentCulture), 0, 1));
        Assert.Equal("GPR : Ground penetrating radar (Profiling)", ((OutputModel)output.Geophysics[0]).DisplayName);

        var methods = output.Excavation.Cast<ExcavationOutputModel>().ToList();
        Assert.Equal(new[] { "hazardous", "hydraulicBreaker", "drainage", "digging", "ripping", "hammer", "blasting", "stability", "additionalFacilities" }, methods.Select(x => x.Name));
        Assert.All(methods, x => Assert.Contains(x.Value, new[] { "true", "false" }));
        Assert.All(methods, x => Assert.True(int.TryParse(x.AddedCost, out _) && int.TryParse(x.Difficulty, out _)));
        // Index 2 is drainage: with waterTable set to 2 it is on, with cost and difficulty 2,
        // whereas ReportTests sets waterTable to 1 and gets 3 and 3.
        Assert.Equal(("true", "2", "2"), (methods[2].Value, methods[2].AddedCost, methods[2].Difficulty));

        // Mineral has 15 processes and metal has 16, so index 15 is the last metal one.
        Assert.Equal(15, output.Mineral.Count());
        Assert.Equal("Crushing", output.Mineral[0].Name);
        Assert.Equal("1", output.Mineral[0].Value);
        Assert.Equal(16, output.Metal.Count());
        Assert.Equal("Electrowinning", output.Metal[15].Name);
        Assert.All(output.Mineral.ToList().Concat(output.Metal.ToList()), x => Assert.Contains(x.Value, new[] { "0", "1" }));

        Assert.Equal(new[] { "soilTexture", "Fertility", "Zn in plant" }, output.Ecocat.ToList().Select(x => x.Name));
        Assert.Contains(output.Ecocat[0].Value, new[] { "0", "1" });
        // Fertility, the second ecocatalyst output, is a number from 1 to 3, while soil texture is
        // 0 or 1.
        Assert.InRange(double.Parse(output.Ecocat[1].Value, CultureInfo.CurrentCulture), 1, 3);
        Assert.All(new[] { output.Geophysics, output.Excavation, output.Mineral, output.Metal, output.Ecocat },
            x => Assert.False(string.IsNullOrEmpty(x.Recommendation)));
    }

    [Fact]
    public async Task ChangedInputChangesTheOutput()
    {
        var site = NewSite();
        var before = await Calculate(_db, site);
        var after = await Calculate(_db, site, list => Set(list.GetExcavationInvestigationList(), "hazardous", "1"));

        // Excavation[0] is the hazardous method, so setting the hazardous answer to 1 turns it
        // from false to true.
        Assert.Equal("false", before.Excavation[0].Value);
        Assert.Equal("true", after.Excavation[0].Value);
    }

    [Fact]
    public async Task SettingThatNamesAMissingProgramMakesTheStartFail()
    {
        // The test rewrites the test host's configuration file so that the setting names a program
        // that does not exist, and the finally block writes the old value back. RefreshSection
        // makes ConfigurationManager read the changed file instead of its cached section.
        var config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
        var setting = config.AppSettings.Settings[LaunchScript.ScriptSetting];
        var script = setting.Value;
        setting.Value = "missing-script";
        config.Save();
        ConfigurationManager.RefreshSection("appSettings");
        try
        {
            var launcher = new LaunchScript("in.xlsx", "out.xlsx", "log.txt", ProcessWindowStyle.Hidden, true);
            // Any Win32Exception or subclass passes. WaitAsync throws a TimeoutException after 30
            // seconds if the start never completes, so the test fails instead of hanging.
            await Assert.ThrowsAnyAsync<System.ComponentModel.Win32Exception>(launcher.StartAsync).WaitAsync(TimeSpan.FromSeconds(30));
        }
        finally
        {
            setting.Value = script;
            config.Save();
            ConfigurationManager.RefreshSection("appSettings");
        }
    }
}
