/*
 * Checks two helpers on their own: the percent-to-angle converter in both directions and the
 * fixed-size history of recent values.
 */
using BBoost.Tools;
using Xunit;

namespace BBoost.Tests
{
    public class ToolsTests
    {
        [Fact]
        public void PercentToAngleConverter_maps_percent_to_angle_and_back_snapping_below_3_degrees()
        {
            var converter = new PercentToAngleConverter();

            // Since 0.5 maps to 136 degrees, the full dial spans 272 degrees, which is why 3
            // degrees reads back as 3/272.
            Assert.Equal(136d, converter.Convert(0.5, typeof(double), null, null));
            Assert.Equal(0.5, converter.ConvertBack(136d, typeof(double), null, null));
            Assert.Equal(0d, converter.ConvertBack(2.9, typeof(double), null, null));
            Assert.Equal(3 / 272d, converter.ConvertBack(3d, typeof(double), null, null));
        }

        [Fact]
        public void OldValuesComparer_keeps_the_last_values_and_drops_the_oldest()
        {
            // With room for two values, the third Add pushes out 0.1.
            var comparer = new OldValuesComparer(2);
            comparer.Add(0.1);
            comparer.Add(0.2);
            comparer.Add(0.3);

            Assert.False(comparer.Contains(0.1));
            Assert.True(comparer.Contains(0.2));
            Assert.True(comparer.Contains(0.3));
        }
    }
}
