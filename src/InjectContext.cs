/*
 * Static slots that ModEntry fills at load so the patch postfix can build an injector.
 */
using SPTarkov.Server.Core.Models.Utils;
using SPTarkov.Server.Core.Services;

namespace LanbeRix;

internal static class InjectContext
{
    public static ISptLogger<SoftInsertInjector>? InjectorLogger { get; set; }
    public static DatabaseService? DatabaseService { get; set; }

    public static bool Debug { get; set; }
}
