using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Xunit;

// Every test changes the working folder, from which the program reads its files.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Semestralka.Tests
{
    /// <summary>
    /// A temporary working folder with a map and both textures, as the program finds them at start.
    /// </summary>
    class Workspace : IDisposable
    {
        public readonly string Folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        readonly string previous = Environment.CurrentDirectory;

        public Workspace(byte[] map)
        {
            Directory.CreateDirectory(Folder);
            Environment.CurrentDirectory = Folder;
            if (map != null)
            {
                File.WriteAllBytes("mapa128x128.raw", map);
            }
            WriteTexture("textura.bmp", Color.Green);
            WriteTexture("sun.bmp", Color.Yellow);
        }

        public static void WriteTexture(string name, Color color)
        {
            using (Bitmap image = new Bitmap(4, 4))
            {
                using (Graphics g = Graphics.FromImage(image))
                {
                    g.Clear(color);
                }
                image.Save(name, ImageFormat.Bmp);
            }
        }

        public void Dispose()
        {
            Environment.CurrentDirectory = previous;
            Directory.Delete(Folder, true);
        }
    }

    /// <summary>
    /// Reads what the screen shows, through the X server that the program draws on.
    /// </summary>
    static class Display
    {
        static readonly IntPtr display = XOpenDisplay(IntPtr.Zero);

        /// <summary>
        /// The colour shown at a point of the control's client area, as 0xRRGGBB.
        /// </summary>
        public static int Pixel(Control control, int x, int y)
        {
            Point p = control.PointToScreen(new Point(x, y));
            IntPtr image = XGetImage(display, XDefaultRootWindow(display), p.X, p.Y, 1, 1, new UIntPtr(ulong.MaxValue), 2);
            int pixel = (int)XGetPixel(image, 0, 0).ToUInt64() & 0xFFFFFF;
            XDestroyImage(image);
            return pixel;
        }

        [DllImport("libX11.so.6")] static extern IntPtr XOpenDisplay(IntPtr name);
        [DllImport("libX11.so.6")] static extern IntPtr XDefaultRootWindow(IntPtr display);
        [DllImport("libX11.so.6")] static extern IntPtr XGetImage(IntPtr display, IntPtr drawable, int x, int y, uint width, uint height, UIntPtr planes, int format);
        [DllImport("libX11.so.6")] static extern UIntPtr XGetPixel(IntPtr image, int x, int y);
        [DllImport("libX11.so.6")] static extern int XDestroyImage(IntPtr image);
    }
}
