/*
 * Code-behind for a MetroWindow registration dialog with two handlers. One opens an external web
 * page chosen by the culture language. The other closes the dialog with a true result when OK is
 * clicked.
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
    /// Interaktionslogik für Registrierung.xaml
    /// </summary>
    public partial class Registrierung : MahApps.Metro.Controls.MetroWindow
    {
        public Registrierung()
        {
            InitializeComponent();
        }

        #region Eventhandler zum Aufruf eines externen Programs
        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // The link's own e.Uri is ignored. Cultures whose two-letter language is "de" open the
            // first page, and every other culture opens the second.
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;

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

        #region On Button OK
        /// <summary>
        /// When the window is shown with ShowDialog, setting DialogResult closes it and makes
        /// ShowDialog return true. If the window was shown with Show, WPF throws an
        /// InvalidOperationException instead.
        /// </summary>
        private void Btn_DialogOk_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
        #endregion
    }
}
