// Stand-in for the SupportAssist agent (the host program): holds its internal plug-ins by contract type and its events by name.
namespace Torritix.SupportAssist.Client.StandIns
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Torritix.Client.Framework.Interfaces;
    using Torritix.SupportAssist.Client.AgentContracts;

    /// <summary>The agent that loads the plug-in: hands out its internal plug-ins and raises events.</summary>
    public sealed class AgentStandIn : IAgent
    {
        private readonly Dictionary<Type, object> _plugins = new Dictionary<Type, object>();
        private readonly Dictionary<string, EventManagerHandler> _events = new Dictionary<string, EventManagerHandler>();
        private readonly object _sync = new object();

        /// <summary>An agent with the internal plug-ins that the seed describes; what they show goes to the output.</summary>
        public AgentStandIn(HostSeed seed, Action<string> output)
        {
            CentralDataStore = new CentralDataStoreStandIn(seed, output);
            Scheduler = new SchedulerStandIn();
            Notifications = new NotificationManagerStandIn(output);
            _plugins[typeof(ICentralDataStore)] = CentralDataStore;
            _plugins[typeof(IScheduler)] = Scheduler;
            _plugins[typeof(INotificationManager)] = Notifications;
            _plugins[typeof(IPolicyManager)] = new PolicyManagerStandIn(seed.Features);
            _plugins[typeof(IMyAccount)] = new MyAccountStandIn(seed.AccessToken, seed.IsTechDirectUser);
            _plugins[typeof(IFileUpload)] = new FileUploadStandIn(output);
            _plugins[typeof(ISiteConfigurationManager)] = new SiteConfigurationManagerStandIn();
            _plugins[typeof(ITpmHelper)] = new TpmHelperStandIn();
        }

        public CentralDataStoreStandIn CentralDataStore { get; }
        public SchedulerStandIn Scheduler { get; }
        public NotificationManagerStandIn Notifications { get; }

        /// <summary>Names of the events that have handlers.</summary>
        public IReadOnlyList<string> EventNames
        {
            get
            {
                lock (_sync)
                {
                    return _events.Keys.OrderBy(name => name).ToList();
                }
            }
        }

        public object GetInternalPlugin(Type contractType) => _plugins.TryGetValue(contractType, out object plugin) ? plugin : null;

        public void RegisterForEvent(string eventName, EventManagerHandler handler)
        {
            lock (_sync)
            {
                _events[eventName] = _events.TryGetValue(eventName, out var existing) ? existing + handler : handler;
            }
        }

        public void UnregisterForEvent(string eventName, EventManagerHandler handler)
        {
            lock (_sync)
            {
                if (_events.TryGetValue(eventName, out var existing) && (existing -= handler) != null)
                {
                    _events[eventName] = existing;
                }
                else
                {
                    _events.Remove(eventName);
                }
            }
        }

        /// <summary>Runs the handlers of an event with the given data; false when the event has none.</summary>
        public bool RaiseEvent(string eventName, object tag)
        {
            EventManagerHandler handler;
            lock (_sync)
            {
                _events.TryGetValue(eventName, out handler);
            }
            handler?.Invoke(this, new EventManagerArgs { Tag = tag });
            return handler != null;
        }
    }
}
