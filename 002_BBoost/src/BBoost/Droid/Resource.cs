#pragma warning disable 1591

namespace BBoost.Droid {
	
	
	public partial class Resource {
		public partial class Drawable {
			
			// aapt resource value: 0x7f080000
			public const int Btn1 = 2131230720;
			
			// aapt resource value: 0x7f080001
			public const int ic_help_outline_light_blue_500_48dp = 2131230721;
			
			// aapt resource value: 0x7f080002
			public const int ic_notifications_active_black_24dp = 2131230722;
			
			// aapt resource value: 0x7f080003
			public const int ic_notifications_black_24dp = 2131230723;
			
			// aapt resource value: 0x7f080004
			public const int ic_notifications_paused_black_24dp = 2131230724;
			
			// aapt resource value: 0x7f080005
			public const int ico_stextk = 2131230725;
			
			// aapt resource value: 0x7f080006
			public const int icon350 = 2131230726;
			
			// aapt resource value: 0x7f080007
			public const int issue = 2131230727;
			
			// aapt resource value: 0x7f080008
			public const int sl_2 = 2131230728;
			
			static Drawable() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable() {
			}
		}
		
		public partial class Styleable {
			
			/// <summary>
			/// The private constructor keeps this nested class from being instantiated; it only
			/// groups constants.
			/// </summary>
			private Styleable() {
			}
		}
		
		public partial class Style {
			
			// aapt resource value: 0x7f0f0000
			public const int MainTheme = 2131689472;
			
			// aapt resource value: 0x7f0f0001
			public const int splashscreen = 2131689473;
			
			static Style() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Style() {
			}
		}
		
		public partial class Xml {
			
			// aapt resource value: 0x7f100000
			public const int image_share_filepaths = 2131755008;
			
			// aapt resource value: 0x7f100001
			public const int standalone_badge = 2131755009;
			
			// aapt resource value: 0x7f100002
			public const int standalone_badge_gravity_bottom_end = 2131755010;
			
			// aapt resource value: 0x7f100003
			public const int standalone_badge_gravity_bottom_start = 2131755011;
			
			// aapt resource value: 0x7f100004
			public const int standalone_badge_gravity_top_start = 2131755012;
			
			// aapt resource value: 0x7f100005
			public const int standalone_badge_offset = 2131755013;
			
			// aapt resource value: 0x7f100006
			public const int xamarin_essentials_fileprovider_file_paths = 2131755014;
			
			/// <summary>
			/// Runs before the first read of any Xml id. The ids are refreshed here so that library
			/// resource ids match the values the app was packaged with.
			/// </summary>
			static Xml() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Xml() {
			}
		}
	}
}
#pragma warning restore 1591
