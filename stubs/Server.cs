// Stand-in for the game server's services, generator, logger and loader types that the mod uses.
// Not the server itself: each member does only what the mod and example/ need of it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using SPTarkov.Server.Core.Models.Common;
using SPTarkov.Server.Core.Models.Eft.Common.Tables;
using SPTarkov.Server.Core.Models.Spt.Bots;

namespace SPTarkov.DI.Annotations
{
    public enum InjectionType { Singleton }

    /// <summary>Registers a class with the host's dependency injection; the stand-in host reads none of it.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class InjectableAttribute : Attribute
    {
        public InjectableAttribute(InjectionType injectionType, Type? typeOverride, int typePriority)
        {
        }
    }
}

namespace SPTarkov.Server.Core.DI
{
    public interface IOnLoad
    {
        Task OnLoad();
    }
}

namespace SPTarkov.Server.Core.Models.Spt.Bots
{
    public class BotGenerationDetails
    {
        public bool IsPlayerScav { get; set; }
    }
}

namespace SPTarkov.Server.Core.Models.Utils
{
    public interface ISptLogger<T>
    {
        void Info(string data);
        void Error(string data);
    }

    /// <summary>Writes to the console, for the host to hand in.</summary>
    public sealed class ConsoleLogger<T> : ISptLogger<T>
    {
        public void Info(string data) => Console.WriteLine($"[{typeof(T).Name}] {data}");
        public void Error(string data) => Console.Error.WriteLine($"[{typeof(T).Name}] ERROR {data}");
    }
}

namespace SPTarkov.Server.Core.Services
{
    /// <summary>Holds the item table that the host hands it.</summary>
    public class DatabaseService(Dictionary<MongoId, TemplateItem> items)
    {
        public Dictionary<MongoId, TemplateItem> GetItems() => items;
    }
}

namespace SPTarkov.Server.Core.Generators
{
    public class BotInventoryGenerator
    {
        /// <summary>A new inventory holding a copy of the template's items. Not inlined, so a patch takes effect.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public BotBaseInventory GenerateInventory(MongoId sessionId, MongoId botRole, BotType botTemplate,
            BotGenerationDetails botGenerationDetails)
        {
            return new BotBaseInventory
            {
                Items = botTemplate.Items.Select(i => new Item
                {
                    Id = i.Id, Template = i.Template, ParentId = i.ParentId, SlotId = i.SlotId,
                    Location = i.Location, Upd = i.Upd
                }).ToList()
            };
        }
    }
}
