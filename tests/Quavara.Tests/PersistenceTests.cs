/*
 * Exercises the database layer against a freshly migrated SQLite file for each test. Sites are
 * saved through one context, and item values are set or read through SeedDataList on another. This
 * shows that a value written through an item is stored for its own site only. Each test disposes
 * its writing context before it reads back, so the assertions see what was stored rather than what
 * a context tracks. Site validation, the deletion of a site's values and the tables the migration
 * creates are checked as well.
 */
using Microsoft.Data.Sqlite;
using Quavara.Models.Models;
using Quavara.Persistence.Entities;
using Quavara.Persistence.List;
using Quavara.Persistence.Models;
using Xunit;

namespace Quavara.Tests;

public class PersistenceTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test gets its own database file, and
    /// Dispose removes it.
    /// </summary>
    private readonly TestDatabase _db = new();

    public void Dispose() => _db.Dispose();

    private Site SaveSite(string name)
    {
        using var context = _db.NewContext();
        var site = new Site { Name = name, DepositName = "Deposit", DepositNumber = 1, EncoderName = "Encoder" };
        context.Sites.Add(site);
        context.SaveChanges();
        return site;
    }

    /// <summary>
    /// Single throws unless exactly one mineral laboratory item has this index.
    /// </summary>
    private static DataModel Item(SeedDataList list, int index) =>
        list.GetMineralLaboratoryList().Single(x => x.Index == index);

    [Fact]
    public void ValueEditedOnASiteIsStoredForThatSiteOnly()
    {
        var site = SaveSite("A");
        var other = SaveSite("B");
        using (var context = _db.NewContext())
        {
            // Setting Value is the only write here: the context is disposed without SaveChanges,
            // so the test relies on the item storing the value itself.
            Item(new SeedDataList(context, site.Id), 3012).Value = "12,5";
        }

        using var reader = _db.NewContext();
        Assert.Equal("12,5", Item(new SeedDataList(reader, site.Id), 3012).Value);
        // A site with no stored value reads back as an empty string, not null.
        Assert.Equal(string.Empty, Item(new SeedDataList(reader, other.Id), 3012).Value);
    }

    [Fact]
    public void DeleteValueRemovesTheStoredValue()
    {
        var site = SaveSite("A");
        using (var context = _db.NewContext())
        {
            var item = (DataModelDb)Item(new SeedDataList(context, site.Id), 3012);
            item.Value = "3";
            // DeleteValue removes the stored row entirely, which leaves the Values table empty
            // instead of holding an empty value.
            item.DeleteValue();
        }

        using var reader = _db.NewContext();
        Assert.Empty(reader.Values);
        Assert.Equal(string.Empty, Item(new SeedDataList(reader, site.Id), 3012).Value);
    }

    [Fact]
    public void NewSiteSavedWithDefaultsShowsThem()
    {
        var site = new Site { Name = "New", DepositName = "D", DepositNumber = 2, EncoderName = "E" };
        using (var context = _db.NewContext())
        {
            // Values added to the site before it is saved are stored with it. Index 2001 was given
            // no value, so it reads back empty.
            site.AddValue(2002, "100");
            site.AddValue(2011, "100");
            context.Sites.Add(site);
            context.SaveChanges();
        }

        using var reader = _db.NewContext();
        var excavation = new SeedDataList(reader, site.Id).GetExcavationInvestigationList();
        Assert.Equal("100", excavation.Single(x => x.Index == 2002).Value);
        Assert.Equal("100", excavation.Single(x => x.Index == 2011).Value);
        Assert.Equal(string.Empty, excavation.Single(x => x.Index == 2001).Value);
    }

    [Fact]
    public void SiteIsValidOnlyWithNamesAndAPositiveDepositNumber()
    {
        Site Valid() => new() { Name = "N", DepositName = "D", DepositNumber = 1, EncoderName = "E" };

        Assert.True(Valid().IsValid());
        var noName = Valid(); noName.Name = "";
        var noDeposit = Valid(); noDeposit.DepositName = null;
        var noEncoder = Valid(); noEncoder.EncoderName = "";
        // Each variant breaks exactly one rule, and a deposit number of 0 is refused just as
        // missing or empty names are.
        var zero = Valid(); zero.DepositNumber = 0;
        Assert.All(new[] { noName, noDeposit, noEncoder, zero }, s => Assert.False(s.IsValid()));
    }

    [Fact]
    public void DeletingASiteDeletesItsValues()
    {
        var site = SaveSite("A");
        var other = SaveSite("B");
        using (var context = _db.NewContext())
        {
            Item(new SeedDataList(context, site.Id), 3012).Value = "1";
            Item(new SeedDataList(context, other.Id), 3012).Value = "2";
        }

        using (var context = _db.NewContext())
        {
            // Removing the site through EF Core also deletes its values, so only the other site's
            // value row remains.
            context.Sites.Remove(context.Sites.Single(x => x.Id == site.Id));
            context.SaveChanges();
        }

        using var reader = _db.NewContext();
        Assert.Equal(other.Id, Assert.Single(reader.Values).SiteId);
    }

    [Fact]
    public void MigratingAnEmptyDatabaseFileCreatesTheTables()
    {
        // Pooling=False makes disposing the connection close the file, so Dispose can delete the
        // temporary folder. The query lists the tables that the constructor's migration created in
        // the empty file.
        using var connection = new SqliteConnection($"Data Source={_db.Path};Pooling=False");
        connection.Open();
        using var command = connection.CreateCommand();
        command.CommandText = "SELECT name FROM sqlite_master WHERE type = 'table'";
        var tables = new List<string>();
        using (var reader = command.ExecuteReader())
            while (reader.Read()) tables.Add(reader.GetString(0));

        Assert.Contains("Sites", tables);
        Assert.Contains("Values", tables);
    }
}
