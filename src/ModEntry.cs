/*
 * Singleton startup hook that acts once per process. It reads the debug flag from the config and
 * publishes the loggers and database service through InjectContext. It then enables the
 * inventory-generation patch.
 */
using System;
using System.Threading.Tasks;
using SPTarkov.DI.Annotations;
using SPTarkov.Server.Core.DI;
using SPTarkov.Server.Core.Models.Utils;
using SPTarkov.Server.Core.Services;

namespace LanbeRix;

[Injectable(InjectionType.Singleton, null, int.MaxValue)]
public sealed class ModEntry : IOnLoad
{
    private readonly ISptLogger<ModEntry> _logger;
    private readonly ISptLogger<SoftInsertInjector> _injectorLogger;
    private readonly DatabaseService _databaseService;

    private static bool _applied;

    public ModEntry(
        ISptLogger<ModEntry> logger,
        ISptLogger<SoftInsertInjector> injectorLogger,
        DatabaseService databaseService)
    {
        _logger = logger;
        _injectorLogger = injectorLogger;
        _databaseService = databaseService;
    }

    public Task OnLoad()
    {
        // The flag is static, so a second OnLoad call, even on another instance, cannot enable the
        // patch twice.
        if (_applied) return Task.CompletedTask;
        _applied = true;

        // Load debug flag for logging
        bool debug = ConfigLoader.LoadOrDefault(out _, out _).Debug;

        // These are set before the patch is enabled so the postfix finds its services on the first
        // generated bot.
        InjectContext.Debug = debug;
        InjectContext.InjectorLogger = _injectorLogger;
        InjectContext.DatabaseService = _databaseService;

        try
        {
            new InjectSoftInsertsAfterInventoryGenPatch().Enable();
            if (debug)
                _logger.Info("[PrileniaSoftInsertRuntime] Patch enabled: BotInventoryGenerator.GenerateInventory (Postfix)");
        }
        catch (Exception ex)
        {
            // A failure is silent unless debug is on, and loading continues without the patch.
            if (debug)
                _logger.Error($"[PrileniaSoftInsertRuntime] Failed enabling patch: {ex}");
        }

        return Task.CompletedTask;
    }
}
