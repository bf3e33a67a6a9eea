/*
 * Draws a yellow cube centred on the origin as six immediate-mode OpenGL quads built from eight
 * stored corners.
 */
using OpenGL4NET;

namespace Semestralka
{
	class Sun
	{
		private float[][] vertexy;

		public Sun(float size)
		{
			// Half the edge, so size 2 gives corners at plus and minus 1 on each axis.
			float a = size / 2;
			this.vertexy = new float[][] {
					new float[]{-a, -a, -a},
					new float[]{a, -a, -a},
					new float[]{a, -a, a},
					new float[]{-a, -a, a},
					new float[]{-a, a, -a},
					new float[]{a, a, -a},
					new float[]{a, a, a},
					new float[]{-a, a, a}
			};
		}

		public void render()
		{
			gl.Color3f(1f, 1f, 0);
			gl.Begin(gl.QUADS);
			this.drawFace(0, 1, 2, 3);
			this.drawFace(0, 1, 5, 4);
			this.drawFace(3, 2, 6, 7);
			this.drawFace(4, 5, 6, 7);
			this.drawFace(1, 2, 6, 5);
			this.drawFace(0, 3, 7, 4);
			gl.End();
		}

		/// <summary>
		/// Each index selects a corner from vertexy, and the four are sent in the given order as
		/// one quad.
		/// </summary>
		private void drawFace(int a, int b, int c, int d)
		{
			gl.Vertex3fv(this.vertexy[a]);
			gl.Vertex3fv(this.vertexy[b]);
			gl.Vertex3fv(this.vertexy[c]);
			gl.Vertex3fv(this.vertexy[d]);
		}

		public void destroy()
		{
			// render must not run after this, because drawFace indexes the array.
			this.vertexy = null;
		}
	}
}
