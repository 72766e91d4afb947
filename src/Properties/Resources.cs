/*
 * Loads the library's images from resources embedded in its own assembly. Each property opens its
 * named stream through Open and builds a new Icon or Bitmap on every read, so each caller gets its
 * own object.
 */
using System.Drawing;
using System.IO;

namespace Dravidor.Windows.Csla.Properties
{
    /// <summary>
    /// The library's images, embedded from the files beside this one: blank placeholders.
    /// </summary>
    internal static class Resources
    {
        internal static Icon Cog { get { return new Icon(Open("Cog.ico")); } }
        internal static Bitmap Archive16 { get { return new Bitmap(Open("Archive16.png")); } }
        internal static Bitmap Database16 { get { return new Bitmap(Open("Database16.png")); } }
        internal static Bitmap Database32 { get { return new Bitmap(Open("Database32.png")); } }
        internal static Bitmap Reset16 { get { return new Bitmap(Open("Reset16.png")); } }
        internal static Bitmap Close16 { get { return new Bitmap(Open("Close16.png")); } }
        internal static Bitmap Search16 { get { return new Bitmap(Open("Search16.png")); } }

        private static Stream Open(string name)
        {
            // The manifest name is the class's namespace, a dot and the file name, so Cog.ico is
            // looked up as Dravidor.Windows.Csla.Properties.Cog.ico.
            return typeof(Resources).Assembly.GetManifestResourceStream(typeof(Resources).Namespace + "." + name);
        }
    }
}
