using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using SPTarkov.Server.Core.Generators;
using SPTarkov.Server.Core.Models.Common;
using SPTarkov.Server.Core.Models.Eft.Common.Tables;
using SPTarkov.Server.Core.Models.Spt.Bots;
using SPTarkov.Server.Core.Models.Utils;
using SPTarkov.Server.Core.Services;
using Xunit;

// The tests share one loaded mod and its config.json, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LanbeRix.Tests;

/// <summary>The server's part, done once a run as the server does it: the item table, the loggers, ModEntry.OnLoad.</summary>
public static class Server
{
    public const string Vest = "6760000000000000000000a1", Insert = "6760000000000000000000b1", Unknown = "6760000000000000000000c1";
    public static readonly Log<ModEntry> EntryLog = new();
    public static readonly Log<SoftInsertInjector> InjectorLog = new();
    public static readonly string ConfigPath = Path.Combine(Path.GetDirectoryName(typeof(ModEntry).Assembly.Location)!, "config.json");

    static Server()
    {
        Config(new RuntimeInjectConfig { Debug = true });
        var items = new Dictionary<MongoId, TemplateItem>
        {
            [new(Vest)] = new() { Properties = new() { Slots = new() { new() { Name = "front" }, new() { Name = "back" } } } },
            [new(Insert)] = new()
        };
        new ModEntry(EntryLog, InjectorLog, new DatabaseService(items)).OnLoad().Wait();
    }

    public static void Config(RuntimeInjectConfig config) => File.WriteAllText(ConfigPath, JsonSerializer.Serialize(config));

    public static RuntimeInjectConfig.TargetItem Target(string host = Vest, string slot = "front", string insert = Insert)
        => new() { ItemTpl = host, Slots = { [slot] = insert, ["back"] = insert } };

    /// <summary>Generates a bot holding a host item whose "back" slot is filled; returns all its items, host first.</summary>
    public static List<Item> Generate(string hostTpl = Vest, bool playerScav = false)
    {
        var host = new Item { Id = new(), Template = new(hostTpl) };
        var bot = new BotType { Items = { host, new() { Id = new(), Template = new(Insert), ParentId = host.Id.ToString(), SlotId = "back" } } };
        return new BotInventoryGenerator().GenerateInventory(new(), new(), bot, new BotGenerationDetails { IsPlayerScav = playerScav }).Items!;
    }
}

public sealed class Log<T> : ISptLogger<T>
{
    public List<string> Lines { get; } = new();
    public void Info(string data) => Lines.Add(data);
    public void Error(string data) => Lines.Add(data);
}
