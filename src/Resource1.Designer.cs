using System.Drawing;
using System.Globalization;
using System.Resources;

namespace DigitalAlbumScreenSaver
{
    /// <summary>
    /// The pictures in Resource1.resx: the welcome picture and the picture shown on an error.
    /// </summary>
    internal class Resource1
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new ResourceManager("DigitalAlbumScreenSaver.Resource1", typeof(Resource1).Assembly);
                return resourceMan;
            }
        }

        internal static Bitmap Welcome
        {
            get { return (Bitmap)ResourceManager.GetObject("Welcome", CultureInfo.CurrentUICulture); }
        }

        internal static Bitmap ErrorImage
        {
            get { return (Bitmap)ResourceManager.GetObject("ErrorImage", CultureInfo.CurrentUICulture); }
        }
    }
}
