/*
 * Declares a disposable licensing component with a system Guid, start, stop and forced update
 * calls, and LicenseInfo lookups by no argument, an int key or a serial string.
 */
namespace Elronex.AlphaControl.Domain.Licensing
{
    using System;

    using Elronex.AlphaService.Database;

    public interface ILicenator : IDisposable
    {
        Guid SystemId { get; }

        void DeleteTimedoutRecords();

        void Start();

        void Stop();

        void ForceUpdate();

        LicenseInfo GetLicenseInfo();

        LicenseInfo GetLicenseInfo(int key);

        LicenseInfo GetLicenseInfo(string serial);
    }
}
