/*
 * Gesture listener that overrides nothing, so every gesture gets SimpleOnGestureListener's default
 * handling.
 */
using Android.Views;

namespace BBoost.Android
{
	public class CustomGestureListener : GestureDetector.SimpleOnGestureListener
	{

		#region Constructor

		public CustomGestureListener()
		{
		}


        #endregion

    }
}
