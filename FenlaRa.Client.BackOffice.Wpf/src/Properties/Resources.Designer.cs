namespace FenlaRa.Client.BackOffice.Wpf.Properties
{
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// Strongly typed access to Resources.resx.
    /// </summary>
    internal class Resources
    {
        private static ResourceManager _resourceManager;

        internal static ResourceManager ResourceManager
        {
            get
            {
                return _resourceManager ?? (_resourceManager = new ResourceManager("FenlaRa.Client.BackOffice.Wpf.Properties.Resources", typeof(Resources).Assembly));
            }
        }

        internal static CultureInfo Culture { get; set; }

        internal static string ApplicationName
        {
            get { return ResourceManager.GetString("ApplicationName", Culture); }
        }

        internal static string ApplicationVersion
        {
            get { return ResourceManager.GetString("ApplicationVersion", Culture); }
        }

        internal static string Manufacturer
        {
            get { return ResourceManager.GetString("Manufacturer", Culture); }
        }
    }
}
