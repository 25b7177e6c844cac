/*
 * Covers the workbook round trips. A site exported with ExcelExport and saved back with
 * ExcelImportDb becomes a second site with the same fields and values. ExcelImport names each
 * missing module sheet, and the site import and template import each refuse the other's workbook.
 * Template builds a small module template in a temporary file and lets a test fill cells before
 * saving it. The TemplateImport tests then check the dropdown mapping, the dropping of
 * out-of-range percents, free text and a missing label.
 */
using ClosedXML.Excel;
using Quavara.Export.Exception;
using Quavara.Export.Export;
using Quavara.Export.Import;
using Quavara.Models.Models;
using Quavara.Persistence.Entities;
using Quavara.Persistence.List;
using Serilog;
using Xunit;

namespace Quavara.Tests;

public class WorkbookTests : IDisposable
{
    private readonly TestDatabase _db = new();

    public void Dispose() => _db.Dispose();

    private string FilePath(string name) => Path.Combine(_db.Folder, name);

    /// <summary>
    /// The inputs of a site, gathered as the window's Export and Calculate buttons do.
    /// </summary>
    internal static List<DataModel> SiteInputs(SeedDataList list)
    {
        // The modules are added in a fixed order. The import test compares two such lists as
        // sequences, so both sides must be built through this method.
        var data = list.GetGeophysicsInvestigationList().ToList();
        data.AddRange(list.GetExcavationInvestigationList());
        data.AddRange(list.GetMineralInvestigationList());
        data.AddRange(list.GetMineralLaboratoryList());
        data.AddRange(list.GetMetalInvestigationList());
        data.AddRange(list.GetMetalLaboratoryList());
        data.AddRange(list.GetEcocatalystLaboratoryList());
        return data;
    }

    [Fact]
    public void ExportedSiteImportsAsANewSiteWithItsFieldsAndValues()
    {
        var site = new Site
        {
            Name = "Quarry", Address = "Rue 1", Number = "12", PostCode = "4000", City = "Liege",
            DepositName = "Heap", DepositNumber = 7, EncoderName = "Ann", EncodingDate = new DateTime(2024, 5, 6)
        };
        var file = FilePath("export.xlsx");
        using (var context = _db.NewContext())
        {
            context.Sites.Add(site);
            context.SaveChanges();
            var list = new SeedDataList(context, site.Id);
            // Keys are matched exactly as written, including the trailing space of tonnage and the
            // spaces around phosphorus.
            list.GetGeophysicsInvestigationList().Single(x => x.OutputName == "Q3").Value = "1";
            list.GetMetalInvestigationList().Single(x => x.OutputName == "tonnage ").Value = "150";
            list.GetEcocatalystLaboratoryList().Single(x => x.OutputName == " phosphorus ").Value = "0,81";
            new ExcelExport(SiteInputs(list), site).GenerateFile(file);
        }

        using (var context = _db.NewContext())
        {
            // Save creates a new site instead of updating the exported one, so the import is found
            // as the only other site.
            new ExcelImportDb(file, context, Log.Logger).Save();
        }

        using var reader = _db.NewContext();
        var imported = reader.Sites.Single(x => x.Id != site.Id);
        Assert.Equal(("Quarry", "Rue 1", "12", "4000", "Liege"), (imported.Name, imported.Address, imported.Number, imported.PostCode, imported.City));
        Assert.Equal(("Heap", 7, "Ann"), (imported.DepositName, imported.DepositNumber, imported.EncoderName));
        Assert.Equal(site.EncodingDate, imported.EncodingDate);
        var original = SiteInputs(new SeedDataList(reader, site.Id)).Select(x => (x.Index, x.Value));
        var copy = SiteInputs(new SeedDataList(reader, imported.Id)).Select(x => (x.Index, x.Value));
        Assert.Equal(original, copy);
        // Only the three values set above are stored for the imported site; the items left empty
        // have no stored value.
        Assert.Equal(3, reader.Values.Count(x => x.SiteId == imported.Id));
    }

    [Fact]
    public void SiteImportNamesEachMissingSheet()
    {
        var file = FilePath("site-only.xlsx");
        using (var workbook = new XLWorkbook())
        {
            workbook.AddWorksheet("site");
            workbook.AddWorksheet("metal");
            workbook.SaveAs(file);
        }

        // GetErrors returns one line per error. The sheet named metal in lower case is not
        // reported missing, while each absent module sheet is.
        var errors = new ExcelImport(file).GetErrors().Split(Environment.NewLine);

        Assert.Contains("Sheet Geophysics missing!", errors);
        Assert.Contains("Sheet Excavation missing!", errors);
        Assert.Contains("Sheet Mineral missing!", errors);
        Assert.Contains("Sheet Ecocatalyst missing!", errors);
        Assert.DoesNotContain("Sheet Metal missing!", errors);
    }

    [Fact]
    public void EachImportRefusesTheOtherKindOfWorkbook()
    {
        var template = FilePath("template.xlsx");
        using (var workbook = new XLWorkbook())
        {
            workbook.AddWorksheet("Site ID");
            workbook.AddWorksheet("tool sheet");
            workbook.SaveAs(template);
        }
        var siteFile = FilePath("site.xlsx");
        new ExcelExport(new List<DataModel>(), new Site()).GenerateFile(siteFile);

        // Both constructors check the sheets and throw. ExcelImport refuses a workbook holding
        // Site ID and tool sheet, and TemplateImport refuses an exported site workbook.
        Assert.Throws<ImportInvalidFormatException>(() => new ExcelImport(template));
        Assert.Throws<ImportInvalidFormatException>(() => new TemplateImport(siteFile, new Site()));
    }

    /// <summary>
    /// A module template: the tool sheet that maps dropdown texts to values (the rows
    /// TemplateImport reads), a Geophysic sheet with Q1 to Q11 and a Mineral sheet with L1 to L24.
    /// </summary>
    private string Template(Action<IXLWorksheet, IXLWorksheet> fill)
    {
        var file = FilePath("module-template.xlsx");
        using var workbook = new XLWorkbook();
        var tool = workbook.AddWorksheet("tool sheet");
        // Each listed row maps the text "choice n" to n. Rows 2 and 3 are then overwritten so that
        // Yes maps to 1 and No maps to 0.
        foreach (var row in new[] { 2, 3, 5, 6, 9, 10, 11, 13, 14, 16, 17, 18, 20, 21, 23, 24, 26, 27, 28, 29, 37, 38, 41, 42, 43, 44, 45, 46, 47, 48 })
        {
            tool.Cell(row, 1).Value = $"choice {row}";
            tool.Cell(row, 2).Value = row.ToString();
        }
        tool.Cell("A2").Value = "Yes";
        tool.Cell("B2").Value = "1";
        tool.Cell("A3").Value = "No";
        tool.Cell("B3").Value = "0";

        var geophysic = workbook.AddWorksheet("Geophysic");
        for (var q = 1; q <= 11; q++)
        {
            // Q1 to Q11 sit in rows 7 to 17 with a Yes/No dropdown in column C, preset to No. So
            // C9 holds Q3's answer and A8 holds Q2's label.
            geophysic.Cell(6 + q, 1).Value = $"Q{q}";
            geophysic.Cell(6 + q, 3).CreateDataValidation().List("\"Yes,No\"");
            geophysic.Cell(6 + q, 3).Value = "No";
        }
        var mineral = workbook.AddWorksheet("Mineral");
        // Nine fixed rows followed by rows 24 to 38 give the 24 mineral labels. So L2 is in row 9,
        // L4 in row 14 and L5 in row 15.
        var rows = new[] { 7, 9, 11, 14, 15, 16, 17, 20, 21 }.Concat(Enumerable.Range(24, 15)).ToArray();
        for (var l = 1; l <= 24; l++)
        {
            mineral.Cell(rows[l - 1], 1).Value = $"L{l}";
        }
        fill(geophysic, mineral);
        workbook.SaveAs(file);
        return file;
    }

    [Fact]
    public void TemplateDropdownTextIsMappedThroughTheToolSheet()
    {
        var file = Template((geophysic, _) => geophysic.Cell("C9").Value = "Yes");

        var import = new TemplateImport(file, new Site());
        var values = import.ImportGeophysics();

        Assert.True(import.IsComplete());
        Assert.Equal(11, values.Count);
        // Q3 (index 1003), answered Yes, maps through the tool sheet to 1, and Q1 (index 1001),
        // still No, maps to 0.
        Assert.Equal("1", values.Single(x => x.Index == 1003).Text);
        Assert.Equal("0", values.Single(x => x.Index == 1001).Text);
    }

    [Fact]
    public void TemplatePercentOutOfRangeIsDroppedWithoutAnError()
    {
        var file = Template((_, mineral) =>
        {
            mineral.Cell("D14").Value = 150;
            mineral.Cell("D15").Value = 40;
        });

        var import = new TemplateImport(file, new Site());
        var values = import.ImportMineral();

        Assert.True(import.IsComplete());
        // D14 is L4: its 150 is outside the percent range and is left out, yet the import stays
        // complete. L5's 40 in D15 is kept.
        Assert.DoesNotContain(values, x => x.Index == 3004);
        Assert.Equal("40", values.Single(x => x.Index == 3005).Text);
    }

    [Fact]
    public void TemplateFreeTextWithoutADropdownIsKeptAsWritten()
    {
        // D9 is L2, a cell with no dropdown, so its text is stored unchanged under index 3002.
        var file = Template((_, mineral) => mineral.Cell("D9").Value = "about 200 t");

        using var import = new TemplateImport(file, new Site());

        Assert.Equal("about 200 t", import.ImportMineral().Single(x => x.Index == 3002).Text);
    }

    [Fact]
    public void TemplateWithAWrongLabelReportsItMissing()
    {
        // Relabelling Q2's row leaves no Q2 label. So the import is incomplete, its only error
        // names Q2, and no Q2 value is returned.
        var file = Template((geophysic, _) => geophysic.Cell("A8").Value = "Q12");

        var import = new TemplateImport(file, new Site());
        var values = import.ImportGeophysics();

        Assert.False(import.IsComplete());
        Assert.Equal("Q2 is missing!", import.GetErrors());
        Assert.DoesNotContain(values, x => x.Index == 1002);
    }
}
