/*
 * Gives the toolbar bitmaps through one shared ResourceManager, created on first use. Each
 * property looks up its name on every access and casts the object it gets back to Bitmap.
 */
using System.Drawing;
using System.Resources;

namespace DecoderCVHandler.Properties
{
    /// <summary>
    /// The toolbar images of DecoderCVHandlerForm (blank placeholders in Resources.resx).
    /// </summary>
    internal class Resources
    {
        private static ResourceManager resourceMan;

        /// <summary>
        /// The base name is the namespace plus the class name, which is how the embedded resources
        /// of this assembly are found.
        /// </summary>
        internal static ResourceManager ResourceManager
        {
            get
            {
                // Created only on the first access and then reused by every later property read.
                if (resourceMan == null)
                    resourceMan = new ResourceManager("DecoderCVHandler.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        /// <summary>
        /// Each key must match its resource name exactly, case included (exit1, WriteCV1). A name
        /// that is not found gives null from GetObject, and casting null yields a null Bitmap.
        /// </summary>
        internal static Bitmap exit1 { get { return (Bitmap)ResourceManager.GetObject("exit1"); } }
        internal static Bitmap readcv1 { get { return (Bitmap)ResourceManager.GetObject("readcv1"); } }
        internal static Bitmap WriteCV1 { get { return (Bitmap)ResourceManager.GetObject("WriteCV1"); } }
        internal static Bitmap Stopsign { get { return (Bitmap)ResourceManager.GetObject("Stopsign"); } }
        internal static Bitmap openfile11 { get { return (Bitmap)ResourceManager.GetObject("openfile11"); } }
        internal static Bitmap save2411 { get { return (Bitmap)ResourceManager.GetObject("save2411"); } }
        internal static Bitmap trashcan { get { return (Bitmap)ResourceManager.GetObject("trashcan"); } }
        internal static Bitmap DecoderExport1 { get { return (Bitmap)ResourceManager.GetObject("DecoderExport1"); } }
        internal static Bitmap DecoderNew { get { return (Bitmap)ResourceManager.GetObject("DecoderNew"); } }
        internal static Bitmap technical { get { return (Bitmap)ResourceManager.GetObject("technical"); } }
        internal static Bitmap CVImport1 { get { return (Bitmap)ResourceManager.GetObject("CVImport1"); } }
        internal static Bitmap DecConverter { get { return (Bitmap)ResourceManager.GetObject("DecConverter"); } }
        internal static Bitmap config_Icon { get { return (Bitmap)ResourceManager.GetObject("config_Icon"); } }
    }
}
