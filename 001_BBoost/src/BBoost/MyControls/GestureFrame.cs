using System;
using Xamarin.Forms;

namespace BBoost.MyControls
{
    /// <summary>
    /// A Frame whose platform renderer reports touches and gestures through these methods; each
    /// raises the event of its own name.
    /// </summary>
    public class GestureFrame : Frame
    {
        public event EventHandler Touch;
        public event EventHandler XLongPress;
        public event EventHandler XDoubleTap;
        public event EventHandler SwipeLeft;
        public event EventHandler SwipeRight;
        public event EventHandler SwipeTop;
        public event EventHandler SwipeDown;

        public void OnTouch(GestureTouchEventArgs e) => Touch?.Invoke(this, e);

        public void OnXLongPress() => XLongPress?.Invoke(this, EventArgs.Empty);

        public void OnXDoubleTap() => XDoubleTap?.Invoke(this, EventArgs.Empty);

        public void OnSwipeLeft() => SwipeLeft?.Invoke(this, EventArgs.Empty);

        public void OnSwipeRight() => SwipeRight?.Invoke(this, EventArgs.Empty);

        public void OnSwipeTop() => SwipeTop?.Invoke(this, EventArgs.Empty);

        public void OnSwipeDown() => SwipeDown?.Invoke(this, EventArgs.Empty);
    }
}
