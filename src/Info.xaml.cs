/*
 * Code-behind for a MetroWindow info dialog whose hyperlink handler opens one of two external web
 * pages, choosing between them by the current thread's culture language.
 */
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Navigation;

namespace PDFMinimizer
{
    /// <summary>
    /// Interaktionslogik für Info.xaml
    /// </summary>
    public partial class Info : MahApps.Metro.Controls.MetroWindow
    {
        public Info()
        {
            InitializeComponent();
        }

        #region Eventhandler zum Aufruf eines externen Programs        
        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // The target comes from the culture, not from e.Uri. Any German culture (de-DE, de-AT
            // or de-CH all give "de") selects the first page, and every other language selects the
            // second.
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;

            // Only Hyperlink senders open a page; any other sender returns without starting a
            // process.
            if (!(sender is Hyperlink))
            {
                return;
            }

            if (culture.TwoLetterISOLanguageName == "de")
            {
                _ = Process.Start("https://publisher.example/");
            }
            else
            {
                _ = Process.Start("https://publisher-international.example/");
            }
        }
        #endregion
    }
}
