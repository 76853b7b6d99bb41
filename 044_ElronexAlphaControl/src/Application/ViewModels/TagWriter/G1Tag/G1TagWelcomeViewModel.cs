/*
 * Placeholder sub-view model for the tag writer's welcome page. It is exported among the
 * IG1TagSubViewModel parts, but it never accepts a read tag, never offers writing and ignores
 * every command.
 */
using System;
using System.ComponentModel.Composition;
using Elronex.Device.G1.TagWriter.Messages;
using System.ComponentModel;
using Caliburn.Micro;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.G1Tag
{
    [Export(typeof(IG1TagSubViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class G1TagWelcomeViewModel : IG1TagSubViewModel
    {
        public G1TagWelcomeViewModel()
        {
            // -1 sets it apart from the tag tabs, such as the Bluetooth pairing tab with 8.
            ListIndex = -1;
        }

        /// <summary>
        /// False marks this page as having no tag message to write.
        /// </summary>
        public virtual bool IsWriteableMessage
        {
            get { return false; }
        }

        #region ESSENTIALS
        public string DisplayName {get; set;}
        public event PropertyChangedEventHandler PropertyChanged;
        public int ListIndex { get; private set; }
        /// <summary>
        /// Never assigned, so it stays null and nothing is written from this page.
        /// </summary>
        public G1TagContents TagForWriting { get; private set; }
        public void OnTagWriterStateChanged(G1TagWriterStateChanged.DeviceState state)
        { }
        #endregion ESSENTIALS

        #region Implementation of IG1TagSubViewModel
        /// <summary>
        /// None of these flags is ever set, so all stay false and every command is disabled.
        /// </summary>
        public bool CanReset { get; private set; }
        public bool CanGoBack { get; private set; }
        public bool CanAdd { get; private set; }
        public bool CanWrite { get; private set; }
        public bool CanEdit { get; private set; }
        public bool AllowsSave { get; private set; }
        public bool CanSave { get; private set; }
        /// <summary>
        /// Returning false keeps any read tag from being routed to the welcome page.
        /// </summary>
        public bool CanDisplayTag(G1TagContents contents, bool forceDisplay)
        { return false; }
        public void DisplayTag(G1TagContents contents)
        { }
        public void Add()
        { }
        public bool Back()
        {
            return false;
        }
        public void Reset()
        { }
        public void Save()
        { }
        public void Edit()
        {}
        public event EventHandler<WriteRequestEventArgs> RequestWrite;
        public event EventHandler<ReadRequestEventArgs> RequestRead;
        #endregion Implementation of IG1TagSubViewModel
    }
}
