/*
 * A Slider subclass that adds no behaviour; its constructor is empty.
 */
using Xamarin.Forms;

namespace BBoost.Views
{
    public class CustomSlider : Slider
    {
        public CustomSlider()
        {
        }
    }

}
