/*
 * Checks the fit arithmetic of PsImageBase, run on a PsExceptionImage instance, and the resolution
 * filter in PhotoAlbumOptions, using worked numbers.
 */
using System.Drawing;
using DigitalAlbumScreenSaver.Properties;
using Xunit;

namespace DigitalAlbumScreenSaver.Tests
{
    public class FitTests
    {
        [Fact]
        public void CropFactorMeasuresOnlyTheShapeDifference()
        {
            PsImageBase item = new PsExceptionImage("");
            // The screen's 1920/1080 is about 1.778 and the picture's 800/600 is 1.333;
            // 1.778/1.333 gives 4/3. With 600x800 the sides are swapped, so the result is the
            // same.
            Assert.Equal(4f / 3f, item.CropFactor(1920, 1080, 800, 600), 3);
            // Opposite orientations: the picture's sides are swapped first.
            Assert.Equal(4f / 3f, item.CropFactor(1920, 1080, 600, 800), 3);
            // The same shape gives a factor of 1.
            Assert.Equal(1f, item.CropFactor(1600, 1200, 800, 600), 3);
        }

        [Fact]
        public void CropToFitZoomsByTheCropFactorAtMostAndCropsBothSidesEqually()
        {
            PsImageBase item = new PsExceptionImage("");
            // 800x600 fills the 1920 width, so it is 1440 tall with 180 cut off top and bottom.
            // For 600x800 a plain fit by height gives 810x1080, and zooming that by 4/3 gives
            // 1080x1440, centered at x = (1920-1080)/2 = 420 and y = -180.
            Assert.Equal(new Rectangle(0, -180, 1920, 1440), item.ComputeCropToFit(new Size(800, 600), new Size(1920, 1080)));
            // A shape too far off is zoomed only by the crop factor past a plain fit.
            Assert.Equal(new Rectangle(420, -180, 1080, 1440), item.ComputeCropToFit(new Size(600, 800), new Size(1920, 1080)));
        }

        [Fact]
        public void CheckResolutionComparesDiagonalsByTheRatioSetting()
        {
            using (new TestAlbum())
            {
                Settings.Default.ExcludeResolutionRatio = 10;
                PhotoAlbumOptions.The.AddBounds(new Size(600, 800));
                // A 600x800 screen has a diagonal of 1000, so 10 percent is 100. The 60x80
                // diagonal is exactly 100 and fails; 60x81 is just above it and passes.
                Assert.False(PhotoAlbumOptions.The.CheckResolution(new Size(60, 80)));
                Assert.True(PhotoAlbumOptions.The.CheckResolution(new Size(60, 81)));
            }
        }
    }
}
