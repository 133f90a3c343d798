/*
 * Reads up to two command-line arguments at startup, storing the first as the input file and the
 * second as the output path, before the normal application startup runs.
 */
using System.Windows;

namespace PDFMinimizer
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        public string Param_File
        {
            get;
            set;
        }

        public string Param_Output
        {
            get;
            set;
        }

        protected override void OnStartup(StartupEventArgs e)
        {
            // Both values start as empty strings, not null, so a missing argument reads as "".
            // Arguments past the second are ignored.
            Param_File = "";
            Param_Output = "";

            if(e.Args.Length > 0)
            {
                Param_File = e.Args[0];
            }

            if (e.Args.Length > 1)
            {
                Param_Output = e.Args[1];
            }

            base.OnStartup(e);
        }
    }
}
