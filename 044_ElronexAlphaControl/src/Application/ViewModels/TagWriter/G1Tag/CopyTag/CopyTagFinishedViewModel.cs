using System;
using Caliburn.Micro;
using Elronex.AlphaControl.Application.Coroutines;
using Elronex.AlphaControl.Domain.Models.G1TagModels;
using Elronex.AlphaControl.Properties;
using G1TagContents = Elronex.Device.G1.TagWriter.Messages.G1TagContents;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.G1Tag.CopyTag
{
  /// <summary>
  /// This is the user-interface for the final step of the copy tag command.  It lets the user start
  /// copying a new tag or repeat the write of the copied data.
  /// </summary>
  public class CopyTagFinishedViewModel : ViewModelBase, ICopyTagViewModel
    {
    #region constructor
      /// <summary>
      /// Third and last copy step. Its actions send the parent back to an earlier step rather than
      /// doing any work here.
      /// </summary>
      public CopyTagFinishedViewModel(ICopyTagParentViewModel parent)
      {
        _parent = parent;
      }

    #endregion constructor

    private readonly ICopyTagParentViewModel _parent;

    #region member data

    private bool _canCopy;

    #endregion member data

    #region properties

    /// <summary>
    /// Always false: copying is driven through the parent's read and write calls, not through
    /// TagForWriting.
    /// </summary>
    public bool CanWrite
    {
      get { return false; }
    }

    public bool CanCopy
    {
      get { return _canCopy; }
      set
      {
        _canCopy = value;
        NotifyOfPropertyChange(() => CanCopy);
      }
    }

    public G1TagContents TagForWriting { get; private set; }

    public IG1TagsViewModelFactory ViewModelFactory { get; set; }
    public string Header
    {
      get { return Resources.G1CopyTagStep3Finished; }
    }

    #endregion properties

    #region events

    public event EventHandler<CanWriteEventArgs> CanWriteChanged;

    #endregion events

    #region event handlers

    /// <summary>
    /// Copying is allowed only while the writer reports it is ready for writing, as for erasing.
    /// </summary>
    public void DeviceStateChanged(Device.G1.TagWriter.Messages.G1TagWriterStateChanged.DeviceState state)
    {
      CanCopy = (state == Device.G1.TagWriter.Messages.G1TagWriterStateChanged.DeviceState.TransponderFoundG1);
    }

    #endregion event handlers

    #region action methods

    public void CopyNewTag()
    {
      // Returns to the first step so a different source tag can be read in.
      _parent.First();
}

    public void RepeatCopyTag()
    {
      // Returns to the write step, so the data already read in can be written to another tag.
      _parent.Prior();
    }
    #endregion action methods
  }
}
