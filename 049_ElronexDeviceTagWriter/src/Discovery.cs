/*
 * Polls the FTDI driver, keeps the devices whose description matches one of the two tag writer
 * descriptions, and compares them by serial number with the devices remembered from earlier calls.
 * Each newly seen device raises DeviceStateChanged with New and is then remembered. Each
 * remembered device that is no longer listed raises Removed and is forgotten. The remembered list
 * persists across Refresh calls, so the first call reports every matching device as new.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elronex.Ftdi;
using NLog;
using FT_STATUS = Elronex.Ftdi.FTDI.FT_STATUS;
using FT_DEVICE_INFO_NODE = Elronex.Ftdi.FTDI.FT_DEVICE_INFO_NODE;

namespace Elronex.Device.TagWriter
{
  public class Discovery
  {
    private static readonly Logger Logger = Elronex.Library.NLogManager.GetLogger(typeof (Discovery));
    public static readonly string[] DeviceNames = new[] { TagWriterDevice.DescriptionAlphaTag, TagWriterDevice.DescriptionFirehawkM7 };
    private readonly IFtdi _ftdi;
    private readonly List<FT_DEVICE_INFO_NODE> _knownDevices = new List<FT_DEVICE_INFO_NODE>();

    public Discovery(IFtdi ftdi)
    {
      _ftdi = ftdi;
    }

    public event DeviceStateChanged DeviceStateChanged;

    public void Refresh()
    {
      // Without a driver, Refresh does nothing and raises no events.
      if (_ftdi == null)
      {
        return;
      }

      // The driver fills up to 256 slots. Slots left null are filtered out by GetTagWriterDevices.
      var devices = new FT_DEVICE_INFO_NODE[256];
      var ftStatus = _ftdi.GetDeviceList(devices);
      // A driver error is logged and thrown before the known list is touched, so no events fire
      // for that call.
      if (ftStatus != FT_STATUS.FT_OK)
      {
        var errorMsg = string.Format("Failed calling method 'GetDeviceList'. Error code: {0}", ftStatus);
        Logger.Error(errorMsg);
        throw new Exception(errorMsg);
      }

      // Materialized once, so the trace and the new and removed checks all work on the same
      // snapshot.
      var unfilteredDevices = GetTagWriterDevices(devices).ToList();
      TraceDiscoveredDevices(unfilteredDevices);

      var newDevices = GetNewDevices(unfilteredDevices);
      ProcessNewDevices(newDevices);

      var removedDevices = GetRemovedDevices(unfilteredDevices);
      ProcessRemovedDevices(removedDevices);
    }

    private void TraceDiscoveredDevices(IEnumerable<FT_DEVICE_INFO_NODE> devices)
    {
      if (!Logger.IsTraceEnabled)
      {
        return;
      }

      var tagWriterDevices = devices.ToList();
      if (tagWriterDevices.Any())
      {
        foreach (var device in tagWriterDevices)
        {
          Logger.Trace("TagWriter discovered (SerialId: {0})", device.SerialNumber);
        }
      }
      else
      {
        Logger.Trace("no TagWriter devices discovered");
      }
    }

    private IEnumerable<FT_DEVICE_INFO_NODE> GetTagWriterDevices(IEnumerable<FT_DEVICE_INFO_NODE> unfilteredDevices)
    {
      return unfilteredDevices.Where(device => device != null && DeviceNames.Contains(device.Description));
    }

    private IEnumerable<FT_DEVICE_INFO_NODE> GetNewDevices(IEnumerable<FT_DEVICE_INFO_NODE> tagWriterDevices)
    {
      return tagWriterDevices.Where(device => !_knownDevices.Any(node => node.SerialNumber.Equals(device.SerialNumber)));
    }

    private IEnumerable<FT_DEVICE_INFO_NODE> GetRemovedDevices(IEnumerable<FT_DEVICE_INFO_NODE> tagWriterDevices)
    {
      return _knownDevices.Where(device => !tagWriterDevices.Any(node => node.SerialNumber.Equals(device.SerialNumber)));
    }

    private void ProcessNewDevices(IEnumerable<FT_DEVICE_INFO_NODE> newDevices)
    {
      // The query is materialized before the loop adds to _knownDevices, so the set of new devices
      // is fixed before any addition.
      foreach (var device in newDevices.ToList())
      {
        Logger.Info("New TagWriter discovered (SerialId: {0})", device.SerialNumber);

        // Handlers run synchronously. If one throws, the loop stops, and the devices not yet added
        // are reported as new again on the next Refresh.
        DoChangeEvent(DiscoveryState.New, device);
        _knownDevices.Add(device);
      }
    }

    private void ProcessRemovedDevices(IEnumerable<FT_DEVICE_INFO_NODE> removedDevices)
    {
      // Copying to a list is required because the query enumerates _knownDevices, and removing
      // from it during that enumeration would throw.
      foreach (var device in removedDevices.ToList())
      {
        Logger.Info("TagWriter removed (SerialId: {0})", device.SerialNumber);

        DoChangeEvent(DiscoveryState.Removed, device);
        _knownDevices.Remove(device);
      }
    }

    private void DoChangeEvent(DiscoveryState state, FT_DEVICE_INFO_NODE device)
    {
      if (DeviceStateChanged != null)
      {
        DeviceStateChanged(state, device);
      }
    }
  }
}
