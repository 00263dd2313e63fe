/*
 * Shape of config.json: an on/off switch, a debug flag, a player-scav switch, and host templates
 * that map slot names to the template to insert.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace LanbeRix;

public sealed class RuntimeInjectConfig
{
    /// <summary>
    /// Defaults to true when the file omits the key, though ConfigLoader returns false when the
    /// file is absent.
    /// </summary>
    [JsonPropertyName("enabled")]
    public bool Enabled { get; set; } = true;

    [JsonPropertyName("debug")]
    public bool Debug { get; set; } = false;

    [JsonPropertyName("applyToPlayerScav")]
    public bool ApplyToPlayerScav { get; set; } = false;

    [JsonPropertyName("targets")]
    public List<TargetItem> Targets { get; set; } = new();

    public sealed class TargetItem
    {
        [JsonPropertyName("itemTpl")]
        public string ItemTpl { get; set; } = "";

        // Map slotId -> insertedItemTpl
        [JsonPropertyName("slots")]
        public Dictionary<string, string> Slots { get; set; } = new();
    }
}
