// Stand-in for the OpenGL4NET binding's Matrix class: only the perspective projection that
// Semestralka loads.
using System;

namespace OpenGL4NET
{
    /// <summary>
    /// A 4×4 matrix kept as 16 floats in OpenGL's column-major order.
    /// </summary>
    public class Matrix
    {
        internal float[] values = new float[16];

        /// <summary>
        /// The projection that gluPerspective gives: fovy is the vertical angle in degrees.
        /// </summary>
        public static Matrix Perspective(float fovy, float aspect, float near, float far)
        {
            float f = (float)(1 / Math.Tan(fovy * Math.PI / 360));
            Matrix m = new Matrix();
            m.values[0] = f / aspect;
            m.values[5] = f;
            m.values[10] = (far + near) / (near - far);
            m.values[11] = -1;
            m.values[14] = 2 * far * near / (near - far);
            return m;
        }
    }
}
