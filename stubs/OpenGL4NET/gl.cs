// Stand-in for the OpenGL4NET binding's gl class: only the functions and constants that
// Semestralka calls, each one handed straight to the machine's OpenGL library (Mesa's libGL).
using System;
using System.Runtime.InteropServices;

namespace OpenGL4NET
{
    /// <summary>
    /// OpenGL functions and constants; the values are those of the OpenGL headers.
    /// </summary>
    public static class gl
    {
        const string lib = "libGL.so.1";

        public const uint TRIANGLES = 0x0004;
        public const uint QUADS = 0x0007;
        public const uint COLOR_BUFFER_BIT = 0x4000;
        public const uint DEPTH_BUFFER_BIT = 0x0100;
        public const uint AMBIENT = 0x1200;
        public const uint DIFFUSE = 0x1201;
        public const uint POSITION = 0x1203;
        public const uint LIGHT1 = 0x4001;
        public const uint LIGHTING = 0x0B50;
        public const uint CULL_FACE = 0x0B44;
        public const uint DEPTH_TEST = 0x0B71;
        public const uint LEQUAL = 0x0203;
        public const uint LINE = 0x1B01;
        public const uint FILL = 0x1B02;
        public const uint FRONT_AND_BACK = 0x0408;
        public const uint MODELVIEW = 0x1700;
        public const uint PROJECTION = 0x1701;
        public const uint SMOOTH = 0x1D01;
        public const uint TEXTURE_2D = 0x0DE1;
        public const uint TEXTURE_MAG_FILTER = 0x2800;
        public const uint TEXTURE_MIN_FILTER = 0x2801;
        public const uint LINEAR = 0x2601;
        public const uint RGB = 0x1907;
        public const uint BGR_EXT = 0x80E0;
        public const uint UNSIGNED_BYTE = 0x1401;

        [DllImport(lib, EntryPoint = "glBegin")] public static extern void Begin(uint mode);
        [DllImport(lib, EntryPoint = "glEnd")] public static extern void End();
        [DllImport(lib, EntryPoint = "glVertex3f")] public static extern void Vertex3f(float x, float y, float z);
        [DllImport(lib, EntryPoint = "glVertex3fv")] public static extern void Vertex3fv(float[] v);
        [DllImport(lib, EntryPoint = "glNormal3f")] public static extern void Normal3f(float x, float y, float z);
        [DllImport(lib, EntryPoint = "glTexCoord2f")] public static extern void TexCoord2f(float s, float t);
        [DllImport(lib, EntryPoint = "glColor3f")] public static extern void Color3f(float red, float green, float blue);
        [DllImport(lib, EntryPoint = "glClear")] public static extern void Clear(uint mask);
        [DllImport(lib, EntryPoint = "glClearColor")] public static extern void ClearColor(float red, float green, float blue, float alpha);
        [DllImport(lib, EntryPoint = "glClearDepth")] public static extern void ClearDepth(double depth);
        [DllImport(lib, EntryPoint = "glDepthFunc")] public static extern void DepthFunc(uint func);
        [DllImport(lib, EntryPoint = "glEnable")] public static extern void Enable(uint cap);
        [DllImport(lib, EntryPoint = "glDisable")] public static extern void Disable(uint cap);
        [DllImport(lib, EntryPoint = "glShadeModel")] public static extern void ShadeModel(uint mode);
        [DllImport(lib, EntryPoint = "glPolygonMode")] public static extern void PolygonMode(uint face, uint mode);
        [DllImport(lib, EntryPoint = "glLightfv")] public static extern void Lightfv(uint light, uint pname, float[] parameters);
        [DllImport(lib, EntryPoint = "glMatrixMode")] public static extern void MatrixMode(uint mode);
        [DllImport(lib, EntryPoint = "glLoadIdentity")] public static extern void LoadIdentity();
        [DllImport(lib, EntryPoint = "glLoadMatrixf")] static extern void LoadMatrixf(float[] m);
        [DllImport(lib, EntryPoint = "glPushMatrix")] public static extern void PushMatrix();
        [DllImport(lib, EntryPoint = "glPopMatrix")] public static extern void PopMatrix();
        [DllImport(lib, EntryPoint = "glRotatef")] public static extern void Rotatef(float angle, float x, float y, float z);
        [DllImport(lib, EntryPoint = "glTranslatef")] public static extern void Translatef(float x, float y, float z);
        [DllImport(lib, EntryPoint = "glGenTextures")] public static extern void GenTextures(int n, uint[] textures);
        [DllImport(lib, EntryPoint = "glBindTexture")] public static extern void BindTexture(uint target, uint texture);
        [DllImport(lib, EntryPoint = "glTexParameteri")] public static extern void TexParameteri(uint target, uint pname, uint param);
        [DllImport(lib, EntryPoint = "glTexImage2D")] public static extern void TexImage2D(uint target, int level, uint internalFormat, int width, int height, int border, uint format, uint type, IntPtr pixels);

        /// <summary>
        /// Loads the 16 column-major values of the matrix into the current matrix.
        /// </summary>
        public static void LoadMatrixf(Matrix m)
        {
            LoadMatrixf(m.values);
        }
    }
}
