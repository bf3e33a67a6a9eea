/*
 * Describes a cube centred on the origin and draws it as six textured quads. Each face gets the
 * whole texture from corner (0,0) to (1,1).
 */
using OpenGL4NET;

namespace Semestralka
{
    /**
     * Trida Planet slouzi k rendrovani nebeskeho telesa
     * Uchovava si 8 vrcholu
     * 6 stran
     * Dale vykresluje textury
     */
    class Planet
    {
        private float[][] vertexy;

        public Planet(float size)
        {
            // Half the edge length, so size 50 puts the corners at ±25.
            float polo = size / 2;

            // Indices 0–3 are the bottom corners (y = -polo) and indices 4–7 are the top corners,
            // both going round in the same order.
            vertexy = new float[][]
            {
                new float[] {     -polo,    -polo,   -polo },
                new float[] {   polo,    -polo,   -polo },
                new float[] {   polo,    -polo,  polo },
                new float[] {    -polo,    -polo,  polo } ,
                new float[] {  -polo,    polo,   -polo },
                new float[] {   polo,   polo,    -polo },
                new float[] {   polo,   polo,   polo },
                new float[] {   -polo,   polo,  polo }

            };

        }

        public void render()
        {
            // All six faces go inside one QUADS block, and each drawFace call sends four vertices.
            gl.Begin(gl.QUADS);
            drawFace(0, 1, 2, 3);
            drawFace(0, 1, 5, 4);
            drawFace(3, 2, 6, 7);
            drawFace(4, 5, 6, 7);
            drawFace(1, 2, 6, 5);
            drawFace(0, 3, 7, 4);
            gl.End();
        }

        /// <summary>
        /// Takes the four corner indices in order round the face and pairs them with texture
        /// corners going counter-clockwise.
        /// </summary>
        private void drawFace(int a, int b, int c, int d)
        {
            gl.TexCoord2f(0.0f, 0.0f);
            gl.Vertex3fv(vertexy[a]);
            gl.TexCoord2f(1.0f, 0.0f);
            gl.Vertex3fv(vertexy[b]);
            gl.TexCoord2f(1.0f, 1.0f);
            gl.Vertex3fv(vertexy[c]);
            gl.TexCoord2f(0.0f, 1.0f);
            gl.Vertex3fv(vertexy[d]);
        }

        /// <summary>
        /// After this the vertex array is gone, so render must not be called again.
        /// </summary>
        public void destroy()
        {
            vertexy = null;
        }

    }
}
