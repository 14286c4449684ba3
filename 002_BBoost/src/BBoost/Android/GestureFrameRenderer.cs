/*
 * Renders GestureFrame on Android. Each touch is turned into an angle around the frame's center,
 * passed to the element's OnTouch, then fed to a GestureDetector whose listener keeps the default
 * behaviour. The frame's screen position and center, cached in OnSizeChanged, let HandleTouch work
 * from the event's raw screen coordinates. The remaining handlers forward to the matching
 * GestureFrame methods.
 */
using Android.Content;
using Android.Views;
using BBoost.MyControls;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Application = Android.App.Application;
using View = Xamarin.Forms.View;

[assembly: ExportRenderer(typeof(GestureFrame), typeof(BBoost.Android.GestureFrameRenderer))]
namespace BBoost.Android
{
	public class GestureFrameRenderer : FrameRenderer
    {
		private readonly CustomGestureListener _listener;
		private readonly GestureDetector _detector;

		public GestureFrameRenderer(Context context) : base(context)
		{
			_listener = new CustomGestureListener();
			_detector = new GestureDetector(context, _listener);
		}

		protected override void OnElementChanged(ElementChangedEventArgs<Frame> e)
		{
			base.OnElementChanged(e);
			// Unhooks the touch handler when the element is removed, and hooks it when an element
			// is first attached.
			if (e.NewElement == null)
			{
				Touch -= HandleTouch;
			}

			if (e.OldElement == null)
			{
				Touch += HandleTouch;
			}

		}

		private void _listener_OnXLongPress(object sender, EventArgs e)
		{
			// An argument of another type throws InvalidCastException before the element is
			// notified.
			_ = (GestureEventArgs)e;
			((GestureFrame)Element).OnXLongPress();
		}

		private void _listener_OnXDoubleTap(object sender, EventArgs e)
		{
			_ = (GestureEventArgs)e;
			((GestureFrame)Element).OnXDoubleTap();
		}

		Point center;
		Rectangle frameRect;
		private void HandleTouch(object sender, TouchEventArgs e)
		{
			// Raw coordinates are relative to the screen, and subtracting the frame's screen
			// position makes them relative to the frame. Until OnSizeChanged runs, both fields are
			// zero.
			var xTouch = e.Event.RawX - frameRect.X;
			var yTouch = e.Event.RawY - frameRect.Y;

			var xDistance = xTouch - center.X;
			var yDistance = yTouch - center.Y;
			// A zero vertical distance is treated as -90 degrees right of the center and 90
			// elsewhere, avoiding division by zero in Atan.
			var angle = (yDistance == 0 ? (xDistance > 0 ? -1 : 1) * Math.PI / 2 : Math.Atan(xDistance / yDistance)) * (180 / Math.PI);
			// Maps the angle to 0 to 360, clockwise from the left of center: left is 0, above is
			// 90, right is 180 and below is 270. A touch 50 right and 50 above gives Atan(-1) =
			// -45, so 90 + 45 = 135.
			angle = yDistance > 0 ? 270 - angle : 90 - angle;

			((GestureFrame)Element).OnTouch(new GestureTouchEventArgs() { Angle = angle });

			



			_detector.OnTouchEvent(e.Event);
		}

		protected override void OnSizeChanged(int w, int h, int oldw, int oldh)
		{
			int[] location = new int[2];
			// The screen position is read only here, when the size changes.
			GetLocationOnScreen(location);


			frameRect = new Rectangle(location[0], location[1], w, h);
			center = new Point(w / 2, h / 2);
            base.OnSizeChanged(w, h, oldw, oldh);
		}

		private void HandleGenericMotion(object sender, GenericMotionEventArgs e)
		{
			_detector.OnTouchEvent(e.Event);
		}

		private void HandleOnSwipeLeft(object sender, EventArgs e)
		{
			((GestureFrame)Element).OnSwipeLeft();
		}

		private void HandleOnSwipeRight(object sender, EventArgs e)
		{
			((GestureFrame)Element).OnSwipeRight();
		}

		private void HandleOnSwipeTop(object sender, EventArgs e)
		{
			((GestureFrame)Element).OnSwipeTop();
		}

		private void HandleOnSwipeDown(object sender, EventArgs e)
		{
			((GestureFrame)Element).OnSwipeDown();
		}


	}
}
