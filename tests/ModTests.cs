/*
 * Tests the mod loaded once by Server through config.json and generated inventories: each test
 * writes its config with Config and then calls Generate, whose bot holds a host item and a second
 * item already in its "back" slot. So two items returned means nothing was injected, and three
 * means one insert was added for the empty "front" slot.
 */
using System.IO;
using System.Linq;
using SPTarkov.Server.Core.Models.Common;
using Xunit;
using static LanbeRix.Tests.Server;

namespace LanbeRix.Tests;

public class LoadingTests
{
    [Fact]
    public void OnLoadEnablesThePatchSoEveryInventoryGoesThroughTheInjector()
    {
        Config(new RuntimeInjectConfig { Targets = { Target() } });
        Assert.Contains(EntryLog.Lines, l => l.Contains("Patch enabled"));
        // Generating twice checks that every call is patched, not just the first.
        Assert.Equal(3, Generate().Count);
        Assert.Equal(3, Generate().Count);
    }
}

public class InjectionTests
{
    [Fact]
    public void AnEmptySlotGetsTheInsertAndAFilledSlotKeepsItsItem()
    {
        Config(new RuntimeInjectConfig { Targets = { Target() } });
        var items = Generate();
        // The insert comes after the two template items and must have a fresh id.
        var insert = Assert.Single(items.Skip(2));
        Assert.DoesNotContain(insert.Id, items.Take(2).Select(i => i.Id));
        // It hangs off the host's id, in "front", with the Insert template.
        Assert.Equal((items[0].Id.ToString(), "front", new MongoId(Insert)), (insert.ParentId, insert.SlotId, insert.Template));
        // The filled "back" slot keeps its original item and gets no second one.
        Assert.Equal(items[1].Id, Assert.Single(items, i => i.SlotId == "back").Id);
    }

    [Theory]
    [InlineData(Vest, "side", Insert)]
    [InlineData(Vest, "front", Unknown)]
    [InlineData(Unknown, "front", Insert)]
    public void NothingIsAddedForASlotOrTemplateThatIsMissing(string host, string slot, string insert)
    {
        // The cases are a slot the host template lacks, an insert template not in the table, and a
        // host template not in the table.
        Config(new RuntimeInjectConfig { Targets = { Target(host, slot, insert) } });
        Assert.Equal(2, Generate(host).Count);
    }

    [Theory]
    [InlineData(false, 2)]
    [InlineData(true, 3)]
    public void PlayerScavsGetInsertsOnlyWithApplyToPlayerScav(bool apply, int count)
    {
        Config(new RuntimeInjectConfig { ApplyToPlayerScav = apply, Targets = { Target() } });
        Assert.Equal(count, Generate(playerScav: true).Count);
    }
}

public class SettingsTests
{
    [Fact]
    public void NoConfigFileOrEnabledOffInjectsNothing()
    {
        // Deleting the file covers the no-config case.
        File.Delete(ConfigPath);
        Assert.Equal(2, Generate().Count);
        Config(new RuntimeInjectConfig { Enabled = false, Targets = { Target() } });
        Assert.Equal(2, Generate().Count);
    }

    [Fact]
    public void BrokenJsonYieldsADisabledConfigWithTheErrorAndInjectsNothing()
    {
        File.WriteAllText(ConfigPath, "{ \"targets\": [");
        Assert.False(ConfigLoader.LoadOrDefault(out _, out var error).Enabled);
        Assert.NotNull(error);
        Assert.Equal(2, Generate().Count);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void AnInvalidTemplateIdIsSkippedAndLoggedOnlyInDebug(bool debug)
    {
        InjectorLog.Lines.Clear();
        // The bad id is skipped, and the valid target after it still injects.
        Config(new RuntimeInjectConfig { Debug = debug, Targets = { Target("not-an-id"), Target() } });
        Assert.Equal(3, Generate().Count);
        Assert.Equal(debug, InjectorLog.Lines.Any(l => l.Contains("Invalid itemTpl")));
    }
}

public class MetadataTests
{
    /// <summary>
    /// Accepted versions run from 4.0.3 up to, but not including, 4.1.0.
    /// </summary>
    [Theory]
    [InlineData("4.0.3", true)]
    [InlineData("4.0.9", true)]
    [InlineData("4.0.2", false)]
    [InlineData("4.1.0", false)]
    public void SptVersionAcceptsFrom403Below410(string serverVersion, bool accepted)
        => Assert.Equal(accepted, new Metadata().SptVersion.IsSatisfied(serverVersion));
}
