/*
 * Circular knob control: an image whose rotation is bound to Percent through
 * PercentToAngleConverter, ringed by eleven tick marks placed on an arc. Tick and image positions
 * are computed only when the layout reports its size, since both depend on its width and height.
 * Touch events from the frame carry an angle, which is shifted and range-checked before rotating
 * the image directly. If a layout pass throws, an info page is shown, the error is reported and
 * the process is ended.
 */
using BBoost.Tools;
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BBoost.MyControls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CircleButton : ContentView
    {
        #region [ Properties ]
        /// <summary>
        /// Percent binded property
        /// </summary>
        public static readonly BindableProperty PercentProperty = BindableProperty.Create("Percent", typeof(double), typeof(CircleButton), 0.0, BindingMode.OneWay, null, null, null);
        public double Percent { get => (double)GetValue(PercentProperty); set => SetValue(PercentProperty, value); }

        #endregion

        /// <summary>
        /// Eleven marks; indexes 0, 5 and 10 are drawn twice as large as the rest.
        /// </summary>
        private BoxView[] tickMarks = new BoxView[11];
        /// <summary>
        /// Constructor
        /// </summary>
        public CircleButton()
        {
            InitializeComponent();

            imgBtn.Source = ImageSource.FromResource("BBoost.Images.ace629be3061b5d65feca5b655ec3873-4.png");
            gFrame.Touch += GFrame_Touch;

            for (int i = 0; i < tickMarks.Length; i++)
            {
                tickMarks[i] = new BoxView()
                {
                    Color = Color.FromHex("Efffff"),
                    InputTransparent = true,
                };
                al.Children.Add(tickMarks[i]);
            }

            al.SizeChanged += Al_SizeChanged;
            // Percent on this control drives the image's Rotation, converted to degrees by the
            // converter.
            Binding bind = new Binding("Percent", mode: BindingMode.TwoWay, converter: new PercentToAngleConverter(), source: this);
            imgBtn.SetBinding(RotationProperty, bind);
        }

        /// <summary>
        /// when al size change in xaml resizing the all objects for better view
        /// </summary>
        /// <param name="sender">Object that called the event</param>
        /// <param name="e">EventArgs</param>
        private async void Al_SizeChanged(object sender, EventArgs e)
        {
            try
            {
                AbsoluteLayout.SetLayoutBounds(lbl,
                    new Rectangle(0, -24, 200, 200));

                Point center = new Point(al.Width / 2.0, al.Height / 2.0);
                // Arc radius is 49% of the shorter side, e.g. a 300 by 400 layout gives 147.
                double dim = 0.49 * Math.Min(al.Width, al.Height);

                double imgDim = dim * 0.2;

                // The image is inset by half of imgDim on each side, e.g. 14.7 when dim is 147.
                Rectangle rect = new Rectangle(imgDim / 2.0, imgDim / 2.0, al.Width - imgDim, al.Height - imgDim);
                AbsoluteLayout.SetLayoutBounds(imgBtn, rect);

                for (int i = 0; i < tickMarks.Length; i++)
                {
                    double tickDim = dim / (i % 5 == 0 ? 12 : 24.0);
                    // Radians with 0 pointing up and positive values clockwise: i = 0 gives -2.32
                    // (about -133 degrees) and i = 10 gives about 2.28 (about 130 degrees), so the
                    // marks span roughly 263 degrees with a gap at the bottom.
                    double angle = i * 2 * Math.PI / tickMarks.Length * 0.805d - 2.32d;
                    double x = center.X + dim * Math.Sin(angle) - (tickDim / 2.0);
                    // Screen y grows downward, so cos is subtracted; half of tickDim is taken off
                    // so each mark is centred on the arc.
                    double y = center.Y - dim * Math.Cos(angle) - tickDim / 2.0;
                    AbsoluteLayout.SetLayoutBounds(tickMarks[i],
                        new Rectangle(x, y, tickDim, tickDim));
                    // Converts the angle to degrees so each mark lies along its radius.
                    tickMarks[i].Rotation = 180 * angle / Math.PI;
                }

            }
            catch (Exception ex)
            {
                // The flag is set before the info page is pushed, and the process is killed only
                // after a five-second delay.
                App.bClose = true;
                await Navigation.PushModalAsync(new PageInfo());
                Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);
                await Task.Delay(5000);
                System.Diagnostics.Process.GetCurrentProcess().Kill();
            }
        }
        /// <summary>
        /// Catch Gesture Touch and redirect it to outside
        /// </summary>
        /// <param name="sender">Object that called the event</param>
        /// <param name="e">GestureTouchEventArgs</param>
        private void GFrame_Touch(object sender, EventArgs e)
        {
            if (e is GestureTouchEventArgs gt)
            {

                // To push it 48 degree down
                double angl = gt.Angle + 48;
                // To make a 360 degree circle for the rotation
                if (angl > 360)
                {
                    // Wraps past a full turn, e.g. a touch at 330 becomes 378 and then 18.
                    angl -= 360;
                }
                // make sure it is between 0 - 272 degree
                if (angl < 0 || angl > 272) return;

                try
                {
                    // Sets the rotation directly; any exception raised here is swallowed.
                    imgBtn.Rotation = angl;
                }
                catch { }
            }
        }

        /// <summary>
        /// Property to enable button
        /// </summary>
        public bool IsEnabled
        {
            // Setter only; a disabled knob shows its image at half opacity.
            set
            {
                base.IsEnabled = value;
                imgBtn.Opacity = value ? 1d : 0.5d;
            }
        }
    }

    /// <summary>
    /// Event args carrying the touch angle
    /// </summary>
    public class GestureTouchEventArgs : EventArgs
    {
        /// <summary>
        /// Touch angle in degrees, read by GFrame_Touch.
        /// </summary>
        public double Angle { get; set; }
    }
}
