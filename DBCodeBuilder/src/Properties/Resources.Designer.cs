namespace DBCodeBuilder.Properties
{
    /// <summary>
    /// Strongly-typed access to the images of Resources.resx.
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                    resourceMan = new global::System.Resources.ResourceManager("DBCodeBuilder.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static System.Drawing.Bitmap Save
        {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Save"))); }
        }

        internal static System.Drawing.Bitmap add_plus2_24x24
        {
            get { return ((System.Drawing.Bitmap)(ResourceManager.GetObject("add_plus2_24x24"))); }
        }
    }
}
