// Does the game server's part, and no more: checks the mod's metadata, loads the item table and the
// bot's items, loads the mod, generates one bot's inventory and prints its items.
// Usage: Example ITEMS.json INVENTORY.json [--pscav]
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;
using LanbeRix;
using SPTarkov.Server.Core.Generators;
using SPTarkov.Server.Core.Models.Common;
using SPTarkov.Server.Core.Models.Eft.Common.Tables;
using SPTarkov.Server.Core.Models.Spt.Bots;
using SPTarkov.Server.Core.Models.Utils;
using SPTarkov.Server.Core.Services;

var serverVersion = new SemanticVersioning.Version("4.0.3");
var metadata = new Metadata();
Console.WriteLine($"{metadata.Name} {metadata.Version} by {metadata.Author}");
if (!metadata.SptVersion.IsSatisfied(serverVersion))
{
    Console.Error.WriteLine($"Mod needs server {metadata.SptVersion}, this is {serverVersion}");
    return 1;
}

var database = new DatabaseService(
    JsonSerializer.Deserialize<Dictionary<MongoId, TemplateItem>>(File.ReadAllText(args[0]))!);
var bot = new BotType { Items = JsonSerializer.Deserialize<List<Item>>(File.ReadAllText(args[1]))! };

await new ModEntry(new ConsoleLogger<ModEntry>(), new ConsoleLogger<SoftInsertInjector>(), database).OnLoad();

var inventory = new BotInventoryGenerator().GenerateInventory(new MongoId(), new MongoId(), bot,
    new BotGenerationDetails { IsPlayerScav = args.Length > 2 && args[2] == "--pscav" });
Console.WriteLine(JsonSerializer.Serialize(inventory.Items, new JsonSerializerOptions
{
    WriteIndented = true,
    DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull
}));
return 0;
