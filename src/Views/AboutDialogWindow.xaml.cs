/*
 * Fills the about box with the product name, the executing assembly's version and the licensee
 * read from the CustomerName app setting. The customer info button opens a modal child dialog
 * owned by this window. While that dialog is open, each CustomerInfoModifiedEvent it raises
 * rereads the setting, so the licensee line updates in place.
 */
using System;
using System.Configuration;
using System.Reflection;
using System.Windows;

using Dravitec.Helpers;

namespace Dravitec.Views
{
    /// <summary>
    /// Interaction logic for AboutDialogWindow.xaml
    /// </summary>
    public partial class AboutDialogWindow : Window
    {
        public AboutDialogWindow()
        {
            try
            {
                InitializeComponent();

                this.ProductNameTextBlock.Text = System.Windows.Forms.Application.ProductName;
                this.VersionTextBlock.Text = "Version " + Assembly.GetExecutingAssembly().GetName().Version.ToString();
                this.SetCustomerName();
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
        }

        private void SetCustomerName()
        {
            // A missing key makes Get return null, which concatenates as empty and leaves just
            // "Licensed to: ".
            this.CustomerNameTextBlock.Text = "Licensed to: " + ConfigurationManager.AppSettings.Get("CustomerName");
        }

        private void ChildWindow_CustomerInfoModifiedEvent(object sender, EventArgs e)
        {
            try
            {
                this.SetCustomerName();
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
        }

        private void CustomerInfoButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                CustomerInfoDialogWindow customerInfo = new CustomerInfoDialogWindow();
                // Subscribed before ShowDialog, which blocks until the dialog closes, so changes
                // made inside the dialog reach this window.
                customerInfo.CustomerInfoModifiedEvent += this.ChildWindow_CustomerInfoModifiedEvent;
                customerInfo.Owner = this;
                customerInfo.ShowDialog();
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndShowException(ex,
                    ExceptionHelper.ExceptionClass.Warn,
                    "Error Occurred",
                    "Inputs invalid, please check and retry.",
                    MessageBoxButton.OK,
                    MessageBoxImage.Exclamation);
            }
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
