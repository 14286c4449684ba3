/*
 * Shows a fixed apology page telling the user the device lacks what the app needs, by filling two
 * labels after XAML initialization.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BBoost
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PageInfo : ContentPage
    {
        public PageInfo()
        {
            InitializeComponent();
            l1.Text = $"We are really sorry.";
            l2.Text = $"We have tried all the options, but your device does not cover the minimum requirements to work with our application.";

        }
    }
}
