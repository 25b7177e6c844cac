/*
 * Builds an Excel report from a saved site, its inputs and the outputs of a real calculation run,
 * then reopens the returned bytes with ClosedXML to check cells. Report saves a site, runs
 * ScriptTests.Calculate with two answers set, and gathers each module's inputs and outputs into
 * the dictionaries the builder takes. It then passes either the saved site or null. A null site
 * leaves the Site ID sheet as the template has it, while the module sheets are filled in both
 * cases.
 */
using ClosedXML.Excel;
using Quavara.Export.Reporting;
using Quavara.Models.Models;
using Quavara.Persistence.Entities;
using Quavara.Persistence.List;
using Xunit;

namespace Quavara.Tests;

/// <summary>
/// Sharing the script collection keeps these tests from running alongside ScriptTests, one of which
/// changes the script setting in the configuration file while it runs.
/// </summary>
[Collection("script")]
public class ReportTests : IDisposable
{
    private readonly TestDatabase _db = new();

    public void Dispose() => _db.Dispose();

    /// <summary>
    /// Builds the report as the Generate report button does, from a site's inputs and the outputs
    /// of a calculation.
    /// </summary>
    private async Task<XLWorkbook> Report(Site? reportedSite)
    {
        var site = new Site { Name = "Quarry", Address = "Rue 1", DepositName = "Heap", DepositNumber = 7, EncoderName = "Ann" };
        using (var context = _db.NewContext())
        {
            context.Sites.Add(site);
            context.SaveChanges();
        }
        // Setting Q2 to 1 comes back as Yes on the Geophysic sheet, and setting waterTable to 1
        // turns on the drainage method on the Excavation sheet.
        var output = await ScriptTests.Calculate(_db, site.Id, list =>
        {
            list.GetGeophysicsInvestigationList().Single(x => x.OutputName == "Q2").Value = "1";
            list.GetExcavationInvestigationList().Single(x => x.OutputName == "waterTable").Value = "1";
        });

        using var reader = _db.NewContext();
        var list = new SeedDataList(reader, site.Id);
        var inputs = new Dictionary<string, IEnumerable<DataModel>>
        {
            { "Geophysics", list.GetGeophysicsInvestigationList() },
            { "Excavation", list.GetExcavationInvestigationList() },
            { "MineralInvestigation", list.GetMineralInvestigationList() },
            { "MineralLaboratory", list.GetMineralLaboratoryList() },
            { "MetalInvestigation", list.GetMetalInvestigationList() },
            { "MetalLaboratory", list.GetMetalLaboratoryList() },
            { "Ecocatalyst", list.GetEcocatalystLaboratoryList() }
        };
        var outputs = new Dictionary<string, OutputModelCollection>
        {
            { "Geophysics", output.Geophysics }, { "Excavation", output.Excavation }, { "Mineral", output.Mineral },
            { "Metal", output.Metal }, { "Ecocatalyst", output.Ecocat }
        };
        // Only the geophysics recommendation is passed; the other modules have no entry in this
        // dictionary.
        var recommendation = new Dictionary<string, string> { { "Geophysics", output.Geophysics.Recommendation } };

        // Only whether reportedSite is null matters here: a non-null one is replaced by the saved
        // site, so new Site() is enough to get a filled Site ID sheet.
        var data = new ExcelReportBuilder().GenerateReport(reportedSite == null ? null : site, inputs, outputs, recommendation);
        return new XLWorkbook(new MemoryStream(data));
    }

    [Fact]
    public async Task ReportWritesTheSiteAnswersAndExcavationMethods()
    {
        using var report = await Report(new Site());

        var site = report.Worksheet("Site ID");
        Assert.Equal("Quarry", site.Cell("B9").GetString());
        // The deposit number is written as a number, which is why it is read back with GetDouble.
        Assert.Equal(7, site.Cell("B11").GetDouble());
        Assert.Equal("Ann", site.Cell("A16").GetString());

        var geophysic = report.Worksheet("Geophysic");
        // Q1 was left unanswered, so it reads No, next to the answered Q2.
        Assert.Equal(("Q1", "No"), (geophysic.Cell("A7").GetString(), geophysic.Cell("C7").GetString()));
        Assert.Equal(("Q2", "Yes"), (geophysic.Cell("A8").GetString(), geophysic.Cell("C8").GetString()));

        var excavation = report.Worksheet("Excavation");
        Assert.Equal("Drainage and water treatment", excavation.Cell("B24").GetString());
        // Row 24 is drainage, switched on with cost and difficulty 3. Row 22 is a method the
        // answers leave off, so it shows zeros.
        Assert.Equal(("Yes", "3", "3"), (excavation.Cell("C24").GetString(), excavation.Cell("D24").GetString(), excavation.Cell("E24").GetString()));
        Assert.Equal(("No", "0", "0"), (excavation.Cell("C22").GetString(), excavation.Cell("D22").GetString(), excavation.Cell("E22").GetString()));
    }

    [Fact]
    public async Task DemoReportLeavesTheSiteSheetAsInTheTemplate()
    {
        using var report = await Report(null);

        var site = report.Worksheet("Site ID");
        // The template's label stays in column A, while the value cell and the encoder cell stay
        // empty.
        Assert.Equal("Name", site.Cell("A9").GetString());
        Assert.True(site.Cell("B9").IsEmpty());
        Assert.True(site.Cell("A16").IsEmpty());
        Assert.Equal("Yes", report.Worksheet("Geophysic").Cell("C8").GetString());
    }
}
