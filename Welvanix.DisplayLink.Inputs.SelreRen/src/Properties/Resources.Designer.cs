namespace Welvanix.DisplayLink.Inputs.SelreRen.Properties
{
    /// <summary>
    /// Strongly typed access to Properties/Resources.resx (the module icon).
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
                        "Welvanix.DisplayLink.Inputs.SelreRen.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Drawing.Bitmap MainIcon
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("MainIcon"); }
        }
    }
}
