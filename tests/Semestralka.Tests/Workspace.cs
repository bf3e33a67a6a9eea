using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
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
        readonly string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        readonly string previous = Environment.CurrentDirectory;

        public Workspace(byte[] map)
        {
            Directory.CreateDirectory(folder);
            Environment.CurrentDirectory = folder;
            File.WriteAllBytes("mapa128x128.raw", map);
            WriteTexture("textura.bmp", Color.Green);
            WriteTexture("sun.bmp", Color.Yellow);
        }

        static void WriteTexture(string name, Color color)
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
            Directory.Delete(folder, true);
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

    /// <summary>
    /// Reaches the window's handlers and state as the program's own events do, by reflection.
    /// </summary>
    static class Hands
    {
        const BindingFlags inside = BindingFlags.Instance | BindingFlags.NonPublic;

        public static T Field<T>(this Window window, string name)
        {
            return (T)typeof(Window).GetField(name, inside).GetValue(window);
        }

        public static void SetField(this Window window, string name, object value)
        {
            typeof(Window).GetField(name, inside).SetValue(window, value);
        }

        static void Handle(Window window, string handler, EventArgs e)
        {
            typeof(Window).GetMethod(handler, inside).Invoke(window, new object[] { e });
        }

        public static void Press(this Window window, Keys key)
        {
            Handle(window, "OnKeyDown", new KeyEventArgs(key));
        }

        public static void Release(this Window window, Keys key)
        {
            Handle(window, "OnKeyUp", new KeyEventArgs(key));
        }

        public static void MoveMouse(this Window window, int x, int y)
        {
            Handle(window, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, x, y, 0));
        }

        /// <summary>
        /// Renders a frame as if the previous one had been drawn the given seconds ago.
        /// </summary>
        public static void RenderAfter(this Window window, double seconds)
        {
            window.SetField("casPredchozi", DateTime.Now.Ticks - (long)(seconds * 10000000));
            window.render();
        }
    }

    /// <summary>
    /// OpenGL state that the program set, read back from the current context.
    /// </summary>
    static class GL
    {
        public const uint LIGHT1 = 0x4001;
        public const uint DIFFUSE = 0x1201;
        public const uint COLOR_CLEAR_VALUE = 0x0C22;
        public const uint POLYGON_MODE = 0x0B40;
        public const int FILL = 0x1B02;
        public const int LINE = 0x1B01;

        [DllImport("libGL.so.1", EntryPoint = "glGetFloatv")] public static extern void GetFloatv(uint pname, float[] values);
        [DllImport("libGL.so.1", EntryPoint = "glGetIntegerv")] public static extern void GetIntegerv(uint pname, int[] values);
        [DllImport("libGL.so.1", EntryPoint = "glGetLightfv")] public static extern void GetLightfv(uint light, uint pname, float[] values);
        [DllImport("libGL.so.1", EntryPoint = "glIsTexture")] [return: MarshalAs(UnmanagedType.U1)] public static extern bool IsTexture(uint texture);
    }
}
