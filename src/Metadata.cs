/*
 * Declares the mod's identity to the SPT server: its GUID, display name, author, MIT license, its
 * own version and the server version range it supports.
 */
using System.Collections.Generic;
using SemanticVersioning;
using SPTarkov.Server.Core.Models.Spt.Mod;

namespace LanbeRix;

public sealed record Metadata : AbstractModMetadata
{
    public override string ModGuid { get; init; } = "com.prilenia.softinsert.runtime";
    public override string Name { get; init; } = "Prilenia Soft-Insert Runtime Injection";
    public override string Author { get; init; } = "Prilenia";
    public override string License { get; init; } = "MIT";
    public override List<string>? Contributors { get; init; }

    public override Version Version { get; init; } = new("1.0.0");

    /// <summary>
    /// The tilde range accepts 4.0.3 and later 4.0.x patch releases, but not 4.1.
    /// </summary>
    public override SemanticVersioning.Range SptVersion { get; init; } = new("~4.0.3");

    public override List<string>? Incompatibilities { get; init; }
    public override Dictionary<string, SemanticVersioning.Range>? ModDependencies { get; init; }
    public override string? Url { get; init; }
    public override bool? IsBundleMod { get; init; } = false;
}
