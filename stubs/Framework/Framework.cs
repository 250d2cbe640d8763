// Stand-in for the agent maker's client framework: constants, plug-in attributes and the agent contract.
namespace Torritix.Client.Framework.Common
{
    /// <summary>Shared constants.</summary>
    public static class Constants
    {
        /// <summary>Minutes in one hour.</summary>
        public const int MinsInHour = 60;
    }
}

namespace Torritix.Client.Framework.Common.Annotations
{
    using System;

    /// <summary>Marks a class as an agent plug-in.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class PluginAttribute : Attribute
    {
        public PluginAttribute(string id, string name)
        {
            Id = id;
            Name = name;
        }

        public string Id { get; }
        public string Name { get; }
        public string Version { get; set; }
    }

    /// <summary>Describes a plug-in.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class DescriptorAttribute : Attribute
    {
        public string Description { get; set; }
    }

    /// <summary>Names the publisher of a plug-in.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class PublisherAttribute : Attribute
    {
        public string Name { get; set; }
        public string Website { get; set; }
        public string Support { get; set; }
    }

    /// <summary>Names the interface a plug-in publishes to the agent.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class PublishedInterfaceAttribute : Attribute
    {
        public PublishedInterfaceAttribute(Type interfaceType)
        {
            InterfaceType = interfaceType;
        }

        public Type InterfaceType { get; }
    }

    /// <summary>Names a plug-in that must be loaded first.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class PluginRequiresAttribute : Attribute
    {
        public string Id { get; set; }
        public string Version { get; set; }
    }
}

namespace Torritix.Client.Framework.Interfaces
{
    using System;

    /// <summary>Arguments of an agent event; Tag carries the event's data.</summary>
    public class EventManagerArgs : EventArgs
    {
        public object Tag { get; set; }
    }

    /// <summary>Handler of an agent event.</summary>
    public delegate void EventManagerHandler(object sender, EventManagerArgs e);

    /// <summary>The agent that loads plug-ins.</summary>
    public interface IAgent
    {
        /// <summary>Returns the agent's internal plug-in that implements the contract, or null.</summary>
        object GetInternalPlugin(Type contractType);

        /// <summary>Attaches a handler to a named event.</summary>
        void RegisterForEvent(string eventName, EventManagerHandler handler);

        /// <summary>Detaches a handler from a named event.</summary>
        void UnregisterForEvent(string eventName, EventManagerHandler handler);
    }
}
