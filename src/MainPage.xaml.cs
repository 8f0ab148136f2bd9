/*
 * Main game page whose bindings all target the single shared App.ViewModel, created on first use.
 */
using Microsoft.Phone.Controls;
using BingoOnTheGo.ViewModels;
using System.Windows;

namespace BingoOnTheGo
{
    public partial class MainPage : PhoneApplicationPage
    {
        // Constructor
        public MainPage()
        {
            InitializeComponent();
            DataContext = App.ViewModel;
        }
    }
}
