/*
 * A peer node whose human-readable machine name is cached under one lock. The first read without a
 * prior set returns Environment.MachineName. A set writes the value to the global settings
 * database under the MachineNames category and caches it.
 */
using System;
using Elronex.AlphaService.Database;
using Elronex.AlphaService.Networking.Peer;
using Elronex.Library;
using Elronex.ServiceBus;
using NLog;

namespace Elronex.AlphaService.Addin.Networking
{
    public class PeerNodeAddin : PeerNode
    {
        private static readonly Logger Logger = NLogManager.GetLogger(typeof(PeerNodeAddin));
       
        /// <summary>
        /// A separate flag is needed because null is a valid cached value, since blank names are
        /// stored as null. So null cannot mean "not yet loaded".
        /// </summary>
        private bool _humanReadableMachineNameRequested;
        private string _humanReadableMachineName;
        private readonly object _lockObject = new object();

        public PeerNodeAddin(string id, IServiceBus serviceBus)
            : base(id, serviceBus)
        {
            _lockObject = new object();
        }

        public override string HumanReadableMachineName
        {
            get
            {
                lock (_lockObject)
                {
                    if (!_humanReadableMachineNameRequested)
                    {
                        // The default comes from the operating system, not from the database.
                        _humanReadableMachineName = Environment.MachineName;
                        _humanReadableMachineNameRequested = true;
                    }

                    return _humanReadableMachineName;
                }
            }

            set
            {
                // The value is persisted under the MachineNames category, keyed by MachineName, and
                // cached. A blank or whitespace value is stored as null. The getter returns this
                // cached value from then on.
                lock (_lockObject)
                {
                    // The flag is set first, so a later read never falls back to
                    // Environment.MachineName after any set.
                    _humanReadableMachineNameRequested = true;
                    using (var repositoryGlobalSetting = new DatabaseRepository<GlobalSetting>())
                    {
                        // The assignment in the argument list updates the cache before UpdateValue
                        // is called.
                        repositoryGlobalSetting.UpdateValue(
                            GlobalSettingCategory.MachineNames,
                            MachineName,
                            _humanReadableMachineName = String.IsNullOrWhiteSpace(value) ? null : value);
                    }
                }
            }
        }
    }
}
