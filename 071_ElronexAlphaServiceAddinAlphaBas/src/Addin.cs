/*
 * Plugs AlphaBase support into the host: Initialize registers the AlphaBaseManager type and one
 * AlphaBaseFactory instance with the service locator, Start resolves the manager, and Dispose
 * disposes it.
 */
using Elronex.AlphaService.Contracts.Attributes;
using Elronex.AlphaService.Contracts.Interfaces;
using Elronex.Library;
using NLog;

namespace Elronex.AlphaService.Addin.AlphaBase
{
    [AddinExport]
    public class Addin : IAddin
    {
        #region Private Member

        /// <summary>
        /// Manager singleton for AlphaBaseManager class
        /// </summary>
        AlphaBaseManager _manager = null;

        #endregion Private Member

        #region IAddin Interface

        public void Initialize()
        {
            // Start resolves this registration, so Initialize has to run first.
            ServiceLocator.Instance.Add<AlphaBaseManager, AlphaBaseManager>();
            ServiceLocator.Instance.Add<IAlphaBaseFactory>(new AlphaBaseFactory());
        }

        public void Start()
        {
            // Repeated Start calls keep the first manager; Dispose clears the field so a later
            // Start resolves again.
            if (_manager == null)
            {
                _manager = ServiceLocator.Instance.Resolve<AlphaBaseManager>();
            }
        }

        public void Dispose()
        {
            if (_manager != null)
            {
                _manager.Dispose();
                _manager = null;
            }
        }

        #endregion IAddin Interface
    }
}
