/*
 * Draws the shared CustomSlider as the Android seek bar, with a custom track drawable and thumb
 * image. It also offers helpers that convert between density-independent pixels and screen pixels.
 */
using Android.Content;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Android.Util;
using Android.Graphics.Drawables;
using Xamarin.Essentials;
using AndroidX.Core.Content;

[assembly: ExportRenderer(typeof(BBoost.Views.CustomSlider), typeof(BBoost.Droid.Renderers.CustomSliderRenderer))]
namespace BBoost.Droid.Renderers
{

    public class CustomSliderRenderer : SliderRenderer
    {
        const int II = 50;
        public CustomSliderRenderer(Context context) : base(context)
        {

        }
        protected override void OnElementChanged(ElementChangedEventArgs<Slider> e)
        {
            base.OnElementChanged(e);

            // Skipped when the renderer is being detached and there is no new slider to style.
            if (e.NewElement != null)
            {

                this.Control.ProgressDrawable = ContextCompat.GetDrawable(Context, Resource.Drawable.sl_2);
                

                this.Control.SetThumb(ResourceManager.GetDrawable(Context, "Btn1.png"));
            }
        }

        public static float DpToPixels(Context context, float valueInDp)
        {
            DisplayMetrics metrics = context.Resources.DisplayMetrics;
            // ApplyDimension multiplies by the display density, so 10 dp at density 2.0 gives 20
            // px.
            return TypedValue.ApplyDimension(ComplexUnitType.Dip, valueInDp, metrics);
        }
        public static int PixelsToDp(Context context, float pixelValue)
        {
            // Divides by the density and truncates, so 25 px at density 2.0 gives 12.5, which is
            // returned as 12.
            return (int)(pixelValue / context.Resources.DisplayMetrics.Density);
        }
    }
}
