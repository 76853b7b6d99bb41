/*
 * Lets the user pick a Bluetooth device and turns it into G1 tag contents for writing. It also
 * shows the fields of a pairing tag that was read in. Device search, the device list and the
 * current selection live in a G1BluetoothHelper, which receives this view model as its owner; the
 * IBluetoothOwner members here forward to it. Writing is enabled only when the writer reports
 * TransponderFoundG1 and a device is selected. Activation starts the device search, and
 * deactivation stops it and disposes the helper.
 */
using System;
using System.Collections.Generic;
using Caliburn.Micro;
using Elronex.AlphaControl.Domain.AlphaService;
using Elronex.AlphaControl.Domain.Mapper;
using Elronex.AlphaControl.Domain.Models;
using Elronex.AlphaControl.Domain.Models.G1TagModels;
using ELRONEX.BluetoothPairingTag;
using Elronex.Library.Extensions;
using G1TagContents = Elronex.Device.G1.TagWriter.Messages.G1TagContents;
using State = Elronex.Device.G1.TagWriter.Messages.G1TagWriterStateChanged.DeviceState;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.G1Tag.BluetooothAudioPairingTag
{
  public class BluetooothAudioPairingTagHomeViewModel : ViewModelBase, IBluetooothAudioPairingTagViewModel, IBluetoothOwner
  {
    /// <summary>
    /// Told through NotifyCanWrite whenever the selection changes, so it can re-read CanWrite.
    /// </summary>
    protected readonly IBluetooothAudioPairingParentTagViewModel parent;
    /// <summary>
    /// Holds only the writer-state result. The public CanWrite also requires a selected device.
    /// </summary>
    protected bool canwrite;
    /// <summary>
    /// Returned by every display property when there is no selected device or no found tag.
    /// </summary>
    private const string EmptyDisplay = "-";
    protected readonly G1BluetoothHelper bluetoothHelper;
    public BluetooothAudioPairingTagHomeViewModel(IBluetooothAudioPairingParentTagViewModel parent, IBlockableDeviceLocatorFactory deviceLocatorFactory, IEventAggregator messenger)
    {
      // The helper gets this object as owner together with Logger and messenger, so the device
      // state is reached only through the forwarding members below.
      bluetoothHelper = new G1BluetoothHelper(this, deviceLocatorFactory, Logger, messenger);
      this.parent = parent;
    }

    #region IBluetoothOwner implementation
    public BluetoothModuleModel ConnectedModule { get { return bluetoothHelper.ConnectedModule; } }
    public IObservableCollection<BlockableDeviceModel> Devices { get { return bluetoothHelper.Devices; } }
    public bool HasDevices { get { return bluetoothHelper.HasDevices; } }
    public void StartLookingForADevice() { bluetoothHelper.StartLookingForADevice(); }
    public void StopLookingForADevice() { bluetoothHelper.StopLookingForADevice(); }
    public void FindBluetoothDevices() { bluetoothHelper.FindBluetoothDevices(); }
    public IEnumerable<IResult> SelectOtherDevice() { return bluetoothHelper.SelectOtherDevice(); }
    /// <summary>
    /// Clears IsSelected on the previous device before replacing it, so only the new device stays
    /// flagged. The ?? false treats "nothing selected yet" as nothing to clear.
    /// </summary>
    public void Select(BlockableDeviceModel param)
    {
      if (SelectedDevice?.IsSelected ?? false)
        SelectedDevice.IsSelected = false;
      SelectedDevice = param as BluetoothDeviceModel;
    }
    public void SearchCompleted()
    {
      SelectionChanged();
    }
    /// <summary>
    /// Tells the parent first, then raises change notices for every property derived from
    /// SelectedDevice, so the bound Id, Name, Address and HasValidDevice refresh together.
    /// </summary>
    public void SelectionChanged()
    {
      parent.NotifyCanWrite();
      NotifyOfPropertyChange(() => Id);
      NotifyOfPropertyChange(() => Name);
      NotifyOfPropertyChange(() => Address);
      NotifyOfPropertyChange(() => SelectedDevice);
      NotifyOfPropertyChange(() => HasValidDevice);
    }
    public BluetoothDeviceModel SelectedDevice
    {
      get { return bluetoothHelper.SelectedDevice; }
      // Flags the device and then stores it in the helper. The getter reads it back from the
      // helper, so the helper holds the selection.
      set
      {
        value.IsSelected = true;
        bluetoothHelper.SelectedDevice = value;
      }
    }
    #endregion

    private PairingTag _foundPairingTag;
    /// <summary>
    /// The setter raises change notices for all six Found* properties because each of them reads
    /// this tag.
    /// </summary>
    public PairingTag FoundPairingTag
    {
      get { return _foundPairingTag; }
      set
      {
        _foundPairingTag = value;
        NotifyOfPropertyChange(() => FoundName);
        NotifyOfPropertyChange(() => FoundId);
        NotifyOfPropertyChange(() => FoundAddress);
        NotifyOfPropertyChange(() => FoundPairing);
        NotifyOfPropertyChange(() => FoundPin);
        NotifyOfPropertyChange(() => FoundService);
      }
    }
    public string Id { get { return SelectedDevice == null ? EmptyDisplay : SelectedDevice.Id.ToString(); } }
    public string Name { get { return SelectedDevice == null ? EmptyDisplay : SelectedDevice.Name; } }
    public string Address { get { return SelectedDevice == null ? EmptyDisplay : SelectedDevice.Address; } }
    public string FoundName { get { return FoundPairingTag == null ? EmptyDisplay : FoundPairingTag.deviceName; } }
    public string FoundId { get { return FoundPairingTag == null ? EmptyDisplay : FoundPairingTag.serviceUUID; } }
    /// <summary>
    /// The stored address is converted by AddressToLong and then formatted with ToHexAddress.
    /// </summary>
    public string FoundAddress { get { return FoundPairingTag == null ? EmptyDisplay : G1BluetooothAudioPairingModel.AddressToLong(FoundPairingTag.bluetoothAddress).ToHexAddress(); } }
    public string FoundPairing { get { return FoundPairingTag == null ? EmptyDisplay : FoundPairingTag.pairing.ToString(); } }
    public string FoundPin { get { return FoundPairingTag == null ? EmptyDisplay : G1BluetooothAudioPairingModel.PinToString(FoundPairingTag.pinCode); } }
    public string FoundService { get { return FoundPairingTag == null ? EmptyDisplay : FoundPairingTag.service.ToString(); } }

    public bool HasValidDevice { get { return SelectedDevice != null; } }

    #region ITagDetailsViewModel Members

    /// <summary>
    /// Combines the writer state with the selection. The setter raises CanWriteChanged only when
    /// the stored writer flag actually changes, so a change of selection alone reaches the parent
    /// through NotifyCanWrite instead.
    /// </summary>
    public virtual bool CanWrite
    {
      get { return canwrite && HasValidDevice; }
      protected set
      {
        if (canwrite != value)
        {
          canwrite = value;
          OnCanWriteChanged(canwrite);
        }
      }
    }

    /// <summary>
    /// Null unless CanWrite is true. Otherwise the selected device is mapped through ToModel and
    /// then ToTagContents.
    /// </summary>
    public virtual G1TagContents TagForWriting
    {
      get { return CanWrite ? SelectedDevice.ToModel().ToTagContents() : null; }
    }

    public event EventHandler<CanWriteEventArgs> CanWriteChanged;

    protected void OnCanWriteChanged(bool canWrite)
    {
      CanWriteChanged?.Invoke(this, new CanWriteEventArgs(canWrite));
    }

    #endregion

    #region Event handlers

    /// <summary>
    /// TransponderFoundG1 sets the writer flag to true, and every other state sets it to false.
    /// </summary>
    public void DeviceStateChanged(State state)
    {
      CanWrite = (state == State.TransponderFoundG1);
    }

    public void FoundData(PairingTag pairing)
    {
      FoundPairingTag = pairing;
    }
    #endregion

    #region View management

    protected override void OnActivate()
    {
      base.OnActivate();
      StartLookingForADevice();
    }
    /// <summary>
    /// Stops the search before the helper is disposed, passing false to
    /// DisposeIncludingDeviceLocator.
    /// </summary>
    protected override void OnDeactivate(bool close)
    {
      base.OnDeactivate(close);
      StopLookingForADevice();
      bluetoothHelper.DisposeIncludingDeviceLocator(false);
    }

    #endregion



    #region IBluetoothOwner implementation

    /// <summary>
    /// Explicit interface member that routes the helper's change notices to the base ViewModelBase
    /// notification.
    /// </summary>
    void IBluetoothOwner.NotifyOfPropertyChange<TProperty>(System.Linq.Expressions.Expression<Func<TProperty>> property)
    {
      base.NotifyOfPropertyChange(property);
    }

    #endregion
  }
}
