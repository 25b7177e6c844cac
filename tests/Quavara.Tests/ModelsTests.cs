/*
 * Checks two model classes. The mineral–metal key pairing maps a key of one module to its
 * counterpart in the other, in both directions, and has no counterpart for some keys. OutputModel
 * takes its display name, comment and group from texts kept for its name and module, and all three
 * are null when that module has none.
 */
using Quavara.Models.Models;
using Xunit;

namespace Quavara.Tests;

public class ModelsTests
{
    [Fact]
    public void SynchronisationPairsMineralAndMetalKeysBothWays()
    {
        var sync = new SynchronizationMineralMetalModel();

        Assert.True(sync.CanBeSync("Zngrade"));
        Assert.True(sync.CanBeSync("Zn_grade"));
        Assert.Equal("Zn_grade", sync.GetMetalProperty("Zngrade"));
        Assert.Equal("Zngrade", sync.GetMineralProperty("Zn_grade"));
        // The pairs follow no single pattern: Tonnage maps to a key with a trailing space,
        // Al_scrap maps to Al and CaO maps to CaO_grade, so each pair is checked exactly as it
        // stands.
        Assert.Equal("tonnage ", sync.GetMetalProperty("Tonnage"));
        Assert.Equal("Al", sync.GetMineralProperty("Al_scrap"));
        Assert.Equal("CaO_grade", sync.GetMetalProperty("CaO"));
    }

    [Fact]
    public void KeyWithoutCounterpartCannotBeSynchronised()
    {
        var sync = new SynchronizationMineralMetalModel();

        Assert.False(sync.CanBeSync("FreeLime"));
        Assert.False(sync.CanBeSync("Accessibility"));
        Assert.Null(sync.GetMetalProperty("FreeLime"));
    }

    [Fact]
    public void OutputModelTakesItsTextsFromOutputInformationForItsModule()
    {
        var metal = new OutputModel("Screening", "1", ModuleType.Metal);
        // The display name keeps its trailing space, so any comparison with it must include that
        // space.
        Assert.Equal("Screening ", metal.DisplayName);
        Assert.Equal("To remove fine particle and/or reduce PSD range", metal.Comment);
        Assert.Equal("Pre-treatment", metal.Group);

        // The same name under Geophysics finds no texts, so all three properties are null, not
        // empty.
        var unknown = new OutputModel("Screening", "1", ModuleType.Geophysics);
        Assert.Null(unknown.DisplayName);
        Assert.Null(unknown.Comment);
        Assert.Null(unknown.Group);
    }
}
