using System.IO;
using System.Windows.Forms;
using Xunit;

namespace Semestralka.Tests
{
    public class StartTest
    {
        [Fact]
        public void StartsAndDrawsTheGroundBelowTheSkyAboveOnlyWithAMap()
        {
            using (new Workspace(new byte[128 * 128]))
            using (Window window = new Window())
            {
                Assert.True(window.init());
                window.Show();
                Application.DoEvents();
                // The first frame puts the eye on the ground; from the second it stands above it.
                window.render();
                window.render();

                // At the start the sky is blue; the green ground texture is lit.
                Assert.Equal(0x0000F0, Display.Pixel(window, window.Width / 2, window.Height / 10) & 0xF0F0F0);
                int ground = Display.Pixel(window, window.Width / 2, window.Height * 9 / 10);
                Assert.True((ground & 0x00FF00) > 0 && (ground & 0xFF00FF) == 0, ground.ToString("X6"));

                File.Delete("mapa128x128.raw");
                using (Window withoutMap = new Window())
                {
                    Assert.False(withoutMap.init());
                }
            }
        }
    }
}
