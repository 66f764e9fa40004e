/*
 * Exposes the main window's images, icon and layout numbers from the embedded resource table
 * through one shared ResourceManager, created on first use. Each property looks its key up again
 * on every call, with no cache of its own. The size and distance values come back as text, so
 * callers parse them before use.
 */
using System.Drawing;
using System.Resources;

namespace Material.Properties
{
    /// <summary>
    /// Properties/Resources.resx: the main window's placeholder images and icon, its default size and splitter distances.
    /// </summary>
    internal class Resources
    {
        /// <summary>
        /// Shared by every property below; stays null until the first lookup creates it.
        /// </summary>
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    // The base name must match the embedded .resources name in this assembly, or
                    // lookups throw MissingManifestResourceException.
                    resourceMan = new ResourceManager("Material.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// GetObject returns null for a missing key, so the cast yields null; a key holding another
        /// type throws InvalidCastException.
        /// </summary>
        internal static Bitmap Back { get { return (Bitmap)ResourceManager.GetObject("Back"); } }

        internal static Bitmap Exit { get { return (Bitmap)ResourceManager.GetObject("Exit"); } }

        internal static Bitmap Max { get { return (Bitmap)ResourceManager.GetObject("Max"); } }

        internal static Bitmap Min { get { return (Bitmap)ResourceManager.GetObject("Min"); } }

        internal static Bitmap Restore { get { return (Bitmap)ResourceManager.GetObject("Restore"); } }

        internal static Bitmap Setting { get { return (Bitmap)ResourceManager.GetObject("Setting"); } }

        internal static Bitmap Refrush { get { return (Bitmap)ResourceManager.GetObject("Refrush"); } }

        internal static Icon DefaultIcon { get { return (Icon)ResourceManager.GetObject("DefaultIcon"); } }

        /// <summary>
        /// GetString returns null for a missing key, which a caller's parse would then reject.
        /// </summary>
        internal static string DefaultWidth { get { return ResourceManager.GetString("DefaultWidth"); } }

        internal static string DefaultHeight { get { return ResourceManager.GetString("DefaultHeight"); } }

        internal static string DefaultDistance { get { return ResourceManager.GetString("DefaultDistance"); } }

        internal static string DefaultThirdDistance { get { return ResourceManager.GetString("DefaultThirdDistance"); } }

        internal static string MinDistance { get { return ResourceManager.GetString("MinDistance"); } }

        internal static string MinResDistance { get { return ResourceManager.GetString("MinResDistance"); } }
    }
}
