/*
 * Builds the directory browser: it loads four icons, creates the tree view with the given font,
 * and fills the tree from the default directory stored in settings.
 */
using System.Drawing;
using System.Windows.Forms;
using Elronex.Internationalization;
using Elronex.Link.Controls;
using Elronex.Link.Properties;

namespace Elronex.Link.Construction
{
    internal static class ApplicationFactory
    {
        /// <summary>
        /// The default baudrate used in most conversions. 
        /// </summary>
        public const int DefaultBaud = 9600;

        /// <summary>
        /// Builds a new DirectoryTreeView. Used to browse data.
        /// </summary>
        /// <param name="font"></param>
        /// <returns></returns>
        public static DirectoryTreeView BuildDirectoryTreeView(Font font)
        { 
            var imgs = new ImageList();

            // Insertion order matters because the tree view picks icons by index: file 0, selected
            // file 1, closed folder 2, open folder 3.
            imgs.Images.Add("elronex1", ResourceImages.GetBitmap("LinkFile"));
            imgs.Images.Add("elronex", ResourceImages.GetBitmap("LinkFileSelected"));
            imgs.Images.Add("cfolder", ResourceImages.GetBitmap("FolderHS"));
            imgs.Images.Add("ofolder", ResourceImages.GetBitmap("openHS"));

            var path = Settings.Default.DefaultDirectory;
            var treeView = new DirectoryTreeView(font, imgs);

            // If the stored directory does not exist, RefreshDisplay returns without adding nodes,
            // and the tree is left empty.
            treeView.RefreshDisplay(path);

            return treeView;
        }


    }
}
