// Stand-in for the game server's mod metadata and patching API. Not the server itself; patches are
// applied with the real Lib.Harmony package.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using HarmonyLib;

namespace SPTarkov.Server.Core.Models.Spt.Mod
{
    /// <summary>Who a mod is and which server versions it runs on, as the loader reads it.</summary>
    public abstract record AbstractModMetadata
    {
        public abstract string ModGuid { get; init; }
        public abstract string Name { get; init; }
        public abstract string Author { get; init; }
        public abstract string License { get; init; }
        public abstract List<string>? Contributors { get; init; }
        public abstract SemanticVersioning.Version Version { get; init; }
        public abstract SemanticVersioning.Range SptVersion { get; init; }
        public abstract List<string>? Incompatibilities { get; init; }
        public abstract Dictionary<string, SemanticVersioning.Range>? ModDependencies { get; init; }
        public abstract string? Url { get; init; }
        public abstract bool? IsBundleMod { get; init; }
    }
}

namespace SPTarkov.Reflection.Patching
{
    /// <summary>Marks the patch class's static method that runs after the target method.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class PatchPostfixAttribute : Attribute
    {
    }

    public abstract class AbstractPatch(string id)
    {
        protected abstract MethodBase GetTargetMethod();

        /// <summary>Patches the target method with this class's [PatchPostfix] method; throws when there is no target.</summary>
        public void Enable()
        {
            var target = GetTargetMethod() ?? throw new InvalidOperationException($"{id}: no target method");
            var postfix = GetType().GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
                .Single(m => m.GetCustomAttribute<PatchPostfixAttribute>() != null);
            new Harmony(id).Patch(target, postfix: new HarmonyMethod(postfix));
        }
    }
}
