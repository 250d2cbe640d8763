// Stand-in for the agent maker's ServiceRegistry library: finds an agent's internal plug-ins.
namespace Torritix.SupportAssist.Client.ServiceRegistry
{
    using System;
    using Torritix.Client.Framework.Interfaces;

    /// <summary>Finds internal plug-ins of an agent.</summary>
    public interface IPluginResolver
    {
        /// <summary>Returns the agent's plug-in for the contract type, or null.</summary>
        object GetInternalPlugin(IAgent agent, Type contractType);
    }

    /// <summary>Asks the given agent for its plug-in.</summary>
    public class PluginResolver : IPluginResolver
    {
        public object GetInternalPlugin(IAgent agent, Type contractType) => agent?.GetInternalPlugin(contractType);
    }
}
