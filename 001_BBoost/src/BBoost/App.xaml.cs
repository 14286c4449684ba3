using TakePictTest.Tools;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BBoost
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class App : Application
    {
        /// <summary>
        /// Set when the app is about to close; no advert is shown while it is true.
        /// </summary>
        public static bool bClose = false;

        public App()
        {
            InitializeComponent();
            MainPage = new MainPage();
        }

        protected override void OnStart()
        {
            new CReports("BBoost", "00000000-0000-0000-0000-000000000000").OnStart();
        }
    }
}
