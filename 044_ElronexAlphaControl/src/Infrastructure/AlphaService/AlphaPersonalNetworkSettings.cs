using System;
using Elronex.A2.Core.AlphaPersonalNetwork;
using Elronex.AlphaService.Database;
using Elronex.AlphaService.Networking;
using Elronex.AlphaService.Networking.Peer;

namespace Elronex.AlphaControl.Infrastructure.AlphaService
{
    /// <summary>
    /// Settings of this node in the personal network; the friendly name is cached in static fields
    /// shared by all instances.
    /// </summary>
    public class AlphaPersonalNetworkSettings : IAlphaPersonalNetworkSettings
    {
        private static readonly object _lockObject = new object();
        private static bool _humanReadableMachineNameRequested = false;
        private static string _humanReadableMachineName = null;

        public string MachineName => PeerNode.GetMachineName();

        public string HumanReadableMachineName
        {
            get => GetHumanReadableMachineName();
            set => SetHumanReadableMachineName(value);
        }

        public DeviceType DeviceType => DeviceType.Alpha;

        /// <summary>
        /// Retrieves the friendly machine <see cref="T:System.String"/> for this machine from the database.
        /// </summary>
        /// <returns>Retrieves the human readable machine name as <see cref="T:System.String"/>.</returns>
        public static string GetHumanReadableMachineName()
        {
            // The lock covers the database read so concurrent callers query at most once until
            // invalidated.
            lock (_lockObject)
            {
                if (!_humanReadableMachineNameRequested)
                {
                    using (DatabaseRepository<GlobalSetting> repository = new DatabaseRepository<GlobalSetting>(true, true, true))
                    {
                        // A missing setting caches null and is not queried again until
                        // invalidated.
                        _humanReadableMachineName = repository.Select(GlobalSettingCategory.MachineNames, PeerNode.GetMachineName())?.Value;
                        _humanReadableMachineNameRequested = true;
                    }
                }

                return _humanReadableMachineName;
            }
        }

        /// <summary>
        /// Sets the friendly machine <see cref="T:System.String"/> for this machine in the database.
        /// </summary>
        /// <param name="name">The friendly machine name for this machine.</param>
        public static void SetHumanReadableMachineName(string name)
        {
            lock (_lockObject)
            {
                // Blank or whitespace names are stored as null, and the cache is updated without
                // clearing the requested flag.
                _humanReadableMachineName = string.IsNullOrWhiteSpace(name) ? null : name;

                using (DatabaseRepository<GlobalSetting> repository = new DatabaseRepository<GlobalSetting>(true, true, true))
                {
                    repository.UpdateValue(GlobalSettingCategory.MachineNames, PeerNode.GetMachineName(), _humanReadableMachineName);
                }
            }
        }

        /// <summary>
        /// Invalidates the cached <see cref="T:System.String"/> instance that was set by the last call to 
        /// <see cref="GetHumanReadableMachineName"/>.
        /// </summary>
        /// <remarks>
        /// If a call to <see cref="GetHumanReadableMachineName"/> occurs after this call, the query to 
        /// the database performed earlier will be performed again and the
        /// value will be stored for later <see cref="GetHumanReadableMachineName"/>
        /// calls once again.
        /// </remarks>
        public static void InvalidateHumanReadableMachineName()
        {
            lock (_lockObject)
            {
                _humanReadableMachineNameRequested = false;
            }
        }
    }
}
