// Stand-in for Atalasoft DotImage: the base class of the image encoders.
using System.Drawing;

namespace Atalasoft.Imaging.Codec
{
    public abstract class ImageEncoder
    {
        /// <summary>
        /// Encodes the bitmap into the file at path, overwriting it.
        /// </summary>
        internal abstract void Save(Bitmap bitmap, string path);
    }
}
