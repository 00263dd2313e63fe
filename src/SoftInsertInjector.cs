/*
 * Fills configured empty slots of items in a generated bot inventory. Apply rereads the config on
 * every call. It stops if the config failed to load, is disabled or has no targets, or if the bot
 * is a player scav that the config does not cover. For each host item in a snapshot whose template
 * is targeted and in the item database, it checks that each configured slot exists on the template
 * and is still empty. It then appends a new child item with a fresh id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SPTarkov.Server.Core.Models.Common;
using SPTarkov.Server.Core.Models.Eft.Common.Tables;
using SPTarkov.Server.Core.Models.Utils;
using SPTarkov.Server.Core.Services;

namespace LanbeRix;

public sealed class SoftInsertInjector
{
    private readonly ISptLogger<SoftInsertInjector> _logger;
    private readonly DatabaseService _databaseService;

    public SoftInsertInjector(ISptLogger<SoftInsertInjector> logger, DatabaseService databaseService)
    {
        _logger = logger;
        _databaseService = databaseService;
    }

    public void Apply(BotBaseInventory inventory, bool isPlayerScav)
    {
        if (inventory?.Items == null || inventory.Items.Count == 0) return;

        var cfg = ConfigLoader.LoadOrDefault(out _, out var cfgError);
        // A read or parse error ends the call before any other setting is looked at.
        if (cfgError != null) return;

        bool debug = cfg.Debug;
        if (!cfg.Enabled) return;
        if (isPlayerScav && !cfg.ApplyToPlayerScav) return;
        if (cfg.Targets.Count == 0) return;

        // TemplateItem lives in Tables ns (already included)
        var itemsDb = _databaseService.GetItems();

        var targetMap = new Dictionary<MongoId, RuntimeInjectConfig.TargetItem>();
        foreach (var t in cfg.Targets)
        {
            if (string.IsNullOrWhiteSpace(t.ItemTpl)) continue;
            // A later target with the same template overwrites an earlier one, and an id that the
            // MongoId constructor rejects is skipped.
            try { targetMap[new MongoId(t.ItemTpl)] = t; }
            catch { if (debug) _logger.Error("[PrileniaSoftInsertRuntime] Invalid itemTpl in config: " + t.ItemTpl); }
        }

        var raw = inventory.Items;
        // The loop walks a copy because new items are appended to raw during it; appended items
        // are never visited as hosts.
        var snapshot = raw.ToList();

        int added = 0;

        foreach (var host in snapshot)
        {
            if (!targetMap.TryGetValue(host.Template, out var targetConfig)) continue;
            if (!itemsDb.TryGetValue(host.Template, out var hostDb)) continue;

            foreach (var kv in targetConfig.Slots)
            {
                var slotId = kv.Key?.Trim();
                var insertTplStr = kv.Value?.Trim();
                if (string.IsNullOrEmpty(slotId) || string.IsNullOrEmpty(insertTplStr)) continue;

                // Validate slotId exists on template
                if (hostDb.Properties?.Slots == null || !hostDb.Properties.Slots.Any(s => string.Equals(s.Name, slotId, StringComparison.Ordinal)))
                    continue;

                var hostIdStr = host.Id.ToString();

                // Skip if SPT already placed something in this slot (vanilla/modded wins)
                bool alreadyFilled = raw.Any(i => i.ParentId == hostIdStr && i.SlotId == slotId);
                if (alreadyFilled) continue;

                MongoId insertTpl;
                try { insertTpl = new MongoId(insertTplStr); }
                catch
                {
                    if (debug) _logger.Error("[PrileniaSoftInsertRuntime] Invalid insert tpl: " + insertTplStr);
                    continue;
                }

                // Skips insert templates missing from the item database, so no added item points
                // at an unknown template.
                if (!itemsDb.ContainsKey(insertTpl)) continue;

                raw.Add(new Item
                {
                    Id = new MongoId(),
                    Template = insertTpl,
                    ParentId = hostIdStr,
                    SlotId = slotId,
                    Location = null,
                    Upd = null
                });

                added++;
            }
        }

        // The count covers every item appended across all hosts during this call.
        if (debug && added > 0)
            _logger.Info("[PrileniaSoftInsertRuntime] Injected missing soft-inserts: " + added);
    }
}
