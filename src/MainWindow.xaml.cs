/*
 * Runs the main window of a WPF tool that compresses PDF files with Syncfusion. The constructor
 * loads settings from config.xml under the local application data folder into Konfigurationsdaten,
 * copies them into the toggles and sliders, and checks any stored registration. Files reach
 * LB_Dateiliste from the start parameter, drag and drop or the open dialog, and selecting one
 * previews it. BTN_Verarbeitung_Click first checks the trial period, then compresses each listed
 * file into memory to total the sizes and saves it to a chosen folder. On close, the registration
 * fields are encrypted in place and the whole Konfigurationsdaten object is written back as XML.
 */
using System;
using System.IO;

using System.Windows;
using System.Windows.Input;

using System.Windows.Media.Animation;
using System.Windows.Threading;

using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;

using Syncfusion.Pdf;
using Syncfusion.Pdf.Parsing;
using Syncfusion.Windows.PdfViewer;
using Syncfusion.Licensing;
using System.Xml.Serialization;
using System.Text;
using System.Security.Cryptography;
using System.ComponentModel;


namespace PDFMinimizer
{
    public partial class MainWindow : MetroWindow
    {

        #region Konfiguration

        /// <summary>
        /// Chooses German or English for every dialog, filter and status text. The constructor sets
        /// it once from the thread culture, before any text is shown.
        /// </summary>
        private bool LANG_DE = true;

        /// <summary>
        /// The folder holds both config.xml and Exception.txt. GlobalExceptionHandler builds its
        /// path from it, so the constructor sets it right after hooking the handler.
        /// </summary>
        private string MyLocalAppData;
        private string Konfigurationsdatei;
        /// <summary>
        /// Settings shared by every handler in this window. While the window is open, the
        /// registration fields hold plain text. MetroWindow_Closed turns them into Base64
        /// ciphertext just before writing them.
        /// </summary>
        private Config_Data Konfigurationsdaten;

        /// <summary>
        /// Third group of the expected registration number in both registration checks.
        /// </summary>
        int PrgID = 4473;
        /// <summary>
        /// True means unregistered. The registration checks set it to false on a match, and the
        /// constructor uses it to decide whether to hide BTN_Registrierung.
        /// </summary>
        bool SHARE = true;

        #endregion
        #region Init

        

        public MainWindow()
        {
            // With this mode the application exits when this window closes, even if other windows
            // are still open.
            Application.Current.ShutdownMode = ShutdownMode.OnMainWindowClose;

            // Registration happens before InitializeComponent, which creates the Syncfusion viewer
            // control from XAML.
            SyncfusionLicenseProvider.RegisterLicense("YOUR-SYNCFUSION-LICENSE-KEY");

            // Handle non-UI thread exceptions
            AppDomain.CurrentDomain.UnhandledException +=
                         new UnhandledExceptionEventHandler(GlobalExceptionHandler);

            #region Konfigurationsdatei


            // The path is built by plain string concatenation with backslashes, so it assumes
            // Windows path separators.
            MyLocalAppData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\Example Vendor\\PDF Minimizer";

            Konfigurationsdatei = MyLocalAppData + "\\config.xml";
            // A failure to create the folder is swallowed. LadeKonfiguration then cannot open
            // config.xml and falls back to its defaults.
            if (!Directory.Exists(MyLocalAppData)) {
                try
                {
                    Directory.CreateDirectory(MyLocalAppData);
                }
                catch (Exception)
                {
                }
            }
            // A fresh object carries the field-initialiser defaults. Its folder and registration
            // strings stay null until LadeKonfiguration assigns them.
            Konfigurationsdaten = new Config_Data();

            #endregion

            // InitializeComponent must run before the TS_ and SL_ controls below are touched,
            // because it creates them.
            InitializeComponent();


            // Any culture other than German, including invariant, switches all texts to English.
            if (System.Threading.Thread.CurrentThread.CurrentCulture.TwoLetterISOLanguageName != "de")
            {
                LANG_DE = false;
            }


            // LadeKonfiguration must finish before the controls are filled, or they would show the
            // initialiser defaults instead of the saved values.
            LadeKonfiguration();

            TS_Font.IsOn = Konfigurationsdaten.Fonts;
            TS_Meta.IsOn = Konfigurationsdaten.Meta;
            TS_Page.IsOn = Konfigurationsdaten.Page;
            // The PDF slider value later selects one of six compression levels, 0 to 5. The image
            // slider value is subtracted from 100 to get the image quality.
            SL_PDFKomprimierung.Value = Konfigurationsdaten.Pdf;
            SL_BildKomprimierung.Value = Konfigurationsdaten.Image;


            // Appends a fixed suffix to the title from the XAML.
            Hauptfenster.Title = Hauptfenster.Title+".d";

            #region Regnummer Prüfung
            string RegNumber;
            // The check runs only when all five fields are non-empty, and null counts as empty.
            // The same algorithm appears in BTN_Registrierung_Click, so a change to it must be
            // made in both places.
            if (!string.IsNullOrEmpty(Konfigurationsdaten.RegName) && !string.IsNullOrEmpty(Konfigurationsdaten.RegNR1) && !string.IsNullOrEmpty(Konfigurationsdaten.RegNR2) && !string.IsNullOrEmpty(Konfigurationsdaten.RegNR3) && !string.IsNullOrEmpty(Konfigurationsdaten.RegNR4))
            {
                int cw = 0, cw2 = 0, offset = 0;
                // The first statement already converts both RegNR3 and RegNR4. If either is not an
                // integer, it throws before any assignment, so cw, cw2 and offset all stay 0.
                try
                {
                    cw = Convert.ToInt32(Konfigurationsdaten.RegNR3) * 3 + Convert.ToInt32(Konfigurationsdaten.RegNR4) * 2;
                    cw2 = Convert.ToInt32(Konfigurationsdaten.RegNR4) * 3 + Convert.ToInt32(Konfigurationsdaten.RegNR3) * 2;
                    offset = Convert.ToInt32(Konfigurationsdaten.RegNR4);
                }
                catch
                {

                }

                // Each character code of the name adds to both sums, with truncating integer
                // division. For 'A' (65), cw gains 4 + 216 + 2*offset and cw2 gains 5 + 162 +
                // 3*offset.
                for (int pos = 0; pos < Konfigurationsdaten.RegName.Length; pos++)
                {
                    Int32 Zeichen = Konfigurationsdaten.RegName[pos];
                    cw = cw + 4 + Zeichen * 10 / 3 + offset * 2;
                    cw2 = cw2 + 5 + Zeichen * 5 / 2 + offset * 3;
                }
                // These four loops force both checksums into the range 1000 to 9999, so each
                // always prints as four digits. For example, 23456 becomes 3456 and 250 becomes
                // 1250.
                while (cw > 9999)
                {
                    cw = cw - 10000;
                }
                while (cw2 > 9999)
                {
                    cw2 = cw2 - 10000;
                }

                while (cw < 1000)
                {
                    cw = cw + 1000;
                }
                while (cw2 < 1000)
                {
                    cw2 = cw2 + 1000;
                }

                // The expected number is compared with the entered groups as text, not as numbers.
                // For example, RegNR4 "07" gives offset 7, which prints as "7", so "07" never
                // matches.
                RegNumber = cw.ToString() + "-" + cw2.ToString() + "-" + PrgID.ToString() + "-" + offset.ToString();
                string kommt = Konfigurationsdaten.RegNR1 + "-" + Konfigurationsdaten.RegNR2 + "-" + Konfigurationsdaten.RegNR3 + "-" + Konfigurationsdaten.RegNR4;
                if (RegNumber == kommt)
                {
                    SHARE = false;
                }
                else
                {
                    // A mismatch clears all five fields. An empty registration is therefore saved
                    // on close, and the old entry is gone at the next start.
                    Konfigurationsdaten.RegName = "";
                    Konfigurationsdaten.RegNR1 = "";
                    Konfigurationsdaten.RegNR2 = "";
                    Konfigurationsdaten.RegNR3 = "";
                    Konfigurationsdaten.RegNR4 = "";
                    SHARE = true;
                }

            }
            else
            {
                // Incomplete data is cleared the same way, so any null left by LadeKonfiguration
                // becomes an empty string before the window is used.
                Konfigurationsdaten.RegName = "";
                Konfigurationsdaten.RegNR1 = "";
                Konfigurationsdaten.RegNR2 = "";
                Konfigurationsdaten.RegNR3 = "";
                Konfigurationsdaten.RegNR4 = "";
                SHARE = true;
            }

            SHARE = true;

            if (!SHARE)
            {
                BTN_Registrierung.Visibility = System.Windows.Visibility.Hidden;
            }
            #endregion

          

            // Param_File comes from the App instance. Only a value other than the empty string is
            // added to the list.
            string Param_File = (Application.Current as App).Param_File;

            if (Param_File != "")
            {
                // Adding an item does not select it, so the viewer shows nothing until the user
                // selects a file.
                LB_Dateiliste.Items.Add(Param_File);
            }
        }

        /// <summary>
        /// Receives exceptions that reach the AppDomain from any thread, as wired in the
        /// constructor. It is not limited to the UI dispatcher.
        /// </summary>
        private void GlobalExceptionHandler(object sender, UnhandledExceptionEventArgs args)
        {

            Exception e = (Exception)args.ExceptionObject;
            Console.WriteLine("GlobalException : " + e.Message);


            #region Exception
            // Each exception overwrites Exception.txt, so only the most recent one is kept.
            File.WriteAllText(MyLocalAppData + "\\Exception.txt", e.ToString());

            // Copying to the clipboard and showing the message happen only when the runtime
            // reports that the process is terminating. A non-terminating exception is only logged
            // to the console and the file.
            if (args.IsTerminating)
            {

                Clipboard.SetText(e.ToString());

                if (LANG_DE)
                {
                    System.Windows.MessageBox.Show("Das Programm muss nach einem Fehler leider beendet werden. Wir würden uns sehr freuen, wenn Sie sich mit folgender Fehlermeldung an info@vendor.example wenden würden: \n\n\n" + e.Message + "\n\n\nEine erweiterte Fehlermeldung wurde bereits in die Zwischenablage kopiert und kann über 'Einfügen' in Ihrem E-Mail-Programm eingefügt werden.", "Fehler :-(");
                }
                else
                {
                    System.Windows.MessageBox.Show("Sorry, the program must be terminated after an error. We would appreciate if you contact info@vendor.example with the following error message: \n\n\n" + e.Message + "\n\n\nAn extended error message has already been copied to the clipboard and can be pasted via 'Paste' in your email program.", "Error :-(");
                }
            }

            #endregion
        }


        #endregion
        #region EventHandler

        /// <summary>
        /// Accepts only file-drop data. Other dragged content returns early and adds nothing.
        /// </summary>
        private void Window_Drop(object sender, DragEventArgs e)
        {
            string[] files = null;

            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                files = e.Data.GetData(DataFormats.FileDrop, true) as string[];
            }

            if (files == null)
            {
                return;
            }

            foreach (var file in files)
            {
                // The extension test ignores case, so ".PDF" is also accepted. A name without an
                // extension gives "" and is skipped. The same path can be added more than once.
                if (System.IO.Path.GetExtension(file).ToLower() == ".pdf")
                {
                    LB_Dateiliste.Items.Add(file);
                }
            }
        }



        /// <summary>
        /// Konfigurationsdaten laden
        /// </summary>
        private void LadeKonfiguration()
        {
            // Values are copied one by one into the existing Konfigurationsdaten instead of
            // replacing the object. A property absent from the XML therefore keeps the initialiser
            // value of the deserialized copy.
            try
            {
                XmlSerializer ser = new XmlSerializer(typeof(Config_Data));

                using (StreamReader reader = new StreamReader(Konfigurationsdatei))
                {
                    // Defaults for fields missing from the XML come from the Config_Data field
                    // initialisers. If the file is missing, invalid XML or an unknown type, an
                    // exception is thrown and the catch block restores all the defaults.
                    Config_Data dummy = ser.Deserialize(reader) as Config_Data;

                    // Only non-empty stored fields are decrypted. An empty one leaves the
                    // in-memory field null. Invalid Base64 or a failed decryption throws, and the
                    // catch then resets every setting, not only the registration.
                    if (!String.IsNullOrEmpty(dummy.RegName))
                    {
                        Konfigurationsdaten.RegName = Encryption.DecryptString(dummy.RegName, "PDFMinimizer");
                    }
                    if (!String.IsNullOrEmpty(dummy.RegNR1))
                    {
                        Konfigurationsdaten.RegNR1 = Encryption.DecryptString(dummy.RegNR1, "PDFMinimizer");
                    }
                    if (!String.IsNullOrEmpty(dummy.RegNR2))
                    {
                        Konfigurationsdaten.RegNR2 = Encryption.DecryptString(dummy.RegNR2, "PDFMinimizer");
                    }
                    if (!String.IsNullOrEmpty(dummy.RegNR3))
                    {
                        Konfigurationsdaten.RegNR3 = Encryption.DecryptString(dummy.RegNR3, "PDFMinimizer");
                    }
                    if (!String.IsNullOrEmpty(dummy.RegNR4))
                    {
                        Konfigurationsdaten.RegNR4 = Encryption.DecryptString(dummy.RegNR4, "PDFMinimizer");
                    }

                    // A folder missing from the XML arrives as null. Null passes the != "" tests
                    // in the click handlers, fails Directory.Exists, and is then reset to the
                    // empty string.
                    Konfigurationsdaten.Read_Folder = dummy.Read_Folder;
                    Konfigurationsdaten.Write_Folder = dummy.Write_Folder;
                    Konfigurationsdaten.Pdf = dummy.Pdf;
                    Konfigurationsdaten.Page = dummy.Page;
                    Konfigurationsdaten.Meta = dummy.Meta;
                    Konfigurationsdaten.Image = dummy.Image;
                    Konfigurationsdaten.Fonts = dummy.Fonts;
                    reader.Close();
                }
            }
            catch (Exception)
            {

                // These values repeat the Config_Data field initialisers and must be kept in step
                // with them. Assignments made before a mid-way failure are overwritten here.
                Konfigurationsdaten.RegName = "";
                Konfigurationsdaten.RegNR1 = "";
                Konfigurationsdaten.RegNR2 = "";
                Konfigurationsdaten.RegNR3 = "";
                Konfigurationsdaten.RegNR4 = "";
                Konfigurationsdaten.Read_Folder = "";
                Konfigurationsdaten.Write_Folder = "";
                Konfigurationsdaten.Fonts = true;
                Konfigurationsdaten.Page = true;
                Konfigurationsdaten.Meta = true;
                Konfigurationsdaten.Pdf = 5;
                Konfigurationsdaten.Image = 80;
            }
        }
        /// <summary>
        /// PDF laden
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LB_Dateiliste_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {

            // SelectedIndex is -1 after a run empties the list or when nothing is selected, so
            // there is no file to preview.
            if (LB_Dateiliste.SelectedIndex < 0)
            {

                // Nothing is loaded, and the viewer keeps whatever document it showed last.
                return;
            }
            try
            {
                // A load failure, such as a file moved or deleted after it was listed, is
                // swallowed, and the viewer keeps the previous document.
                MeinPDFViewer.Load(LB_Dateiliste.SelectedItem.ToString());
                MeinPDFViewer.ZoomMode = Syncfusion.Windows.PdfViewer.ZoomMode.FitPage;
            }
            catch (Exception)
            {
            }
            SHARE = true;
        }

        /// <summary>
        /// PDF hinzufügen
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BTN_Auswahl_Click(object sender, RoutedEventArgs e)
        {
            // The dialog allows several files at once, all from one folder. That folder is
            // remembered for the next call.
            Microsoft.Win32.OpenFileDialog opf1 = new Microsoft.Win32.OpenFileDialog();

            // The remembered folder is used as the starting point only if it still exists. A stale
            // path is forgotten, so the dialog falls back to its own default.
            if (Konfigurationsdaten.Read_Folder != "")
            {
                if (Directory.Exists(Konfigurationsdaten.Read_Folder))
                {
                    opf1.InitialDirectory = Konfigurationsdaten.Read_Folder;
                }
                else
                {
                    Konfigurationsdaten.Read_Folder = "";
                }
            }

            opf1.Multiselect = true;
            if (LANG_DE)
            {
                opf1.Filter = "PDF Dateien (*.pdf)|*.pdf";
            }
            else
            {
                opf1.Filter = "PDF files (*.pdf)|*.pdf";
            }

            // ShowDialog returns a nullable bool. Only an explicit true means files were chosen,
            // and cancel or close skips the adding.
            Nullable<bool> result = opf1.ShowDialog();
            SHARE = true;
            if (result == true)
            {
                if (opf1.FileNames.Length > 0)
                {
                    // Every file in one selection shares a folder, so the first file's directory
                    // stands for all of them.
                    Konfigurationsdaten.Read_Folder = System.IO.Path.GetDirectoryName(opf1.FileNames[0]);
                }
                foreach (var item in opf1.FileNames)
                {
                    LB_Dateiliste.Items.Add(item);
                }

            }
            // This also runs after a cancelled dialog. It selects the first entry, which fires
            // SelectionChanged and previews it unless that entry was already selected.
            LB_Dateiliste.SelectedIndex = 0;
        }

        /// <summary>
        /// PDFs verarbeiten
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void BTN_Verarbeitung_Click(object sender, RoutedEventArgs e)
        {
            // dov counts the days since config.xml was created. With no config file yet, it stays
            // 0 and the trial check passes.
            double dov = 0;
            bool FEHLER = false;
            if (File.Exists(Konfigurationsdatei))
            {
                DateTime dt = new DateTime();
                TimeSpan ts;
                dt = DateTime.Now;
                // The age comes from a tick difference. For example, a file created 3.5 days ago
                // gives dov 3.5.
                ts = new TimeSpan(dt.Ticks - File.GetCreationTime(Konfigurationsdatei).Ticks);
                dov = ts.TotalDays;
            }
            // An empty list stops before the trial check and the folder dialog, after an
            // explanatory message.
            if (LB_Dateiliste.Items.Count <= 0)
            {
                var settings = new MetroDialogSettings()
                {
                    AnimateShow = true,
                    AnimateHide = true,
                    AffirmativeButtonText = "OK"
                };
                if (LANG_DE)
                {
                    await this.ShowMessageAsync("PDF Auswahl!", "Bitte wählen Sie zunächst die Dateien, die komprimiert werden sollen.", MessageDialogStyle.Affirmative, settings);
                }
                else
                {
                    await this.ShowMessageAsync("PDF selection!", "Please first select the PDF files that should be compressed.", MessageDialogStyle.Affirmative, settings);
                }
                return;
            }
            // More than 2 days after creation, or a creation time more than a day in the future,
            // blocks processing. For example, dov 2.1 or -1.5 shows the purchase dialog and
            // returns.
            if (dov >2 || dov < -1)
            {
                var settings2 = new MetroDialogSettings()
                {
                    AnimateShow = true,
                    AnimateHide = true,
                    AffirmativeButtonText = "https://vendor.example/ besuchen",
                    NegativeButtonText = "Abbrechen"
                };
                FEHLER = true;
                if (LANG_DE)
                {

                    MessageDialogResult result = await this.ShowMessageAsync("Demoversion abgelaufen!", "Du konntest PDF Mimimizer jetzt testen. Wenn dir das Programm gefällt, kann es unter https://vendor.example/ günstig erworben werden.", MessageDialogStyle.AffirmativeAndNegative, settings2);
                    if (result == MessageDialogResult.Affirmative)
                    {
                        System.Diagnostics.Process.Start("https://vendor.example/");
                    }
                }
                else
                {

                    settings2.AffirmativeButtonText = "visit https://vendor-en.example/";
                    settings2.NegativeButtonText = "cancel";

                    MessageDialogResult result = await this.ShowMessageAsync("Demo version expired!", "You could now test PDF Mimimizer. If you like the program, it can be purchased at https://vendor-en.example/.", MessageDialogStyle.AffirmativeAndNegative, settings2);
                    if (result == MessageDialogResult.Affirmative)
                    {
                        System.Diagnostics.Process.Start("https://vendor-en.example/");
                    }
                }
            }

            if (dov > 2 || dov < -1)
            {
                return;
            }



            // Running totals in KB across the files of this run. They feed LBL_Vorher,
            // LBL_Hinterher and the gauge.
            double Summe_vorher = 0;
            double Summe_hinterher = 0;

            if (FEHLER)
            {
                return;
            }

            // The folder dialog comes from Windows Forms and is disposed by the using block after
            // the whole run.
            using (var dialog = new System.Windows.Forms.FolderBrowserDialog())
            {
                if (Konfigurationsdaten.Write_Folder != "")
                {
                    if (Directory.Exists(Konfigurationsdaten.Write_Folder))
                    {
                        // With Desktop as the root, the remembered SelectedPath can be preselected
                        // in the tree.
                        dialog.RootFolder = Environment.SpecialFolder.Desktop;
                        dialog.SelectedPath = Konfigurationsdaten.Write_Folder;
                    }
                    else
                    {
                        Konfigurationsdaten.Write_Folder = "";
                    }

                }
                if (LANG_DE)
                {
                    dialog.Description = "Bitte wählen Sie den Ordner, in dem die komprimieren PDF Dateien gspeichert werden sollen.";
                }
                else
                {
                    dialog.Description = "Please select the folder in which the compressed PDF files should be saved.";
                }
                
                // Cancelling leaves the list untouched, processes nothing, and does not copy the
                // control values into Konfigurationsdaten.
                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {

                    // The current toggles and sliders become the saved settings only when the user
                    // confirms a folder. MetroWindow_Closed then writes them.
                    Konfigurationsdaten.Fonts = TS_Font.IsOn;
                    Konfigurationsdaten.Meta = TS_Meta.IsOn;
                    Konfigurationsdaten.Page = TS_Page.IsOn;
                    Konfigurationsdaten.Pdf = SL_PDFKomprimierung.Value;
                    Konfigurationsdaten.Image = SL_BildKomprimierung.Value;

                    // The chosen folder is remembered only if it exists. The save paths below use
                    // dialog.SelectedPath directly either way.
                    if (dialog.SelectedPath != "")
                    {
                        if (Directory.Exists(dialog.SelectedPath))
                        {
                            Konfigurationsdaten.Write_Folder = dialog.SelectedPath;
                        }
                    }

                    // Each file is handled on its own. FEHLER is reset per file so that one
                    // failure does not skip the rest. The loop runs over a copy of the list,
                    // because DoEvents and the dialogs let the user add files meanwhile.
                    System.Collections.ArrayList Dateien = new System.Collections.ArrayList(LB_Dateiliste.Items);
                    foreach (string Dateiname in Dateien)
                    {
                        FEHLER = false;
                        if (LANG_DE)
                        {
                            this.TB_Status.Text = "Lade " + System.IO.Path.GetFileNameWithoutExtension(Dateiname);
                        }
                        else
                        {
                            this.TB_Status.Text = "load " + System.IO.Path.GetFileNameWithoutExtension(Dateiname);
                        }

                        // DoEvents lets the status text repaint before the blocking file read and
                        // parse.
                        DoEvents();

                        byte[] inputFile = null;
                        PdfLoadedDocument loadedDocument = null;
                        // Reading and parsing share one try block. Any failure, such as a locked
                        // file or an invalid or password-protected PDF, shows the message and
                        // skips to the next file.
                        try
                        {
                            //Read the input file to convert it to byte[]
                            inputFile = File.ReadAllBytes(Dateiname);

                            //Load the PDF document as a byte[]
                            loadedDocument = new PdfLoadedDocument(inputFile);
                        }
                        catch (Exception ex)
                        {
                            var settings = new MetroDialogSettings()
                            {
                                AnimateShow = true,
                                AnimateHide = true,
                                AffirmativeButtonText = "OK"
                            };
                            if (LANG_DE)
                            {
                                await this.ShowMessageAsync("Fehler!", System.IO.Path.GetFileNameWithoutExtension(Dateiname)+": "+ex.Message, MessageDialogStyle.Affirmative, settings);

                            }
                            else
                            {
                                await this.ShowMessageAsync("Error!", System.IO.Path.GetFileNameWithoutExtension(Dateiname) + ": " + ex.Message, MessageDialogStyle.Affirmative, settings);
                            }
                            FEHLER = true;
                        }

                        if (!FEHLER)
                        {

                            //Subscribe compress progress change event
                            if (LANG_DE)
                            {
                                this.TB_Status.Text = "Minimiere " + System.IO.Path.GetFileNameWithoutExtension(Dateiname);
                            }
                            else
                            {
                                this.TB_Status.Text = "minimize " + System.IO.Path.GetFileNameWithoutExtension(Dateiname);
                            }
                            DoEvents();

                            // The progress bar follows both the in-memory save and the later file
                            // save. Below, the image slider value s becomes ImageQuality 100 - s,
                            // and image compression is on only for s > 0. With the default 80,
                            // images are stored at quality 20.
                            loadedDocument.SaveProgress += new PdfDocumentBase.ProgressEventHandler(document_SaveProgress);

                            //Create an Options
                            PdfCompressionOptions ops = new PdfCompressionOptions();

                            //Compress metadata
                            ops.RemoveMetadata = TS_Meta.IsOn;

                            //Optimize font
                            ops.OptimizeFont = TS_Font.IsOn;

                            //Compress and optimize page contents
                            ops.OptimizePageContents = TS_Page.IsOn;

                            //Image quality
                            ops.ImageQuality = 100 - Convert.ToInt32(SL_BildKomprimierung.Value);

                            //Compress Images
                            ops.CompressImages = (Convert.ToInt32(this.SL_BildKomprimierung.Value) > 0);

                            //Apply compression options
                            loadedDocument.CompressionOptions = ops;

                            //Set compression level
                            if (SL_PDFKomprimierung.Value == 0)
                            {
                                // The slider value is a double compared with exact whole numbers.
                                // Any value other than 0 to 5 leaves the document's own
                                // compression setting.
                                loadedDocument.Compression = PdfCompressionLevel.None;
                            }
                            else if (SL_PDFKomprimierung.Value == 1)
                            {
                                loadedDocument.Compression = PdfCompressionLevel.BestSpeed;
                            }
                            else if (SL_PDFKomprimierung.Value == 2)
                            {
                                loadedDocument.Compression = PdfCompressionLevel.BelowNormal;
                            }
                            else if (SL_PDFKomprimierung.Value == 3)
                            {
                                loadedDocument.Compression = PdfCompressionLevel.Normal;
                            }
                            else if (SL_PDFKomprimierung.Value == 4)
                            {
                                loadedDocument.Compression = PdfCompressionLevel.AboveNormal;
                            }
                            else if (SL_PDFKomprimierung.Value == 5)
                            {
                                loadedDocument.Compression = PdfCompressionLevel.Best;
                            }

                            // Saving to memory exists only to measure the compressed size. The
                            // file on disk comes from a second Save of the same document below.
                            MemoryStream ms = new MemoryStream();
                            try
                            {
                                // A failed compression shows a message and sets FEHLER. The file
                                // is then neither counted nor written, but the document is still
                                // closed further down.
                                loadedDocument.Save(ms);
                            }
                            catch (Exception)
                            {
                                var settings = new MetroDialogSettings()
                                {
                                    AnimateShow = true,
                                    AnimateHide = true,
                                    AffirmativeButtonText = "OK"
                                };
                                if (LANG_DE)
                                {
                                    await this.ShowMessageAsync("Fehler!", System.IO.Path.GetFileNameWithoutExtension(Dateiname) + ": Das Dokument konnte nicht komprimiert werden.", MessageDialogStyle.Affirmative, settings);

                                }
                                else
                                {
                                    await this.ShowMessageAsync("Error!", System.IO.Path.GetFileNameWithoutExtension(Dateiname) + ": The document could not be compressed.", MessageDialogStyle.Affirmative, settings);
                                }
                                FEHLER = true;
                            }

                            if (!FEHLER)
                            {

                                // Byte counts are divided as integers before being added, so 1500
                                // bytes counts as 1 KB and a file under 1024 bytes adds 0.
                                Summe_vorher = Summe_vorher + inputFile.Length / 1024;
                                Summe_hinterher = Summe_hinterher + ms.Length / 1024;

                                LBL_Vorher.Content = Summe_vorher.ToString() + " KB ";
                                LBL_Hinterher.Content = Summe_hinterher.ToString() + " KB ";

                                // The gauge shows the share saved in percent, for example 1000 KB
                                // before and 400 KB after gives 60. While every file so far is
                                // under 1 KB, nothing is counted and the gauge keeps its value.
                                if (Summe_vorher > 0)
                                {
                                    GaugePos.EndValue = 100 - Convert.ToInt32(Summe_hinterher / Summe_vorher * 100);
                                }

                                // The memory copy is only needed for the size totals above, so it
                                // is released before the file is written.
                                ms.Dispose();

                                //Write the PDF document to file system
                                if (LANG_DE)
                                {
                                    this.TB_Status.Text = "Speichere " + System.IO.Path.GetFileNameWithoutExtension(Dateiname);
                                }
                                else
                                {
                                    this.TB_Status.Text = "saving " + System.IO.Path.GetFileNameWithoutExtension(Dateiname);
                                }
                                DoEvents();

                                // The output keeps the input file name. An existing file is
                                // overwritten only after confirmation, and declining skips that
                                // file without saving it. A file that cannot be written is
                                // reported and skipped.
                                try
                                {
                                    // The output keeps the input file name inside the chosen
                                    // folder. If that folder is the source folder, the existing
                                    // file is the original and a Yes replaces it.
                                    if (File.Exists(dialog.SelectedPath + "\\" + System.IO.Path.GetFileName(Dateiname)))
                                    {
                                        var settings = new MetroDialogSettings()
                                        {
                                            AnimateShow = true,
                                            AnimateHide = true,
                                            AffirmativeButtonText = "Ja",
                                            NegativeButtonText = "Nein"
                                        };
                                        if (LANG_DE)
                                        {
                                            MessageDialogResult result = await this.ShowMessageAsync("Datei überschreiben?", "Datei " + dialog.SelectedPath + "\\" + System.IO.Path.GetFileName(Dateiname) + " überschreiben?", MessageDialogStyle.AffirmativeAndNegative, settings);

                                            if (result == MessageDialogResult.Affirmative)
                                            {
                                                // Only an explicit Yes writes the file. Closing or
                                                // declining the dialog leaves the existing file as
                                                // it is.
                                                loadedDocument.Save(dialog.SelectedPath + "\\" + System.IO.Path.GetFileName(Dateiname));
                                            }
                                        }
                                        else
                                        {
                                            settings.AffirmativeButtonText = "yes";
                                            settings.NegativeButtonText = "no";
                                            MessageDialogResult result = await this.ShowMessageAsync("overwrite file?", "overwrite file " + dialog.SelectedPath + "\\" + System.IO.Path.GetFileName(Dateiname) + "?", MessageDialogStyle.AffirmativeAndNegative, settings);
                                            if (result == MessageDialogResult.Affirmative)
                                            {
                                                loadedDocument.Save(dialog.SelectedPath + "\\" + System.IO.Path.GetFileName(Dateiname));
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // No file of that name exists yet, so the document is
                                        // written without asking.
                                        loadedDocument.Save(dialog.SelectedPath + "\\" + System.IO.Path.GetFileName(Dateiname));
                                    }
                                }
                                catch (Exception ex)
                                {
                                    var settings = new MetroDialogSettings()
                                    {
                                        AnimateShow = true,
                                        AnimateHide = true,
                                        AffirmativeButtonText = "OK"
                                    };
                                    if (LANG_DE)
                                    {
                                        await this.ShowMessageAsync("Fehler!", System.IO.Path.GetFileNameWithoutExtension(Dateiname) + ": " + ex.Message, MessageDialogStyle.Affirmative, settings);
                                    }
                                    else
                                    {
                                        await this.ShowMessageAsync("Error!", System.IO.Path.GetFileNameWithoutExtension(Dateiname) + ": " + ex.Message, MessageDialogStyle.Affirmative, settings);
                                    }
                                }

                            }
                            // Close(true) releases the loaded document whether the save succeeded
                            // or not. This line is not reached when loading failed, because then
                            // no document exists.
                            loadedDocument.Close(true);

                        }

                    }

                    // The files of this run are taken off the list, including files that failed,
                    // so they must be added again. Files added during the run stay.
                    foreach (string Dateiname in Dateien)
                    {
                        // The list is cleared by value from the copy. A path listed twice appears
                        // twice in the copy, so it is processed twice (the second time with an
                        // overwrite prompt) and removed twice.
                        LB_Dateiliste.Items.Remove(Dateiname);
                    }
                    if (LANG_DE)
                    {
                        this.TB_Status.Text = "Fertig";

                    }
                    else
                    {
                        this.TB_Status.Text = "ready";
                    }

                    // The closing message appears even if every file in the run failed or was
                    // skipped.
                    var settings2 = new MetroDialogSettings()
                    {
                        AnimateShow = true,
                        AnimateHide = true,
                        AffirmativeButtonText = "OK"
                    };
                    if (LANG_DE)
                    {
                        await this.ShowMessageAsync("Fertig!", "Die ausgewählten PDF Dateien wurden kompimiert.", MessageDialogStyle.Affirmative, settings2);

                    }
                    else
                    {
                        await this.ShowMessageAsync("Ready!", "The selected PDF files have been compressed.", MessageDialogStyle.Affirmative, settings2);
                    }
                }
            }
        }

        /// <summary>
        /// Fortschritt
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="arguments"></param>
        void document_SaveProgress(object sender, ProgressEventArgs arguments)
        {
            //Refresh the progress bar value 
            this.Progress.Value = arguments.Progress * 100;
            // Save runs synchronously on the UI thread, so DoEvents is needed for the new bar
            // value to be drawn while it runs.
            DoEvents();
        }


        #endregion
        #region Funktionen

        /// <summary>
        /// Pushes a nested dispatcher loop that runs until ExitFrame, queued at Background
        /// priority, ends it. Pending work of higher priority, such as rendering and input, is
        /// handled first, so any queued click can run inside this call.
        /// </summary>
        public void DoEvents()
        { 
            DispatcherFrame frame = new DispatcherFrame();
            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background, new DispatcherOperationCallback(this.ExitFrame), frame);
            Dispatcher.PushFrame(frame);
        }
        /// <summary>
        /// Setting Continue to false ends the frame pushed by DoEvents, and PushFrame then returns.
        /// The null return only satisfies the DispatcherOperationCallback signature.
        /// </summary>
        public object ExitFrame(object f)
        {
            ((DispatcherFrame)f).Continue = false;

            return null;
        }



        #endregion

        #region Untermenüs
        #region Info
        /// <summary>
        /// Info
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BTN_Info_Click(object sender, RoutedEventArgs e)
        {
            // ShowDialog blocks this handler until the Info window closes.
            Info dlg1 = new Info();
            dlg1.ShowDialog();
        }
        #endregion
        #region Registrierung
        /// <summary>
        /// Registrierung
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void BTN_Registrierung_Click(object sender, RoutedEventArgs e)
        {
            // The typed values are copied into Konfigurationsdaten only when the dialog returns
            // true, and before they are checked. A cancelled dialog changes nothing.
            Registrierung dlg1 = new Registrierung();
            Nullable<bool> result = dlg1.ShowDialog();
            if (result == true)
            {
                Konfigurationsdaten.RegName = dlg1.tb_RegName.Text;
                Konfigurationsdaten.RegNR1 = dlg1.tb_RegNr1.Text;
                Konfigurationsdaten.RegNR2 = dlg1.tb_RegNr2.Text;
                Konfigurationsdaten.RegNR3 = dlg1.tb_RegNr3.Text;
                Konfigurationsdaten.RegNR4 = dlg1.tb_RegNr4.Text;

            
                // This repeats the constructor's algorithm step by step, including zeroing all
                // three values when RegNR3 or RegNR4 is not numeric. Keep both copies identical,
                // or a number accepted here will be rejected at the next start.
                if (!string.IsNullOrEmpty(Konfigurationsdaten.RegName) && !string.IsNullOrEmpty(Konfigurationsdaten.RegNR1) && !string.IsNullOrEmpty(Konfigurationsdaten.RegNR2) && !string.IsNullOrEmpty(Konfigurationsdaten.RegNR3) && !string.IsNullOrEmpty(Konfigurationsdaten.RegNR4))
                {
                    int cw = 0, cw2 = 0, offset = 0;
                    try
                    {
                        cw = Convert.ToInt32(Konfigurationsdaten.RegNR3) * 3 + Convert.ToInt32(Konfigurationsdaten.RegNR4) * 2;
                        cw2 = Convert.ToInt32(Konfigurationsdaten.RegNR4) * 3 + Convert.ToInt32(Konfigurationsdaten.RegNR3) * 2;
                        offset = Convert.ToInt32(Konfigurationsdaten.RegNR4);
                    }
                    catch
                    {

                    }

                    for (int pos = 0; pos < Konfigurationsdaten.RegName.Length; pos++)
                    {
                        Int32 Zeichen = Konfigurationsdaten.RegName[pos];
                        cw = cw + 4 + Zeichen * 10 / 3 + offset * 2;
                        cw2 = cw2 + 5 + Zeichen * 5 / 2 + offset * 3;
                    }
                    while (cw > 9999)
                    {
                        cw = cw - 10000;
                    }
                    while (cw2 > 9999)
                    {
                        cw2 = cw2 - 10000;
                    }

                    // Worked bounds: after the upper loop a value is at most 9999, and a value
                    // below 1000 gains 1000s until it reaches at least 1000. For example, -500
                    // becomes 1500.
                    while (cw < 1000)
                    {
                        cw = cw + 1000;
                    }
                    while (cw2 < 1000)
                    {
                        cw2 = cw2 + 1000;
                    }

                    // The format must match the constructor's: the two checksums, PrgID and
                    // offset, joined by hyphens.
                    string RegNumber = cw.ToString() + "-" + cw2.ToString() + "-" + PrgID.ToString() +"-" + offset.ToString();
                    string kommt = Konfigurationsdaten.RegNR1 + "-" + Konfigurationsdaten.RegNR2 + "-" + Konfigurationsdaten.RegNR3 + "-" + Konfigurationsdaten.RegNR4;
                    if (RegNumber == kommt)
                    {
                        var settings = new MetroDialogSettings()
                        {
                            AnimateShow = true,
                            AnimateHide = true,
                            AffirmativeButtonText = "OK"
                        };
                        if (LANG_DE)
                        {
                            MessageDialogResult result2 = await this.ShowMessageAsync("Danke für Ihre Registrierung!", "Das Programm wurde für sie unter dem Namen " + Konfigurationsdaten.RegName + " registriert.", MessageDialogStyle.Affirmative, settings);

                        }
                        else
                        {
                            MessageDialogResult result2 = await this.ShowMessageAsync("Thank you for your registration!", "The program was registered under the name " + Konfigurationsdaten.RegName + ".", MessageDialogStyle.Affirmative, settings);
                        }

                        // A match only clears SHARE. The entered values stay in
                        // Konfigurationsdaten and are encrypted and saved when the window closes.
                        SHARE = false;
                    }
                    else
                    {

                        // A mismatch clears all five fields before the error message, so nothing
                        // of the failed attempt is saved.
                        Konfigurationsdaten.RegName = "";
                        Konfigurationsdaten.RegNR1 = "";
                        Konfigurationsdaten.RegNR2 = "";
                        Konfigurationsdaten.RegNR3 = "";
                        Konfigurationsdaten.RegNR4 = "";
                        SHARE = true;
                        var settings = new MetroDialogSettings()
                        {
                            AnimateShow = true,
                            AnimateHide = true,
                            AffirmativeButtonText = "OK"
                        };
                        if (LANG_DE)
                        {
                            MessageDialogResult result2 = await this.ShowMessageAsync("Fehler !", "Die angegebenen Registrierungsdaten sind nicht korrekt.", MessageDialogStyle.Affirmative, settings);

                        }
                        else
                        {
                            MessageDialogResult result2 = await this.ShowMessageAsync("Error !", "The registration information provided are incorrect.", MessageDialogStyle.Affirmative, settings);
                        }
                    }
                }
                else
                {
                    // When a field is empty, only SHARE is reset and the error is shown. The typed
                    // values stay in Konfigurationsdaten as entered.
                    SHARE = true;
                    var settings = new MetroDialogSettings()
                    {
                        AnimateShow = true,
                        AnimateHide = true,
                        AffirmativeButtonText = "OK"
                    };
                    if (LANG_DE)
                    {
                        MessageDialogResult result2 = await this.ShowMessageAsync("Fehler !", "Die angegebenen Registrierungsdaten sind nicht korrekt.", MessageDialogStyle.Affirmative, settings);

                    }
                    else
                    {
                        MessageDialogResult result2 = await this.ShowMessageAsync("Error !", "The registration information provided are incorrect.", MessageDialogStyle.Affirmative, settings);
                    }
                }
            }
        }
        #endregion
        #endregion
        #region Handhabung Konfiguration


        /// <summary>
        /// Encryption happens in place, so after this handler Konfigurationsdaten holds ciphertext.
        /// Nothing may read the registration fields after it runs.
        /// </summary>
        private void MetroWindow_Closed(object sender, EventArgs e)
        {
            // The fields are encrypted only when all five are present. This matches
            // LadeKonfiguration, which decrypts each non-empty field.
            if (!String.IsNullOrEmpty(Konfigurationsdaten.RegName) && !String.IsNullOrEmpty(Konfigurationsdaten.RegNR1) && !String.IsNullOrEmpty(Konfigurationsdaten.RegNR2) && !String.IsNullOrEmpty(Konfigurationsdaten.RegNR3) && !String.IsNullOrEmpty(Konfigurationsdaten.RegNR4))
            {
                if (!String.IsNullOrEmpty(Konfigurationsdaten.RegName))
                {
                    Konfigurationsdaten.RegName = Encryption.EncryptString(Konfigurationsdaten.RegName, "PDFMinimizer");
                }
                if (!String.IsNullOrEmpty(Konfigurationsdaten.RegNR1))
                {
                    Konfigurationsdaten.RegNR1 = Encryption.EncryptString(Konfigurationsdaten.RegNR1, "PDFMinimizer");
                }
                if (!String.IsNullOrEmpty(Konfigurationsdaten.RegNR2))
                {
                    Konfigurationsdaten.RegNR2 = Encryption.EncryptString(Konfigurationsdaten.RegNR2, "PDFMinimizer");
                }
                if (!String.IsNullOrEmpty(Konfigurationsdaten.RegNR3))
                {
                    Konfigurationsdaten.RegNR3 = Encryption.EncryptString(Konfigurationsdaten.RegNR3, "PDFMinimizer");
                }
                if (!String.IsNullOrEmpty(Konfigurationsdaten.RegNR4))
                {
                    Konfigurationsdaten.RegNR4 = Encryption.EncryptString(Konfigurationsdaten.RegNR4, "PDFMinimizer");
                }
            }

            // XmlSerializer writes every public read-write property of Config_Data, including CA
            // and CB.
            XmlSerializer ser = new XmlSerializer(typeof(Config_Data));

            // StreamWriter overwrites config.xml. Overwriting an existing file keeps its creation
            // time, so the trial age in BTN_Verarbeitung_Click counts from the first save.
            using (StreamWriter writer = new StreamWriter(Konfigurationsdatei))
            {
                ser.Serialize(writer, Konfigurationsdaten);
                writer.Close();
            }
        }

        #endregion

        /// <summary>
        /// Turns strings into Base64 ciphertext and back. It encodes text as UTF-16, derives the
        /// key and IV from a password with PasswordDeriveBytes, and uses Rijndael with the
        /// library's default mode and padding.
        /// </summary>
        public class Encryption
        {
            /// <summary>
            /// Plain bytes go through an encrypting CryptoStream into memory. Close must come
            /// before ToArray so the final padded block is flushed, or the output would be cut
            /// short.
            /// </summary>
            private static byte[] EncryptString(byte[] clearText, byte[] Key, byte[] IV)
            {
                MemoryStream ms = new MemoryStream();
                Rijndael alg = Rijndael.Create();
                alg.Key = Key;
                alg.IV = IV;
                CryptoStream cs = new CryptoStream(ms, alg.CreateEncryptor(), CryptoStreamMode.Write);
                cs.Write(clearText, 0, clearText.Length);
                cs.Close();

                return ms.ToArray();
            }
            /// <summary>
            /// The key (32 bytes) and the IV (16 bytes) come from one PasswordDeriveBytes in that
            /// order. DecryptString must take them in the same order to get the same pair.
            /// </summary>
            public static string EncryptString(string clearText, string Password)
            {
                byte[] clearBytes =
                  System.Text.Encoding.Unicode.GetBytes(clearText);
                PasswordDeriveBytes pdb = new PasswordDeriveBytes(Password,
                    new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00,
                0x00, 0x00, 0x00, 0x00, 0x00, 0x00});
                // Base64 lets the binary ciphertext sit in an XML string element.
                return Convert.ToBase64String(
                    EncryptString(clearBytes,
                    pdb.GetBytes(32), pdb.GetBytes(16)));
            }
            /// <summary>
            /// Decryption mirrors the encrypting overload. A wrong key or corrupted data makes
            /// Close throw when it strips the padding, and LadeKonfiguration catches that.
            /// </summary>
            private static byte[] DecryptString(byte[] cipherData,
    byte[] Key, byte[] IV)
            {
                MemoryStream ms = new MemoryStream();
                Rijndael alg = Rijndael.Create();
                alg.Key = Key;
                alg.IV = IV;
                CryptoStream cs = new CryptoStream(ms,
                    alg.CreateDecryptor(), CryptoStreamMode.Write);
                cs.Write(cipherData, 0, cipherData.Length);
                cs.Close();
                return ms.ToArray();
            }
            /// <summary>
            /// Convert.FromBase64String throws a FormatException on text that is not Base64, for
            /// example a field stored without encryption.
            /// </summary>
            public static string DecryptString(string cipherText, string Password)
            {
                byte[] cipherBytes = Convert.FromBase64String(cipherText);
                PasswordDeriveBytes pdb = new PasswordDeriveBytes(Password,
                    new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00,
                0x00, 0x00, 0x00, 0x00, 0x00, 0x00});
                byte[] decryptedData = DecryptString(cipherBytes,
                    pdb.GetBytes(32), pdb.GetBytes(16));
                // Decodes as UTF-16 to match Encoding.Unicode in EncryptString. Any other encoding
                // would turn the restored text into garbage.
                return System.Text.Encoding.Unicode.GetString(decryptedData);
            }
        }

        /// <summary>
        /// The settings object that the window fills, edits and XML-serializes. Each setter stores
        /// the value and raises PropertyChanged with the property name, even when the value did not
        /// change.
        /// </summary>
        public class Config_Data : INotifyPropertyChanged
        {
            bool fonts = true;
            bool page = true;
            bool meta = true;
            /// <summary>
            /// Default PDF level 5, which the processing handler maps to PdfCompressionLevel.Best.
            /// Default image slider value 80, which gives image quality 20.
            /// </summary>
            double pdf = 5;
            double image = 80;
            public double Pdf
            {
                get { return this.pdf; }
                set
                {
                    this.pdf = value;
                    this.NotifyPropertyChanged("Pdf");
                }
            }
            public double Image
            {
                get { return this.image; }
                set
                {
                    this.image = value;
                    this.NotifyPropertyChanged("Image");
                }
            }
            public bool Fonts
            {
                get { return this.fonts; }
                set
                {
                    this.fonts = value;
                    this.NotifyPropertyChanged("Fonts");
                }
            }
            public bool Page
            {
                get { return this.page; }
                set
                {
                    this.page = value;
                    this.NotifyPropertyChanged("Page");
                }
            }
            public bool Meta
            {
                get { return this.meta; }
                set
                {
                    this.meta = value;
                    this.NotifyPropertyChanged("Meta");
                }
            }

            /// <summary>
            /// The folders are null until loaded or reset. The click handlers treat both "" and a
            /// missing directory as "no remembered folder".
            /// </summary>
            private string read_folder;
            private string write_folder;
            public string Read_Folder
            {
                get { return this.read_folder; }
                set
                {
                    this.read_folder = value;
                    this.NotifyPropertyChanged("Read_Folder");
                }
            }
            public string Write_Folder
            {
                get { return this.write_folder; }
                set
                {
                    this.write_folder = value;
                    this.NotifyPropertyChanged("Write_Folder");
                }
            }

            /// <summary>
            /// In memory these fields hold plain text. In config.xml the five registration fields
            /// hold Base64 ciphertext.
            /// </summary>
            private string regname;
            private string regnr1;
            private string regnr2;
            private string regnr3;
            private string regnr4;
            private string ca;
            private string cb;

            public string RegName
            {
                get { return this.regname; }
                set
                {
                    this.regname = value;
                    this.NotifyPropertyChanged("RegName");
                }
            }
            public string RegNR1
            {
                get { return this.regnr1; }
                set
                {
                    this.regnr1 = value;
                    this.NotifyPropertyChanged("RegNR1");
                }
            }
            public string RegNR2
            {
                get { return this.regnr2; }
                set
                {
                    this.regnr2 = value;
                    this.NotifyPropertyChanged("RegNR2");
                }
            }
            public string RegNR3
            {
                get { return this.regnr3; }
                set
                {
                    this.regnr3 = value;
                    this.NotifyPropertyChanged("RegNR3");
                }
            }
            public string RegNR4
            {
                get { return this.regnr4; }
                set
                {
                    this.regnr4 = value;
                    this.NotifyPropertyChanged("RegNR4");
                }
            }
            public string CA
            {
                get { return this.ca; }
                set
                {
                    this.ca = value;
                    this.NotifyPropertyChanged("CA");
                }
            }
            public string CB
            {
                get { return this.cb; }
                set
                {
                    this.cb = value;
                    this.NotifyPropertyChanged("CB");
                }
            }

            public event PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// The event is raised only when a handler is attached. Without subscribers, setters
            /// just store their values.
            /// </summary>
            private void NotifyPropertyChanged(String info)
            {
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(info));
                }
            }
        }
    }
}
