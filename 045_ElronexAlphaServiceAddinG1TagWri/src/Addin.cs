/*
 * Hooks the G1 tag writer into the service's add-in lifecycle. Initialize registers
 * TagWriterManager with the service locator, Start resolves it and marks the add-in started, and
 * Stop disposes it and clears the flag. CheckForStart sets up licensing before it asks whether G1
 * may start.
 */
using Elronex.AlphaService.Contracts;
using Elronex.AlphaService.Contracts.Attributes;
using Elronex.AlphaService.Contracts.Interfaces;
using Elronex.AlphaService.Messages;
using Elronex.Library;
using Elronex.Library.Extensions;

namespace Elronex.AlphaService.Addin.G1.TagWriter
{
    [AddinExport]
    public class Addin : LicenseReader, ICheckingAddin
    {
        public TagWriterActivate CheckAttribute { get; } = TagWriterActivate.UP;

        private TagWriterManager _manager;

        public void Initialize()
        {
            ServiceLocator.Instance.Add<TagWriterManager, TagWriterManager>();
        }

        public void Start()
        {
            // Repeated Start calls keep the first resolved manager. Only Stop clears it, so a
            // Start after Stop resolves again.
            if (_manager == null)
            {
                _manager = ServiceLocator.Instance.Resolve<TagWriterManager>();
                IsStarted = true;
            }
        }

        public bool CheckForStart()
        {
            SetupLicensing();
            return CanStartG1();
        }

        public void Stop()
        {
            NLogManager.GetLogger(GetType()).Warn("G1.TagWriter Stop");
            if (_manager != null)
            {
                _manager.Dispose();
                _manager = null;
            }

            IsStarted = false;
        }

        public bool IsStarted { get; private set; }

        public void Dispose()
        {
            TypeExtensions.SafeDispose(ref _manager);
        }
    }
}
