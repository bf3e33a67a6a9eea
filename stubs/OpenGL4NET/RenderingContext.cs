// Stand-in for the OpenGL4NET binding's RenderingContext: a GLX context on the X window that
// Mono's Windows Forms gives a control, drawn by the machine's OpenGL (Mesa).
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace OpenGL4NET
{
    /// <summary>
    /// An OpenGL context made current on a control's window, with a double buffer and a depth buffer.
    /// </summary>
    public class RenderingContext
    {
        IntPtr display;
        IntPtr window;

        /// <summary>
        /// Creates the context on the control's window and makes it current on this thread.
        /// </summary>
        public static RenderingContext CreateContext(Control control)
        {
            RenderingContext rc = new RenderingContext();
            rc.window = control.Handle;
            rc.display = XOpenDisplay(IntPtr.Zero);
            if (rc.display == IntPtr.Zero)
            {
                throw new Exception("Cannot open the X display.");
            }
            int[] attributes = { GLX_RGBA, GLX_DOUBLEBUFFER, GLX_DEPTH_SIZE, 16, 0 };
            IntPtr visual = glXChooseVisual(rc.display, XDefaultScreen(rc.display), attributes);
            if (visual == IntPtr.Zero)
            {
                throw new Exception("No OpenGL visual with RGBA, a double buffer and a depth buffer.");
            }
            IntPtr context = glXCreateContext(rc.display, visual, IntPtr.Zero, true);
            XFree(visual);
            if (context == IntPtr.Zero || !glXMakeCurrent(rc.display, rc.window, context))
            {
                throw new Exception("Cannot make an OpenGL context current on the window.");
            }
            return rc;
        }

        /// <summary>
        /// Shows the frame drawn into the back buffer.
        /// </summary>
        public void SwapBuffers()
        {
            glXSwapBuffers(display, window);
        }

        const int GLX_RGBA = 4;
        const int GLX_DOUBLEBUFFER = 5;
        const int GLX_DEPTH_SIZE = 12;

        [DllImport("libX11.so.6")] static extern IntPtr XOpenDisplay(IntPtr name);
        [DllImport("libX11.so.6")] static extern int XDefaultScreen(IntPtr display);
        [DllImport("libX11.so.6")] static extern int XFree(IntPtr data);
        [DllImport("libGL.so.1")] static extern IntPtr glXChooseVisual(IntPtr display, int screen, int[] attributes);
        [DllImport("libGL.so.1")] static extern IntPtr glXCreateContext(IntPtr display, IntPtr visual, IntPtr share, bool direct);
        [DllImport("libGL.so.1")] static extern bool glXMakeCurrent(IntPtr display, IntPtr drawable, IntPtr context);
        [DllImport("libGL.so.1")] static extern void glXSwapBuffers(IntPtr display, IntPtr drawable);
    }
}
