/*
 * Docking panel that hosts a supplied directory tree and turns file picks into session-open
 * requests. Selecting a file in the tree, or choosing Open from the context menu, raises
 * OnSessionCreate with the selected node's full path. That happens only when a handler is attached
 * and the node is not a directory. The context menu appears at the cursor when the tree asks for
 * one, and can also refresh the tree or delete the selected file after a confirmation prompt.
 */
#region Imports

using System;
using System.IO;
using System.Windows.Forms;
using Nevron.UI.WinForm.Docking;
using Elronex.Internationalization;
using Elronex.Link.Controls;
using Elronex.Link.Util;
using Elronex.Trace;

#endregion

namespace Elronex.Link.Widgets
{
    internal sealed class FileBrowserWidget : NDockingPanel
    {
        #region Event-related

        public event OnSessionCreateDelegate OnSessionCreate;
        public delegate void OnSessionCreateDelegate(object sender, SessionOpenedEventArgs args);

        #endregion

        #region Fields

        private readonly ContextMenuStrip menu;
        private readonly DirectoryTreeView tree;

        #endregion

        #region Constructors

        public FileBrowserWidget(Control parentForm, DirectoryTreeView navigationTree)
        {
            Font = parentForm.Font;

            Text = ResourceStrings.GetString("resFiles");

            TabInfo.Text = ResourceStrings.GetString("resFiles");
            TabInfo.ImageIndex = 3;

            // tree and navigationTree are the same control; it is docked to fill the panel, and
            // its file-selection and context-menu events drive everything below.
            tree = navigationTree;
            tree.Dock = DockStyle.Fill;
            Controls.Add(navigationTree);
            navigationTree.FileSelected += FileSelected;
            navigationTree.ContextMenuRequested += ContextMenuRequested;

            menu = new ContextMenuStrip();
            menu.Items.Add(ResourceStrings.GetString("resOpen"), null, OpenClick);
            menu.Items.Add(ResourceStrings.GetString("resRefresh"), null, RefreshClick);
            menu.Items.Add(ResourceStrings.GetString("resDelete"), null, DeleteClick);
            // The menu gets the panel font, which was copied from the parent form at the start of
            // the constructor.
            menu.Font = Font;
        }

        #endregion

        #region Event Handlers

        private void RefreshClick(object sender, EventArgs e)
        {
            tree.RefreshDisplay();
        }

        private void ContextMenuRequested(object sender, ContextMenuRequestedEventArgs e)
        {
            menu.Show(Cursor.Position);
        }

        private void FileSelected(object sender, FileSelectedEventArgs e)
        {
            TriggerSessionCreate();
        }

        private void DeleteClick(object sender, EventArgs e)
        {
            try
            {
                // Nothing happens when no node is selected or the selected path is not an existing
                // file, so a folder is never deleted.
                if (tree.SelectedNode == null) return;
                string path = tree.SelectedNode.FullPath;
                if (!File.Exists(path)) return;
                var result = DialogHelper.ShowDeletePromptWithResult(Font, path);
                if (result == DialogResult.Yes)
                {
                    // The tree is refreshed only after a confirmed delete, so the removed file
                    // disappears from view; a No or Cancel answer leaves the tree as it was.
                    File.Delete(path);
                    tree.RefreshDisplay();
                }
            }
            catch (Exception)
            {
                // Any failure, such as the file being locked or removed between the check and
                // File.Delete, is reported with the file-does-not-exist notice shown against this
                // panel.
                DialogHelper.ShowFileDoesNotExistDialog(this).Show(this);
            }
        }

        private void OpenClick(object sender, EventArgs e)
        {
            TriggerSessionCreate();
        }

        #endregion

        #region Methods

        private void TriggerSessionCreate()
        {
            // With no subscriber the selection is ignored. Directories are skipped, so only file
            // paths reach SessionOpenedEventArgs.
            if (OnSessionCreate != null)
            {
                TreeNode node = tree.SelectedNode;
                if (node == null) return;

                if (!Folder.IsDirectory(node.FullPath))
                {
                    OnSessionCreate(this, new SessionOpenedEventArgs(node.FullPath));
                }
            }
        }

        /// <summary>
        /// Re-roots the tree at the given directory through the RefreshDisplay overload that takes
        /// a path.
        /// </summary>
        public void MoveToNewRoot(string directory)
        {
            tree.RefreshDisplay(directory);
        }

        #endregion
    }
}
