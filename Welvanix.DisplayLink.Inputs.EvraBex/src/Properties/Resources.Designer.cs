namespace Welvanix.DisplayLink.Inputs.EvraBex.Properties
{
    /// <summary>
    /// Strongly typed access to Properties/Resources.resx (the module icon and the help image).
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager(
                        "Welvanix.DisplayLink.Inputs.EvraBex.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Drawing.Bitmap MelteNix_icon_64
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("MelteNix_icon_64"); }
        }

        internal static global::System.Drawing.Bitmap F1Help_16x
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("F1Help_16x"); }
        }
    }
}
