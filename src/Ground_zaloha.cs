/*
 * Builds a height-map mesh from a grid of bytes and draws it from GPU buffers. The constructor
 * fills a vertex array and a triangle index list, uploads both to OpenGL buffers and unbinds them.
 * render rebinds them and draws every index, and destroy deletes both buffers. A GL context must
 * be current before construction.
 */
using System;
using OpenGL4NET;

namespace Semestralka
{
    class Ground_zaloha
    {
        static int size;
        byte[][] pole;
        Vector3[] vrcholy;
        uint vertexVBO = 0;
        uint indexVBO = 0;
        /// <summary>
        /// Sized for a 128-wide grid: each row gives 127 triangles of 3 indices.
        /// </summary>
        uint[] index = new uint[128 * (128 - 1) * 3];

        public Ground_zaloha(byte[][] pole)
        {
            this.pole = pole;
            size = pole.Length;

            ///Napln pole vrcholu
            vrcholy = new Vector3[size * size];
            int length = 0;
            for (int i = 0; i < size; i ++)
            {
                for (int j = 0; j < size; j ++)
                {
                    // Grid column goes to X and row to Y, both spaced 2 units. The byte is divided
                    // by 10 in integer arithmetic, so 25 becomes 2.
                    vrcholy[(i * size) + j] = new Vector3(2 * j, 2 * i, pole[i][j] / 10);

                    if (j != size-1) ///Pokud to neni posledni prvek v radku
                    {
                        // Row 0 has no row above, so its triangle reaches down to row 1 instead.
                        // For size 128, i=1, j=0 gives indices 128, 129, 0.
                        if (i != 0)
                        {
                            index[length++] = (uint)(i * size + j);
                            index[length++] = (uint)(i * size + j + 1);
                            index[length++] = (uint)((i-1) * size + j);
                        }
                        else
                        {
                            index[length++] = (uint)(i * size + j);
                            index[length++] = (uint)(i * size + j + 1);
                            index[length++] = (uint)((i +1) * size + j);
                        }
                    }
                }
            }

            vertexVBO = gl.GenBuffer();
            gl.BindBuffer(gl.ARRAY_BUFFER, vertexVBO);
            // The byte size assumes three floats per Vector3.
            gl.BufferData(gl.ARRAY_BUFFER, vrcholy.Length * 3 * sizeof(float), vrcholy, gl.STATIC_DRAW);

            indexVBO = gl.GenBuffer();
            gl.BindBuffer(gl.ELEMENT_ARRAY_BUFFER, indexVBO);
            gl.BufferData(gl.ELEMENT_ARRAY_BUFFER, index.Length * sizeof(uint), index, gl.STATIC_DRAW);

            gl.BindBuffer(gl.ARRAY_BUFFER, 0);
            gl.BindBuffer(gl.ELEMENT_ARRAY_BUFFER, 0);
        }

        public void render()
        {

            gl.BindBuffer(gl.ARRAY_BUFFER, vertexVBO);
            gl.EnableClientState(gl.VERTEX_ARRAY);
            // Stride of 12 bytes and offset zero match the packed vertex layout uploaded in the
            // constructor.
            gl.VertexPointer(3, gl.FLOAT, 3 * sizeof(float), IntPtr.Zero);

            gl.BindBuffer(gl.ELEMENT_ARRAY_BUFFER, indexVBO);
            gl.DrawElements(gl.TRIANGLES, index.Length, gl.UNSIGNED_INT, IntPtr.Zero);
            gl.DisableClientState(gl.VERTEX_ARRAY);

            gl.BindBuffer(gl.ARRAY_BUFFER, 0);
            gl.BindBuffer(gl.ELEMENT_ARRAY_BUFFER, 0);
        }

        public void destroy()
        {
            gl.DeleteBuffer(vertexVBO);
            gl.DeleteBuffer(indexVBO);
        }
    }
}
