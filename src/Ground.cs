using OpenGL4NET;

namespace Semestralka
{
    /**
     * Trida Ground slouzi k rendrovani terenu
     * Dostava si pole 2D float z tridy Window
     * A vykresluje ho
     */
    class Ground
    {
        int size;
        float[][] pole;

        float texX;
        float texXplus;
        float texZ;
        float texZplus;
        

        /// <summary>
        /// Holds a reference to the caller's height array, which is read again on every render.
        /// </summary>
        public Ground(float[][] pole)
        {
            this.pole = pole;
            size = pole.Length;
        }

        /// <summary>
        /// Draws two triangles for each grid cell in immediate mode on every frame: 127 × 127 cells
        /// gives 32,258 triangles.
        /// </summary>
        public void render()
        {
            gl.Begin(gl.TRIANGLES);
                for (int i = 0; i < size-1; i++)
                {
                    ///Pro kazdy cykl napocitavam texZ podle linky mapy ktery zakresluji
                    texZ = (float)i / size;
                    texZplus = (float)(i+1) / size;
                    for (int j = 0; j < size-1; j ++)
                    {

                        ///Pro kazdy cykl napocitavam texX podle linky mapy ktery zakresluji
                        texX = (float)j / size;
                        texXplus = (float)(j+1) / size;

                        /**
                         * Pro kazdy trojuhelnik rikam kde se nachazi textura
                         * Prida se normal, a pak sou umisteny 3 dalsi vrcholy
                         */
                        gl.TexCoord2f(texX, texZ);
                        // Every normal points straight up, so lighting does not vary with the
                        // slope of the terrain.
                        gl.Normal3f(0, 1, 0);
                        // X is 2j, Z is 2i and Y is the height taken from the map.
                        gl.Vertex3f(2*j, pole[i][j], 2*i);
                        gl.TexCoord2f(texXplus, texZ);
                        gl.Normal3f(0, 1, 0);
                        gl.Vertex3f(2*(j+1), pole[i][j+1], 2*i);
                        gl.TexCoord2f(texX, texZplus);
                        gl.Normal3f(0, 1, 0);
                        gl.Vertex3f(2 * j, pole[i + 1][j], 2 * (i + 1));

                        // The second triangle shares the diagonal edge from (j+1, i) to (j, i+1),
                        // which completes the quad.
                        gl.TexCoord2f(texXplus, texZ);
                        gl.Normal3f(0, 1, 0);
                        gl.Vertex3f(2 * (j + 1), pole[i][j + 1], 2 * i);
                        gl.TexCoord2f(texX, texZplus);
                        gl.Normal3f(0, 1, 0);
                        gl.Vertex3f(2 * j, pole[i + 1][j], 2 * (i + 1));
                        gl.TexCoord2f(texXplus, texZplus);
                        gl.Normal3f(0, 1, 0);
                        gl.Vertex3f(2 * (j+1), pole[i+1][j + 1], 2 * (i + 1));

                        
                    }
                }
            gl.End();
        }

         /// <summary>
         /// Funkce pro likvidaci
         /// </summary>
        public void destroy() 
        {
            pole = null;
        }
    }
}
