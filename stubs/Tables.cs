// Stand-in for the game server's item and bot tables, with the JSON names of its own files. Not the server itself.
using System.Collections.Generic;
using System.Text.Json.Serialization;
using SPTarkov.Server.Core.Models.Common;

namespace SPTarkov.Server.Core.Models.Eft.Common.Tables;

public class Item
{
    [JsonPropertyName("_id")]
    public MongoId Id { get; set; }

    [JsonPropertyName("_tpl")]
    public MongoId Template { get; set; }

    [JsonPropertyName("parentId")]
    public string? ParentId { get; set; }

    [JsonPropertyName("slotId")]
    public string? SlotId { get; set; }

    [JsonPropertyName("location")]
    public object? Location { get; set; }

    [JsonPropertyName("upd")]
    public object? Upd { get; set; }
}

public class BotBaseInventory
{
    public List<Item>? Items { get; set; }
}

public class TemplateItem
{
    [JsonPropertyName("_props")]
    public TemplateItemProperties? Properties { get; set; }
}

public class TemplateItemProperties
{
    public List<Slot>? Slots { get; set; }
}

public class Slot
{
    [JsonPropertyName("_name")]
    public string? Name { get; set; }
}

/// <summary>The bot template: here just the items that the bot is generated with.</summary>
public class BotType
{
    public List<Item> Items { get; set; } = new();
}
