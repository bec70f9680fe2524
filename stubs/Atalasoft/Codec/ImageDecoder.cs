// Stand-in for Atalasoft DotImage: image decoders and their global registry, decoding with GDI+.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;

namespace Atalasoft.Imaging.Codec
{
    public abstract class ImageDecoder
    {
        /// <summary>
        /// Sniffs the header; the stream position is left as it was.
        /// </summary>
        public abstract bool IsValidFormat(Stream stream);

        /// <summary>
        /// Decodes completely, so the stream may be closed afterwards. No EXIF rotation.
        /// </summary>
        public virtual AtalaImage Read(Stream stream, ProgressEventHandler progress)
        {
            using (Bitmap bitmap = new Bitmap(stream))
            {
                return new AtalaImage(AtalaImage.Kopie(bitmap));
            }
        }

        /// <summary>
        /// The first bytes of the stream from its current position, which is restored.
        /// </summary>
        internal static byte[] Kopf(Stream stream, int anzahl)
        {
            long position = stream.Position;
            byte[] kopf = new byte[anzahl];
            int gelesen = 0, n;
            while (gelesen < anzahl && (n = stream.Read(kopf, gelesen, anzahl - gelesen)) > 0)
            {
                gelesen += n;
            }
            stream.Position = position;
            return kopf;
        }
    }

    /// <summary>
    /// JPEG, PNG, BMP, GIF or TIFF, recognised by the file signature.
    /// </summary>
    internal class GdiDecoder : ImageDecoder
    {
        private readonly byte[][] _signaturen;

        internal GdiDecoder(params byte[][] signaturen)
        {
            _signaturen = signaturen;
        }

        public override bool IsValidFormat(Stream stream)
        {
            byte[] kopf = Kopf(stream, 4);
            return _signaturen.Any(s => kopf.Take(s.Length).SequenceEqual(s));
        }
    }

    public class DecoderCollection : IEnumerable<ImageDecoder>
    {
        private readonly List<ImageDecoder> _liste = new List<ImageDecoder>();

        public void Insert(int index, ImageDecoder decoder)
        {
            lock (_liste)
            {
                _liste.Insert(index, decoder);
            }
        }

        internal void Add(ImageDecoder decoder)
        {
            Insert(_liste.Count, decoder);
        }

        public IEnumerator<ImageDecoder> GetEnumerator()
        {
            lock (_liste)
            {
                return _liste.ToList().GetEnumerator();
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public static class RegisteredDecoders
    {
        private static readonly DecoderCollection _decoders = new DecoderCollection();

        static RegisteredDecoders()
        {
            _decoders.Add(new GdiDecoder(new byte[] { 0xFF, 0xD8, 0xFF }));
            _decoders.Add(new GdiDecoder(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }));
            _decoders.Add(new GdiDecoder(new byte[] { (byte)'B', (byte)'M' }));
            _decoders.Add(new GdiDecoder(new byte[] { (byte)'G', (byte)'I', (byte)'F', (byte)'8' }));
            _decoders.Add(new GdiDecoder(new byte[] { (byte)'I', (byte)'I', 42, 0 }, new byte[] { (byte)'M', (byte)'M', 0, 42 }));
        }

        /// <summary>
        /// Ordered; index 0 is asked first.
        /// </summary>
        public static DecoderCollection Decoders
        {
            get { return _decoders; }
        }

        /// <summary>
        /// The first decoder that accepts the stream.
        /// </summary>
        public static ImageDecoder GetDecoder(Stream stream)
        {
            ImageDecoder decoder = _decoders.FirstOrDefault(d => d.IsValidFormat(stream));
            if (decoder == null)
            {
                throw new NotSupportedException("Unknown image format");
            }
            return decoder;
        }
    }
}
