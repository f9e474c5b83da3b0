using System.Runtime.InteropServices;

namespace Genea.InputAssistance.Twain
{
    // Represents a BITMPAINFOHEADER structure.
    // Used for Twain Image
    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    internal class BITMAPINFOHEADER
    {
        /// <summary>
        /// The layout allows no reordering: fields must match the native order and sizes exactly,
        /// or every following value is read at the wrong offset.
        /// </summary>
        public int biSize;   	// Indicates the size, in bytes, of the structure
        public int biWidth;  	// Indicates the width, in pixels, of the bitmap
        public int biHeight; 	// Indicates the height, in pixels, of the bitmap
        public short biPlanes; 	// Indicates the number of bit planes for the target device
        public short biBitCount; // Indicates the number of bits per pixel
        public int biCompression; //Indicates the type of compression
        public int biSizeImage; // Indicates the size, in bytes, of the image
        public int biXPelsPerMeter; // Indicates the horizontal pixels per meter on the target device
        public int biYPelsPerMeter; // Indicates the vertical pixels per meter on the target device
        public int biClrUsed; 	// Indicates the color table size
        public int biClrImportant; // Indicates the significant color table size

        public BITMAPINFOHEADER()
        {
        }
    }
}
