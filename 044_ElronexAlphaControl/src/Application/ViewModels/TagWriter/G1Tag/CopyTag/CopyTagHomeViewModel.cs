using System;
using Elronex.AlphaControl.Application.Coroutines;
using Elronex.AlphaControl.Domain.Models.G1TagModels;
using Elronex.AlphaControl.Properties;
using G1TagContents = Elronex.Device.G1.TagWriter.Messages.G1TagContents;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.G1Tag.CopyTag
{
  /// <summary>
  /// This is the user-interface for the first step of the copy tag command.  It consists of a single button used to 
  /// read in the data of the source tag.
  /// </summary>
  public class CopyTagHomeViewModel : ViewModelBase, ICopyTagViewModel
    {
    #region constructor
      /// <summary>
      /// First copy step. It asks the parent to read the source tag, and the parent keeps that data
      /// for the write step.
      /// </summary>
      public CopyTagHomeViewModel(ICopyTagParentViewModel parent)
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
    /// Always false: this step only reads, so it never offers tag contents for writing.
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
      get { return Resources.G1CopyTagStep1ReadIn; }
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
      _parent.ReadTag();
    }
    #endregion action methods
  }
}
