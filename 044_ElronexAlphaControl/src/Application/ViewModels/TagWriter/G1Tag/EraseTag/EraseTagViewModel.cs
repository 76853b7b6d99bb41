/*
 * Shows one erase button that is enabled only while the writer reports TransponderFoundG1. After
 * the user confirms in a dialog, it asks the parent to erase the tag. CanWrite is always false and
 * TagForWriting is never set here, so this view never supplies tag contents to write.
 */
using System;
using Elronex.AlphaControl.Application.Coroutines;
using Elronex.AlphaControl.Properties;
using G1TagContents = Elronex.Device.G1.TagWriter.Messages.G1TagContents;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.G1Tag.EraseTag
{
  /// <summary>
  /// This is the user-interface for the erase tag data command.  It consists of a single button used to 
  /// initiate the erase command.
  /// </summary>
  public class EraseTagViewModel : ViewModelBase, IEraseTagViewModel 
    {
    #region constructor
      public EraseTagViewModel(IEraseTagParentViewModel parent)
      {
        _parent = parent;
      }

    #endregion constructor

    private readonly IEraseTagParentViewModel _parent;

    #region member data

    private bool _canErase;

    #endregion member data

    #region properties

    public bool CanWrite
    {
      get { return false; }
    }

    public bool CanErase
    {
      get { return _canErase; }
      set
      {
        _canErase = value;
        NotifyOfPropertyChange(() => CanErase);
      }
    }

    public G1TagContents TagForWriting { get; private set; }

    #endregion properties

    #region events

    public event EventHandler<CanWriteEventArgs> CanWriteChanged;

    #endregion events

    #region event handlers

    /// <summary>
    /// Any state other than TransponderFoundG1 disables the button, for example once a tag leaves
    /// the writer.
    /// </summary>
    public void DeviceStateChanged(Device.G1.TagWriter.Messages.G1TagWriterStateChanged.DeviceState state)
    {
      CanErase = (state == Device.G1.TagWriter.Messages.G1TagWriterStateChanged.DeviceState.TransponderFoundG1);
    }

    #endregion event handlers

    #region action methods

    /// <summary>
    /// The erase request runs in the completion callback of the confirmation coroutine. A cancelled
    /// dialog skips it, so nothing is erased without confirmation.
    /// </summary>
    public void EraseTag()
    {
      var coroutine = new MessengerConfirmationRoutine(Resources.G1EraseTagName, Resources.G1EraseTagDescription);
      Caliburn.Micro.Coroutine.BeginExecute(coroutine.GetEnumerator(), null, (sender, args) =>
      {
        if (!args.WasCancelled)
        {
          _parent.EraseTag();
        }
      });
    }

    #endregion action methods
  }
}
