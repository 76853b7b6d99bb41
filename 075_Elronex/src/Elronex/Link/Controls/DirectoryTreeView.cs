using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Elronex.Link.Controls
{
    /// <summary>
    /// A Control the displays the contents of a directoy
    /// </summary>
    public sealed class DirectoryTreeView : TreeView
    {
        #region CONSTANTS

        /// <summary>
        /// Indices into the ImageList; they follow the order the images are added in
        /// ApplicationFactory.BuildDirectoryTreeView.
        /// </summary>
        private const int DirectoryImageIndex = 2;
        private const int DirectorySelectedImageIndex = 3;
        private const int FileImageIndex = 0;
        private const int FileSelectedImageIndex = 1;

        #endregion CONSTANTS

        #region DIRECTIVES

        public delegate void ContextMenuSelectedDelegate(object sender, ContextMenuRequestedEventArgs e);
        public delegate void DirectorySelectedDelegate(object sender,DirectorySelectedEventArgs e);
        public delegate void FileSelectedDelegate(object sender, FileSelectedEventArgs e);
        #endregion DIRECTIVES

        #region EVENTS

        public event DirectorySelectedDelegate DirectorySelected;
        public event FileSelectedDelegate FileSelected;
        public event ContextMenuSelectedDelegate ContextMenuRequested;

        #endregion EVENTS

        #region CONSTRUCTORS

        /// <summary>
        /// Initializes a new instance of the <see cref="DirectoryTreeView"/> class.
        /// </summary>
        /// <param name="font">The font.</param>
        /// <param name="imageIcons">The image icons.</param>
        public DirectoryTreeView(Font font, ImageList imageIcons)
        {
            ImageList = imageIcons;
            Font = font;
        }

        #endregion CONSTRUCTORS

        #region PUBLIC

        /// <summary>
        /// Refreshes the display.
        /// </summary>
        /// <param name="folder">The folder.</param>
        public void RefreshDisplay(string folder)
        {
            // A missing folder leaves the current tree as it is.
            if (!Directory.Exists(folder))
                return;

            Nodes.Clear();
            // The root text is the full folder path, so each node's FullPath (node texts joined by
            // PathSeparator) is a usable file system path.
            var root = new TreeNode(folder);
            Nodes.Add(root);
            Fill(root);
            Nodes[0].Expand();
        }




        #endregion PUBLIC

        #region PRIVATE

        private static void Fill(TreeNode dirNode)
        {
            foreach (var info in Folder.GetContents(dirNode.FullPath, "*.elronex"))
            {
                if (Folder.IsHidden(info)) continue;
				
				var node = GetNode(info);
                dirNode.Nodes.Add(node);

                // A placeholder node will cause the expansion indicator to be displayed 
                node.Nodes.Add("*");

                // Expanding a .elronex node runs OnBeforeExpand, which drops the placeholder and
                // adds nothing, since no directory exists at that path.
                if (info.Name.EndsWith(".elronex"))
                    node.Expand();
            }
        }

        private static TreeNode GetNode(FileSystemInfo info)
        {
        	TreeNode result;

        	// Anything that is not an existing file gets the folder icons.
        	if (File.Exists(info.FullName)) {
        		result = new TreeNode(info.Name, FileImageIndex, FileSelectedImageIndex);
        	}
        	else {
        		result = new TreeNode(info.Name, DirectoryImageIndex, DirectorySelectedImageIndex);
        	}
        	return result;
        }

        /// <summary>
        /// Raises the <see cref="E:BeforeExpand"/> event.
        /// </summary>
        /// <param name="e">A <see cref="TreeViewCancelEventArgs"/> that contains the event data.</param>
        protected override void OnBeforeExpand(TreeViewCancelEventArgs e)
        {
            base.OnBeforeExpand(e);
            // Only a placeholder child triggers a fill, so a node that is already filled keeps its
            // children. The node must have at least one child.
            if (e.Node.Nodes[0].Text == "*")
            {
                e.Node.Nodes.Clear();
                // File nodes, and folders removed since they were listed, stay empty.
                if (Directory.Exists(e.Node.FullPath))
                {
                    Fill(e.Node);
                }
            }
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.DoubleClick"/> event.
        /// </summary>
        /// <param name="e">A <see cref="T:System.EventArgs"/> that contains the event data.</param>
        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
            // Only existing files raise FileSelected; double-clicking a folder does nothing beyond
            // the base behaviour.
            if (SelectedNode != null) TriggerFileSelected(SelectedNode);
        }

        private void TriggerFileSelected(TreeNode node)
        {
            if (FileSelected != null && File.Exists(node.FullPath))
            {
                FileSelected(this, new FileSelectedEventArgs(node.FullPath));
            }
        }
     

        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
			base.OnAfterSelect(e);
 
			// Raised for every selection, file nodes included, with the node's full path.
			TriggerDirectorySelected(e);
        }

        private void TriggerDirectorySelected(TreeViewEventArgs e)
        {
            if (DirectorySelected != null)
            {
                DirectorySelected(this, new DirectorySelectedEventArgs(e.Node.FullPath));
            }
        }

        protected override void OnMouseClick(MouseEventArgs args)
        {
            base.OnMouseClick(args);

            if (args.Button == MouseButtons.Right)
            {
                TriggerContextMenuRequest(args.Location);
            }
        }

        private void TriggerContextMenuRequest(Point position)
        {
            if (ContextMenuRequested != null)
            {
                ContextMenuRequested(this, new ContextMenuRequestedEventArgs(position));
            }
        }



        #endregion PRIVATE

        #region Refresh

        public void RefreshDisplay()
        {
            // Needs an earlier successful RefreshDisplay(folder), because the root node's text is
            // the folder path.
            RefreshDisplay(Nodes[0].Text);
        } 
        #endregion
    }
}
