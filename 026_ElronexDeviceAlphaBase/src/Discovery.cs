/*
 * Tracks AlphaBase boxes across repeated Refresh calls by comparing the FTDI device list with the
 * devices seen before, and raises DeviceStateChanged with New or Removed. A box is recognised by a
 * description matching AlphaBaseDevice.DescriptionAlphaBase and identified by its serial number.
 * Each Refresh first removes entries whose location or flags changed and entries whose grace count
 * ran out, then adds new serials, then removes vanished ones. A re-enumerated box therefore shows
 * up as Removed followed by New within one call.
 */
using Elronex.Ftdi;
using Elronex.Library;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;

using FT_DEVICE_INFO_NODE = Elronex.Ftdi.FTDI.FT_DEVICE_INFO_NODE;
using FT_STATUS = Elronex.Ftdi.FTDI.FT_STATUS;

namespace Elronex.Device.AlphaBase
{
  public class Discovery
  {
    #region members
    private static readonly Logger Logger = NLogManager.GetLogger(typeof(Discovery));
    private readonly IFtdi _ftdi;
    private readonly List<FT_DEVICE_INFO_NODE> _knownDevices = new List<FT_DEVICE_INFO_NODE>();
    /// <summary>
    /// Grace counter for each new device; it starts at 2 and drops by one each Refresh while the
    /// stored node's Flags are 0.
    /// </summary>
    private readonly Dictionary<FT_DEVICE_INFO_NODE, uint> _logonDevices = new Dictionary<FT_DEVICE_INFO_NODE, uint>();

    public event DeviceStateChanged DeviceStateChanged;
    #endregion

    #region construction

    public Discovery(IFtdi ftdi)
    {
      _ftdi = ftdi;
    }
    #endregion

    #region methods

    public void Refresh()
    {
      if (_ftdi == null)
        return;

      // Room for 256 entries; any null slots are skipped by the null check in GetAlphaBaseDevices.
      var currentDevices = new FT_DEVICE_INFO_NODE[256];
      FT_STATUS res = _ftdi.GetDeviceList(currentDevices);

      if (res != FT_STATUS.FT_OK)
      {
        string errorMsg = string.Format("Failed calling method 'GetDeviceList'. Error code: {0}", res);

        Logger.Error(errorMsg);

        // The error is logged and rethrown before any tracking state is touched, so a failed
        // listing changes nothing.
        throw new Exception(errorMsg);
      }

      var discoveredAlphaBases = GetAlphaBaseDevices(currentDevices).ToList();

      TraceDiscoveredAlphaBases(discoveredAlphaBases); 
      
      // Removing changed entries first takes them out of _knownDevices, so GetNewDevices reports
      // them again as New with their current node.
      ProcessRemovedDevices(GetDoublicatedDevices(discoveredAlphaBases));
      ProcessRemovedDevices(GetStuckDevices());
      ProcessNewDevices(GetNewDevices(discoveredAlphaBases));
      ProcessRemovedDevices(GetRemovedDevices(discoveredAlphaBases));
    }

    private void TraceDiscoveredAlphaBases(IEnumerable<FT_DEVICE_INFO_NODE> devices)
    {
      if (!Logger.IsTraceEnabled)
        return;

      var deviceList = devices.ToList();
      if (deviceList.Any())
      {
        foreach(var device in deviceList)
          Logger.Trace("alphaBase discovered (SerialId: {0})", device.SerialNumber);
      }
      else
      {
        Logger.Trace("no alphaBase devices discovered");
      }
    }

    private IEnumerable<FT_DEVICE_INFO_NODE> GetAlphaBaseDevices(IEnumerable<FT_DEVICE_INFO_NODE> unfilteredDevices)
    {
      return unfilteredDevices.Where(device => device != null
        && AlphaBaseDevice.DescriptionAlphaBase.Equals(device.Description, System.StringComparison.OrdinalIgnoreCase));
    }

    private IEnumerable<FT_DEVICE_INFO_NODE> GetNewDevices(IEnumerable<FT_DEVICE_INFO_NODE> alphaBaseDevices)
    {
      return alphaBaseDevices.Where(device => !_knownDevices.Any(node => node.SerialNumber.Equals(device.SerialNumber)));
    }

    private IEnumerable<FT_DEVICE_INFO_NODE> GetRemovedDevices(IEnumerable<FT_DEVICE_INFO_NODE> alphaBaseDevices)
    {
      return _knownDevices.Where(device => !alphaBaseDevices.Any(node => node.SerialNumber.Equals(device.SerialNumber)));
    }

    private IEnumerable<FT_DEVICE_INFO_NODE> GetDoublicatedDevices(IEnumerable<FT_DEVICE_INFO_NODE> knownDevices)
    {
      return _knownDevices.Where(device => knownDevices.Any(dev => dev.SerialNumber.Equals(device.SerialNumber)
                                                          && (!dev.LocId.Equals(device.LocId)
                                                          || !dev.Flags.Equals(device.Flags))));
    }

    private IEnumerable<FT_DEVICE_INFO_NODE> GetStuckDevices()
    {
      var devices = new List<FT_DEVICE_INFO_NODE>();

      // Example: a device added with count 2 and Flags 0 drops to 1 on the next Refresh and to 0
      // on the one after, when it is returned and removed. If it is still listed, the following
      // Refresh reports it as New again. A device whose stored Flags are nonzero leaves this
      // tracking instead.
      foreach (var key in _logonDevices.Keys.ToArray())
      {
        if (key.Flags > 0)
          devices.Add(key);
        else 
          _logonDevices[key]--;
      }
      devices.ForEach(key => _logonDevices.Remove(key));
      
      // The result is lazy over _logonDevices, which is why ProcessRemovedDevices copies the
      // sequence before removing entries.
      return _logonDevices.Keys.Where(key => _logonDevices[key] == 0);
    }

    private void ProcessNewDevices(IEnumerable<FT_DEVICE_INFO_NODE> newDevices)
    {
      foreach (var device in newDevices.ToList())
      {
        Logger.Info("New alphaBase discovered (SerialId: {0})", device.SerialNumber);
        DoChangeEvent(DiscoveryState.New, device);
        _knownDevices.Add(device);
        _logonDevices.Add(device, 2);
      }
    }

    private void ProcessRemovedDevices(IEnumerable<FT_DEVICE_INFO_NODE> removedDevices)
    {
      foreach (var device in removedDevices.ToList())
      {
        Logger.Info("alphaBase removed (SerialId: {0})", device.SerialNumber);
        DoChangeEvent(DiscoveryState.Removed, device);
        _knownDevices.Remove(device);
        _logonDevices.Remove(device);
      }
    }

    private void DoChangeEvent(DiscoveryState state, FT_DEVICE_INFO_NODE device)
    {
      if (DeviceStateChanged != null)
        DeviceStateChanged(state, device);
    }
    #endregion
  }
}
