// Stand-in for the display host's image loader (Welvanix.DisplayLink.Interfaces.DataRouter.ImageFast,
// part of the host program, which is not ours).
using System.Drawing;
using System.IO;

namespace Welvanix.DisplayLink.Interfaces.DataRouter
{
    public static class ImageFast
    {
        /// <summary>
        /// Loads an image without keeping the file open.
        /// </summary>
        public static Image FromFile(string fileName)
        {
            using (var stream = new MemoryStream(File.ReadAllBytes(fileName)))
            using (var image = Image.FromStream(stream))
            {
                return new Bitmap(image);
            }
        }
    }
}
