/*
 * Drives Window as its own events would, through the reflection helpers in Workspace.cs, and
 * checks its fields or the OpenGL state read back from the current context. Each test first builds
 * a Workspace, so the map and textures exist in the working folder before init reads them. The
 * nested using blocks dispose the window before the workspace puts the old folder back and deletes
 * the temporary one. Keys stay held until Release, so the Walk helper releases every key it
 * pressed before the next move.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace Semestralka.Tests
{
    public class JobTests
    {
        /// <summary>
        /// An all-zero map, so the ground is flat at height 0 wherever the eye stands.
        /// </summary>
        static readonly byte[] flat = new byte[128 * 128];

        [Fact]
        public void HeightMapIsReadRowByRowAsTenthsAndAShortFileKeepsWhatWasRead()
        {
            byte[] map = new byte[128 * 128];
            for (int i = 0; i < map.Length; i++)
            {
                // Values run 0..250 and do not repeat every 128 bytes, so a swapped row and column
                // would show: index 3·128+5 = 389 holds 389 % 251 = 138, read as 13.8.
                map[i] = (byte)(i % 251);
            }
            using (new Workspace(map))
            {
                float[][] pole = NactiPole.nactiPole();
                Assert.Equal(128, pole.Length);
                // Byte i lands in row i / 128 and column i % 128, so byte 389 must appear at
                // pole[3][5].
                Assert.Equal(map[3 * 128 + 5] / 10f, pole[3][5]);
                Assert.Equal(map[127 * 128 + 127] / 10f, pole[127][127]);

                // A file of only three bytes: the read must not throw, the three values come
                // through as tenths and the rest of the array stays 0.
                File.WriteAllBytes("mapa128x128.raw", new byte[] { 7, 8, 9 });
                pole = NactiPole.nactiPole();
                Assert.Equal(new float[] { 0.7f, 0.8f, 0.9f, 0 }, new[] { pole[0][0], pole[0][1], pole[0][2], pole[0][3] });
            }
        }

        [Fact]
        public void AMissingTextureIsReportedAndTheStartGoesOn()
        {
            using (new Workspace(flat))
            using (Window window = new Window())
            {
                // Only the ground texture is removed; sun.bmp from the Workspace is still there.
                File.Delete("textura.bmp");
                // Console output is captured to find the message and is put back in finally, so a
                // failing init does not leave later tests writing into the StringWriter.
                TextWriter console = Console.Out;
                StringWriter output = new StringWriter();
                Console.SetOut(output);
                try
                {
                    Assert.True(window.init());
                }
                finally
                {
                    Console.SetOut(console);
                }
                Assert.Contains("Textura nenalezena!", output.ToString());
                uint[] texture = window.Field<uint[]>("texture");
                // glIsTexture is true only for a name that has been bound, so slot 0, left without
                // an image here, must stay false while slot 1 must still be loaded.
                Assert.False(GL.IsTexture(texture[0]));
                Assert.True(GL.IsTexture(texture[1]));
            }
        }

        /// <summary>
        /// Holds the keys down for a frame drawn one second after the last and returns how far X and Z moved.
        /// </summary>
        static float[] Walk(Window window, params Keys[] keys)
        {
            float x = window.Field<float>("posX");
            float z = window.Field<float>("posZ");
            foreach (Keys key in keys)
            {
                window.Press(key);
            }
            // The previous frame is dated one second back, so the distance moved equals the speed
            // per second.
            window.RenderAfter(1);
            foreach (Keys key in keys)
            {
                window.Release(key);
            }
            return new[] { window.Field<float>("posX") - x, window.Field<float>("posZ") - z };
        }

        [Fact]
        public void KeysWalkThreeUnitsASecondAlongTheHeadingAndStopOnRelease()
        {
            using (new Workspace(flat))
            using (Window window = new Window())
            {
                Assert.True(window.init());
                // With two keys the step is diagonal and still 3 units long, so each axis gets
                // 3·√0.5 ≈ 2.12.
                float d = 3 * (float)Math.Sqrt(0.5);
                // Each row is the keys held, then the expected change of X and of Z; the empty
                // last row checks that the earlier releases stopped all movement.
                object[][] moves =
                {
                    new object[] { new[] { Keys.W }, 0f, 3f },
                    new object[] { new[] { Keys.S }, 0f, -3f },
                    new object[] { new[] { Keys.A }, 3f, 0f },
                    new object[] { new[] { Keys.Left }, 3f, 0f },
                    new object[] { new[] { Keys.D }, -3f, 0f },
                    new object[] { new[] { Keys.Right }, -3f, 0f },
                    new object[] { new[] { Keys.W, Keys.A }, d, d },
                    new object[] { new[] { Keys.W, Keys.D }, -d, d },
                    new object[] { new[] { Keys.S, Keys.A }, d, -d },
                    new object[] { new[] { Keys.S, Keys.D }, -d, -d },
                    new object[] { new Keys[0], 0f, 0f },
                };
                foreach (object[] move in moves)
                {
                    float[] moved = Walk(window, (Keys[])move[0]);
                    // The 0.1 tolerance covers the real time that passes between backdating the
                    // frame and drawing it.
                    Assert.Equal((float)move[1], moved[0], 0.1);
                    Assert.Equal((float)move[2], moved[1], 0.1);
                }

                // Turning the heading by 90 degrees turns W from +Z to −X.
                window.SetField("azimuth", 90f);
                float[] turned = Walk(window, Keys.W);
                Assert.Equal(-3, turned[0], 0.1);
                Assert.Equal(0, turned[1], 0.1);
            }
        }

        [Fact]
        public void AStepOffTheMapIsRefusedAndTheEyeStandsAboveTheInterpolatedGround()
        {
            byte[] map = new byte[128 * 128];
            // Stored as tenths, these corners have heights 4, 8, 12 and 16.
            map[64 * 128 + 64] = 40;
            map[64 * 128 + 65] = 80;
            map[65 * 128 + 64] = 120;
            map[65 * 128 + 65] = 160;
            using (new Workspace(map))
            using (Window window = new Window())
            {
                Assert.True(window.init());

                // Column is −X / 2 here, so X = −1 is column 0.5; A would take X to 2, column −1,
                // off the map.
                window.SetField("posX", -1f);
                Assert.Equal(new[] { 0f, 0f }, Walk(window, Keys.A));
                // Z = −253 is row 126.5; S would take Z to −256, row 128, one past the last row.
                window.SetField("posZ", -253f);
                Assert.Equal(new[] { 0f, 0f }, Walk(window, Keys.S));

                // In the middle of the cell at row 64, column 64 the ground is the corners' average.
                window.SetField("posX", -129f);
                window.SetField("posZ", -129f);
                // No key is held, so the frame only sets posY from the ground under the eye.
                window.render();
                Assert.Equal(-10 - 1.85f, window.Field<float>("posY"), 0.001);

                // A quarter of the way to column 65 and three quarters to row 65.
                window.SetField("posX", -128.5f);
                window.SetField("posZ", -129.5f);
                window.render();
                // Bilinear weights at column 64.25 and row 64.75: 0.5625 + 0.5 + 6.75 + 3 =
                // 10.8125; posY is that height, negated, minus the eye height 1.85.
                float ground = 4 * 0.75f * 0.25f + 8 * 0.25f * 0.25f + 12 * 0.75f * 0.75f + 16 * 0.25f * 0.75f;
                Assert.Equal(-ground - 1.85f, window.Field<float>("posY"), 0.001);
            }
        }

        [Fact]
        public void TheMouseTurnsTheHeadingAndPitchAndUInvertsThePitch()
        {
            using (new Workspace(flat))
            using (Window window = new Window())
            {
                Assert.True(window.init());
                // Moving the pointer to a quarter of the width and height must give a heading of
                // 90 and a pitch of −45 degrees.
                window.MoveMouse(window.Width / 4, window.Height / 4);
                Assert.Equal(90, window.Field<float>("azimuth"), 0.5);
                Assert.Equal(-45, window.Field<float>("zenith"), 0.5);

                window.Press(Keys.U);
                window.MoveMouse(window.Width / 4, window.Height / 4);
                // With U pressed the same pointer position gives the opposite pitch.
                Assert.Equal(45, window.Field<float>("zenith"), 0.5);
            }
        }

        [Fact]
        public void FSwitchesWireframeRReturnsToTheCentreEscCloses()
        {
            using (new Workspace(flat))
            using (Window window = new Window())
            {
                Assert.True(window.init());
                // GL_POLYGON_MODE gives two values, front then back, so the array needs room for
                // both.
                int[] mode = new int[2];
                window.render();
                GL.GetIntegerv(GL.POLYGON_MODE, mode);
                Assert.Equal(GL.FILL, mode[0]);
                window.Press(Keys.F);
                window.render();
                GL.GetIntegerv(GL.POLYGON_MODE, mode);
                Assert.Equal(GL.LINE, mode[0]);

                window.SetField("posX", -10f);
                window.SetField("posZ", -20f);
                window.Press(Keys.R);
                Assert.Equal(-128, window.Field<float>("posX"));
                Assert.Equal(-128, window.Field<float>("posZ"));

                // The window is shown so that it has been created and Escape can close it.
                window.Show();
                window.Press(Keys.Escape);
                Assert.False(window.Created);
            }
        }

        [Fact]
        public void TheSunTurnsThreeDegreesASecondAndDrivesTheSkyAndTheLight()
        {
            using (new Workspace(flat))
            using (Window window = new Window())
            {
                Assert.True(window.init());
                float[] sky = new float[4];
                float[] light = new float[4];

                window.SetField("sunAngle", 350f);
                // 350 + 10 s · 3 degrees per second = 380, which must wrap to 20; the 0.2
                // tolerance covers the extra real time.
                window.RenderAfter(10);
                Assert.Equal(20, window.Field<float>("sunAngle"), 0.2);

                // By day the blue of the sky is |cos(angle)| and the light is half more.
                window.render();
                GL.GetFloatv(GL.COLOR_CLEAR_VALUE, sky);
                GL.GetLightfv(GL.LIGHT1, GL.DIFFUSE, light);
                Assert.Equal(new[] { 0f, 0f }, new[] { sky[0], sky[1] });
                Assert.Equal(Math.Cos(20 * Math.PI / 180), sky[2], 0.01);
                // At 20 degrees the sky blue is cos 20° ≈ 0.940 and the diffuse red of the light
                // is 1.440.
                Assert.Equal(sky[2] + 0.5, light[0], 0.001);

                window.SetField("sunAngle", 180f);
                window.render();
                GL.GetFloatv(GL.COLOR_CLEAR_VALUE, sky);
                GL.GetLightfv(GL.LIGHT1, GL.DIFFUSE, light);
                // At 180 degrees the sky is black, and so is the light, apart from its alpha of 1.
                Assert.Equal(new float[] { 0, 0, 0, 0 }, sky);
                Assert.Equal(new float[] { 0, 0, 0, 1 }, light);
            }
        }
    }
}
