using System;
using Elronex.AlphaControl.Application.Coroutines;
using Elronex.AlphaControl.Domain.Models.G1TagModels;
using Elronex.AlphaControl.Properties;
using G1TagContents = Elronex.Device.G1.TagWriter.Messages.G1TagContents;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.G1Tag.CopyTag
{
  /// <summary>
  /// This is the user-interface for the write step of the copy tag command.  It consists of a single button used to 
  /// write the data read in onto a tag.
  /// </summary>
  public class CopyTagWriteViewModel : ViewModelBase, ICopyTagViewModel
    {
    #region constructor
      /// <summary>
      /// Second copy step. It writes the data that the first step read from the source tag.
      /// </summary>
      public CopyTagWriteViewModel(ICopyTagParentViewModel parent)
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
    /// Always false: the copied data is written by the parent, not supplied through TagForWriting.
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
      get { return Resources.G1CopyTagStep2WriteBack; }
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

    public void CopyTag()
    {
      // Without data read in by the first step there is nothing to write, so the button does
      // nothing.
      if (!_parent.HasTagData)
        return;
      _parent.WriteTag();

    }
    #endregion action methods
  }
}
