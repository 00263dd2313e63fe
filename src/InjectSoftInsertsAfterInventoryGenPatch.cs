/*
 * Adds a postfix to BotInventoryGenerator.GenerateInventory. After each bot inventory is
 * generated, it builds a SoftInsertInjector from the services shared through InjectContext and
 * applies it to the returned inventory. Nothing happens until ModEntry has stored those services,
 * and any exception stays inside the postfix.
 */
using System;
using System.Reflection;
using SPTarkov.Reflection.Patching;
using SPTarkov.Server.Core.Generators;
using SPTarkov.Server.Core.Models.Common;
using SPTarkov.Server.Core.Models.Eft.Common.Tables;
using SPTarkov.Server.Core.Models.Spt.Bots;
using SPTarkov.Server.Core.Models.Utils;
using SPTarkov.Server.Core.Services;

namespace LanbeRix;

public sealed class InjectSoftInsertsAfterInventoryGenPatch : AbstractPatch
{
    public InjectSoftInsertsAfterInventoryGenPatch()
        : base("InjectSoftInsertsAfterInventoryGenPatch")
    {
    }

    protected override MethodBase GetTargetMethod()
    {
        // GenerateInventory is overloaded, so select the exact 4-arg overload by its parameter types.
        return typeof(BotInventoryGenerator).GetMethod(
            nameof(BotInventoryGenerator.GenerateInventory),
            BindingFlags.Instance | BindingFlags.Public,
            binder: null,
            types: new[]
            {
                typeof(MongoId),                 // sessionId
                typeof(MongoId),                 // botRole
                typeof(BotType),                 // botTemplate
                typeof(BotGenerationDetails)     // botGenerationDetails
            },
            modifiers: null
        );
    }

    /// <summary>
    /// __result receives the inventory the target returned, and botGenerationDetails binds to the
    /// target's parameter of that name.
    /// </summary>
    [PatchPostfix]
    private static void Postfix(BotBaseInventory __result, BotGenerationDetails botGenerationDetails)
    {
        ISptLogger<SoftInsertInjector>? injectorLogger = InjectContext.InjectorLogger;
        DatabaseService? db = InjectContext.DatabaseService;

        // These stay null until ModEntry.OnLoad stores them, so bots generated earlier are left
        // untouched.
        if (injectorLogger is null || db is null)
            return;

        try
        {
            var injector = new SoftInsertInjector(injectorLogger, db);
            // The player-scav flag lets the injector apply the applyToPlayerScav setting.
            injector.Apply(__result, botGenerationDetails.IsPlayerScav);
        }
        catch (Exception ex)
        {
            // The exception does not reach bot generation, and it is only logged when debug is on.
            if (InjectContext.Debug)
                injectorLogger.Error($"[PrileniaSoftInsertRuntime] Postfix failed: {ex}");
        }
    }
}
