/*
 * Event arguments that hold the Android MotionEvent of a gesture, assigned after construction.
 */
using Android.Views;
using System;

namespace BBoost.Android
{
    public class GestureEventArgs : EventArgs
    {
        public MotionEvent MotionEvent { get; set; }
    }
}
