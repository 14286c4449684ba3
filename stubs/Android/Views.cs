// Stand-in for Android.Views, Android.Widget, Android.Graphics and Android.Util: views with their
// size, place on screen and touch events, the seek bar's drawables, drawables and bitmaps by
// resource id, and the screen's density.
using System;
using Android.Content;
using Android.Content.Res;
using Android.Graphics.Drawables;

namespace Android
{
    public static partial class Resource
    {
    }
}

namespace Android.Views
{
    public class MotionEvent : Java.Lang.Object
    {
        public MotionEvent(float rawX, float rawY)
        {
            RawX = rawX;
            RawY = rawY;
        }

        public float RawX { get; }
        public float RawY { get; }
    }

    public class View : Java.Lang.Object
    {
        int left, top, width, height;

        public View(Context context)
        {
            Context = context;
        }

        public Context Context { get; }

        public event EventHandler<TouchEventArgs> Touch;

        public class TouchEventArgs : EventArgs
        {
            public TouchEventArgs(MotionEvent e)
            {
                Event = e;
            }

            public MotionEvent Event { get; }
        }

        public class GenericMotionEventArgs : EventArgs
        {
            public MotionEvent Event { get; set; }
        }

        /// <summary>
        /// Places the view on the screen, in pixels; a new size is reported to OnSizeChanged.
        /// </summary>
        public void Layout(int l, int t, int r, int b)
        {
            int oldw = width, oldh = height;
            left = l;
            top = t;
            width = r - l;
            height = b - t;
            if (width != oldw || height != oldh)
            {
                OnSizeChanged(width, height, oldw, oldh);
            }
        }

        protected virtual void OnSizeChanged(int w, int h, int oldw, int oldh)
        {
        }

        public void GetLocationOnScreen(int[] location)
        {
            // Gives the position from the last Layout call as it stands, with no parent or window
            // offsets added as on a phone.
            location[0] = left;
            location[1] = top;
        }

        public void DispatchTouchEvent(MotionEvent e)
        {
            // Only raises the Touch event, with no return value and no handling by the view
            // itself.
            Touch?.Invoke(this, new TouchEventArgs(e));
        }
    }

    public class GestureDetector : Java.Lang.Object
    {
        public interface IOnGestureListener
        {
        }

        public class SimpleOnGestureListener : Java.Lang.Object, IOnGestureListener
        {
        }

        public GestureDetector(Context context, IOnGestureListener listener)
        {
        }

        /// <summary>
        /// A single touch makes no gesture that a listener would hear of.
        /// </summary>
        public bool OnTouchEvent(MotionEvent e) => false;
    }
}

namespace Android.Widget
{
    public class ProgressBar : Views.View
    {
        public ProgressBar(Context context) : base(context)
        {
        }

        public Drawable ProgressDrawable { get; set; }
    }

    public class AbsSeekBar : ProgressBar
    {
        public AbsSeekBar(Context context) : base(context)
        {
        }

        public Drawable Thumb { get; private set; }

        public void SetThumb(Drawable thumb)
        {
            Thumb = thumb;
        }
    }

    public class SeekBar : AbsSeekBar
    {
        public SeekBar(Context context) : base(context)
        {
        }
    }
}

namespace Android.Graphics
{
    public struct Color
    {
    }

    public class Bitmap : Java.Lang.Object
    {
    }

    public static class BitmapFactory
    {
        /// <summary>
        /// An id that is not among the app's drawables is refused, as on the phone.
        /// </summary>
        public static Bitmap DecodeResource(Resources res, int id)
        {
            res.GetDrawable(id);
            return new Bitmap();
        }
    }
}

namespace Android.Graphics.Drawables
{
    public class Drawable : Java.Lang.Object
    {
        public Drawable(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }
}

namespace Android.Util
{
    public enum ComplexUnitType
    {
        Dip = 1,
    }

    public class DisplayMetrics : Java.Lang.Object
    {
        /// <summary>
        /// A fixed density of 2 on a 720 by 1280 pixel screen, where a phone reports its own
        /// values.
        /// </summary>
        public float Density { get; } = 2f;
        public int WidthPixels { get; } = 720;
        public int HeightPixels { get; } = 1280;
    }

    public static class TypedValue
    {
        public static float ApplyDimension(ComplexUnitType unit, float value, DisplayMetrics metrics)
        {
            return unit == ComplexUnitType.Dip ? value * metrics.Density : value;
        }
    }
}
