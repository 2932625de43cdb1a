/*
 * Shows a window that hides instead of closing, so the same instance can be shown again after the
 * user dismisses it. While it is being constructed, it reads a culture name from the Setup
 * registry subkey and stores "en-US" there when none is found. It then copies that name into
 * ParserFile.Culture. Finally it merges the matching string-resource dictionary into the window's
 * resources, so the XAML's localized strings resolve for that language.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace SelsaVan
{
	/// <summary>
	/// Interaction logic for PanelAboutDriveCM.xaml
	/// </summary>
	public partial class PanelAboutDriveCM : Window
	{
        private string sCulture = "";

        public PanelAboutDriveCM()
		{
			this.InitializeComponent();

            SetLanguage();
            // Closing is handled so that the close button keeps the window object alive rather
            // than destroying it.
            this.Closing += new System.ComponentModel.CancelEventHandler(Window_Closing);
		}

        private void Window_Closing(Object sender, System.ComponentModel.CancelEventArgs e)
        {
            Hide();
            // Cancelling the close after hiding keeps this window reusable; without it, a later
            // Show on the same instance would fail.
            e.Cancel = true;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Hide();
        }

        #region Language
        private void SetLanguageDictionary()
        {
            ResourceDictionary dict = new ResourceDictionary();
            // Any culture other than ko-KR or zh-CN, including an empty string, loads the base
            // StringResources dictionary.
            switch (ParserFile.Culture)
            {
                case "ko-KR":
                    dict.Source = new Uri(@"..\Resources\StringResource.ko-KR.xaml", UriKind.Relative);
                    break;
                case "zh-CN":
                    dict.Source = new Uri(@"..\Resources\StringResource.zh-CN.xaml", UriKind.Relative);
                    break;
                // we default to en-US
                case "en-US":
                default:
                    dict.Source = new Uri(@"..\Resources\StringResources.xaml", UriKind.Relative);
                    break;
            }

            this.Resources.MergedDictionaries.Add(dict);
        }

        private void SetLanguage()
        {
            global::Utility.ModifyRegistry.ModifyRegistry myRegistry = new global::Utility.ModifyRegistry.ModifyRegistry();
            // Appending Setup makes the following Read and Write address that child key instead of
            // the default subkey.
            myRegistry.SubKey += "\\Setup";
            sCulture = myRegistry.Read("Culture");

            // A null read means the value is absent, so the default is written back and later
            // starts find it.
            if (sCulture == null)
            {
                sCulture = "en-US";
                myRegistry.Write("Culture", sCulture);
            }

            ParserFile.Culture = sCulture;

            SetLanguageDictionary();
        }
        #endregion
    }
}
