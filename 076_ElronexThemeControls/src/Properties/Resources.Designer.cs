namespace Elronex.Theme.Properties
{
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// Strongly typed access to the theme's strings (Properties/Resources.resx).
    /// </summary>
    public class Resources
    {
        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal Resources()
        {
        }

        public static ResourceManager ResourceManager
        {
            get
            {
                if (ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new ResourceManager("Elronex.Theme.Properties.Resources", typeof(Resources).Assembly);
                }

                return resourceMan;
            }
        }

        public static CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        public static string TaskDialogButtonOk
        {
            get { return ResourceManager.GetString("TaskDialogButtonOk", resourceCulture); }
        }

        public static string TaskDialogButtonCancel
        {
            get { return ResourceManager.GetString("TaskDialogButtonCancel", resourceCulture); }
        }

        public static string TaskDialogExpandControlOpenText
        {
            get { return ResourceManager.GetString("TaskDialogExpandControlOpenText", resourceCulture); }
        }

        public static string TaskDialogExpandControlCloseText
        {
            get { return ResourceManager.GetString("TaskDialogExpandControlCloseText", resourceCulture); }
        }
    }
}
