/*
 * Code-behind for a small about window that the user drags by a designated area and closes with a
 * button that turns red while hovered; links in it open in the system's default handler.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Navigation;

namespace SkyLink
{
    public partial class AboutBox : Window
    {
        public AboutBox()
        {
            InitializeComponent();
           
        }
        
        private void DraggableArea_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove is only valid while the left button is down, so the check guards against an
            // InvalidOperationException.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                DragMove();
            }
        }

        private void CloseButtonClick(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void CloseButton_MouseEnter(object sender, RoutedEventArgs e)
        {
            if (sender is Button button)
            {
                button.Background = Brushes.Red;
            }
        }

        private void CloseButton_MouseLeave(object sender, RoutedEventArgs e)
        {
            if (sender is Button button)
            {
                button.Background = Brushes.Transparent;
            }
        }
        
        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // UseShellExecute lets the shell pick the default browser for the link's absolute URI;
            // Handled stops WPF from also navigating.
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo
            {
                FileName = e.Uri.AbsoluteUri,
                UseShellExecute = true
            });
            e.Handled = true;
        }
    }
}
