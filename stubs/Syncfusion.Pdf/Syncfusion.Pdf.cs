// Stand-in for Syncfusion's PDF library and its licence call, which no registry here serves. It
// holds only what PDF Minimizer calls and hands the PDF work on to PDFsharp 6.2.4.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using PdfSharp.Pdf;
using PdfSharp.Pdf.Advanced;
using PdfSharp.Pdf.Filters;
using PdfSharp.Pdf.IO;

namespace Syncfusion.Licensing
{
    public static class SyncfusionLicenseProvider
    {
        /// <summary>
        /// The stand-in checks no key and makes none.
        /// </summary>
        public static void RegisterLicense(string licenseKey)
        {
        }
    }
}

namespace Syncfusion.Pdf
{
    public enum PdfCompressionLevel
    {
        None,
        BestSpeed,
        BelowNormal,
        Normal,
        AboveNormal,
        Best
    }

    public class PdfCompressionOptions
    {
        public bool RemoveMetadata { get; set; }
        public bool OptimizeFont { get; set; }
        public bool OptimizePageContents { get; set; }
        /// <summary>
        /// JPEG quality from 0 to 100, used when CompressImages is set.
        /// </summary>
        public int ImageQuality { get; set; } = 100;
        public bool CompressImages { get; set; }
    }

    public class ProgressEventArgs : EventArgs
    {
        public ProgressEventArgs(float progress)
        {
            Progress = progress;
        }

        /// <summary>
        /// The share of the work done, from 0 to 1.
        /// </summary>
        public float Progress { get; }
    }

    public abstract class PdfDocumentBase
    {
        public delegate void ProgressEventHandler(object sender, ProgressEventArgs arguments);
    }
}

namespace Syncfusion.Pdf.Parsing
{
    public class PdfLoadedDocument : PdfDocumentBase
    {
        private static readonly string[] Schriftdateien = { "/FontFile", "/FontFile2", "/FontFile3" };

        private readonly PdfDocument dokument;
        private byte[] gespeichert;

        /// <summary>
        /// Parses the bytes as a PDF. Bytes that are no PDF throw.
        /// </summary>
        public PdfLoadedDocument(byte[] file)
        {
            dokument = PdfReader.Open(new MemoryStream(file, false), PdfDocumentOpenMode.Modify);
        }

        public event ProgressEventHandler SaveProgress;

        public PdfCompressionOptions CompressionOptions { get; set; } = new PdfCompressionOptions();

        public PdfCompressionLevel Compression { get; set; } = PdfCompressionLevel.Normal;

        /// <summary>
        /// The first Save applies the compression options and writes the document with PDFsharp,
        /// which can write a document only once; every Save then writes those same bytes to the
        /// stream and leaves the stream open.
        /// </summary>
        public void Save(Stream stream)
        {
            if (gespeichert == null)
            {
                PdfFlateEncodeMode modus = Compression <= PdfCompressionLevel.BelowNormal ? PdfFlateEncodeMode.BestSpeed
                    : Compression <= PdfCompressionLevel.AboveNormal ? PdfFlateEncodeMode.Default : PdfFlateEncodeMode.BestCompression;
                bool komprimieren = Compression != PdfCompressionLevel.None;
                dokument.Options.NoCompression = !komprimieren;
                dokument.Options.CompressContentStreams = komprimieren;
                dokument.Options.FlateEncodeMode = modus;
                WendeOptionenAn(komprimieren, modus);

                using (MemoryStream puffer = new MemoryStream())
                {
                    dokument.Save(puffer, false);
                    gespeichert = puffer.ToArray();
                }
                if (CompressionOptions.RemoveMetadata)
                {
                    EntferneMetadaten();
                }
            }

            stream.Write(gespeichert, 0, gespeichert.Length);
            SaveProgress?.Invoke(this, new ProgressEventArgs(1));
        }

        public void Save(string path)
        {
            using (FileStream datei = File.Create(path))
            {
                Save(datei);
            }
        }

        public void Close(bool completely)
        {
            dokument.Dispose();
        }

        #region Kompressionsoptionen
        private void WendeOptionenAn(bool komprimieren, PdfFlateEncodeMode modus)
        {
            PdfCompressionOptions optionen = CompressionOptions;
            // The document information goes after writing, in EntferneMetadaten. The XMP goes here,
            // so that PDFsharp, which then adds its own, does not write it as well.
            if (optionen.RemoveMetadata)
            {
                dokument.Internals.Catalog.Elements.Remove("/Metadata");
            }

            List<PdfDictionary> stroeme = new List<PdfDictionary>();
            List<PdfDictionary> bilder = new List<PdfDictionary>();
            if (optionen.OptimizePageContents)
            {
                foreach (PdfPage seite in dokument.Pages)
                {
                    foreach (PdfContent inhalt in seite.Contents)
                    {
                        stroeme.Add(inhalt);
                    }
                }
            }
            foreach (PdfDictionary objekt in dokument.Internals.GetAllObjects().OfType<PdfDictionary>())
            {
                if (optionen.OptimizeFont && objekt.Elements.GetName("/Type") == "/FontDescriptor")
                {
                    stroeme.AddRange(Schriftdateien.Select(objekt.Elements.GetDictionary).Where(datei => datei != null));
                }
                if (optionen.CompressImages && objekt.Stream != null && objekt.Elements.GetName("/Subtype") == "/Image" && IstJpeg(objekt))
                {
                    bilder.Add(objekt);
                }
            }

            // The last share of the progress belongs to the writing itself.
            float gesamt = stroeme.Count + bilder.Count + 1;
            int erledigt = 0;
            foreach (PdfDictionary strom in stroeme)
            {
                VerdichteNeu(strom, komprimieren, modus);
                SaveProgress?.Invoke(this, new ProgressEventArgs(++erledigt / gesamt));
            }
            foreach (PdfDictionary bild in bilder)
            {
                KodiereJpegNeu(bild, optionen.ImageQuality);
                SaveProgress?.Invoke(this, new ProgressEventArgs(++erledigt / gesamt));
            }
        }

        /// <summary>
        /// Decodes the stream and compresses it again with Flate, or leaves it plain for the level
        /// None. A stream with a filter other than Flate or LZW stays as it is.
        /// </summary>
        private static void VerdichteNeu(PdfDictionary strom, bool komprimieren, PdfFlateEncodeMode modus)
        {
            if (strom.Stream == null || (strom.Stream.IsFiltered() && !strom.Stream.TryUncompress()))
            {
                return;
            }
            if (komprimieren)
            {
                strom.Stream.Value = Filtering.FlateDecode.Encode(strom.Stream.Value, modus);
                strom.Elements.SetName(PdfDictionary.PdfStream.Keys.Filter, PdfFilterNames.FlateDecode);
            }
        }

        /// <summary>
        /// PDFsharp writes its own document information and XMP metadata into every file. The
        /// written file is put together again without those two objects and the references to
        /// them, with a new cross-reference table in which their numbers are free.
        /// </summary>
        private void EntferneMetadaten()
        {
            Encoding latin1 = Encoding.GetEncoding(28591);
            string text = latin1.GetString(gespeichert);
            PdfCatalog katalog = dokument.Internals.Catalog;
            int infoNummer = dokument.Info.Reference.ObjectNumber;
            int xmpNummer = katalog.Elements.GetReference("/Metadata").ObjectNumber;
            PdfReference[] verweise = dokument.Internals.GetAllObjects().Select(objekt => objekt.Reference).OrderBy(verweis => verweis.Position).ToArray();
            int xref = text.LastIndexOf("\nxref\n", StringComparison.Ordinal) + 1;
            int trailer = text.IndexOf("trailer", xref, StringComparison.Ordinal);
            int groesse = verweise.Max(verweis => verweis.ObjectNumber) + 1;

            StringBuilder neu = new StringBuilder(text.Substring(0, (int)verweise[0].Position));
            long[] positionen = new long[groesse];
            for (int i = 0; i < verweise.Length; i++)
            {
                int anfang = (int)verweise[i].Position;
                int ende = i + 1 < verweise.Length ? (int)verweise[i + 1].Position : xref;
                int nummer = verweise[i].ObjectNumber;
                if (nummer == infoNummer || nummer == xmpNummer)
                {
                    continue;
                }
                string objekt = text.Substring(anfang, ende - anfang);
                if (verweise[i].Value == katalog)
                {
                    objekt = objekt.Replace("/Metadata " + xmpNummer + " 0 R", "");
                }
                positionen[nummer] = neu.Length;
                neu.Append(objekt);
            }

            // The free entries form a list: entry 0 points to the first free number, that one to
            // the second, and the second back to 0.
            int erstesFrei = Math.Min(infoNummer, xmpNummer);
            int zweitesFrei = Math.Max(infoNummer, xmpNummer);
            long xrefNeu = neu.Length;
            neu.Append("xref\n0 " + groesse + "\n");
            for (int nummer = 0; nummer < groesse; nummer++)
            {
                if (nummer == 0)
                {
                    neu.Append(erstesFrei.ToString("D10") + " 65535 f \n");
                }
                else if (nummer == erstesFrei)
                {
                    neu.Append(zweitesFrei.ToString("D10") + " 00001 f \n");
                }
                else if (nummer == zweitesFrei)
                {
                    neu.Append("0000000000 00001 f \n");
                }
                else
                {
                    neu.Append(positionen[nummer].ToString("D10") + " 00000 n \n");
                }
            }
            neu.Append(text.Substring(trailer, text.IndexOf("startxref", trailer, StringComparison.Ordinal) - trailer).Replace("/Info " + infoNummer + " 0 R", ""));
            neu.Append("startxref\n" + xrefNeu + "\n%%EOF\n");
            gespeichert = latin1.GetBytes(neu.ToString());
        }

        private static bool IstJpeg(PdfDictionary bild)
        {
            PdfItem filter = bild.Elements[PdfDictionary.PdfStream.Keys.Filter];
            PdfArray filterliste = filter as PdfArray;
            if (filterliste != null && filterliste.Elements.Count == 1)
            {
                filter = filterliste.Elements[0];
            }
            return filter is PdfName && filter.ToString() == "/DCTDecode";
        }

        /// <summary>
        /// Encodes the JPEG again at the given quality with System.Drawing and keeps the result
        /// where it is smaller. The encoder writes colour JPEGs only, so a CMYK image, and one whose
        /// Decode array maps the original components, stays as it is, and a grey one gets the RGB
        /// colour space.
        /// </summary>
        private static void KodiereJpegNeu(PdfDictionary bild, int qualitaet)
        {
            byte[] vorher = bild.Stream.Value;
            if (bild.Elements.ContainsKey("/Decode"))
            {
                return;
            }
            using (MemoryStream eingabe = new MemoryStream(vorher))
            using (Image bitmap = Image.FromStream(eingabe))
            using (MemoryStream ausgabe = new MemoryStream())
            {
                ImageFlags farbraum = (ImageFlags)bitmap.Flags;
                if ((farbraum & ImageFlags.ColorSpaceCmyk) != 0 || (farbraum & ImageFlags.ColorSpaceYcck) != 0)
                {
                    return;
                }
                ImageCodecInfo jpeg = ImageCodecInfo.GetImageEncoders().First(codec => codec.FormatID == ImageFormat.Jpeg.Guid);
                EncoderParameters parameter = new EncoderParameters(1);
                parameter.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, (long)qualitaet);
                bitmap.Save(ausgabe, jpeg, parameter);
                if (ausgabe.Length >= vorher.Length)
                {
                    return;
                }
                bild.Stream.Value = ausgabe.ToArray();
                bild.Elements.SetName(PdfDictionary.PdfStream.Keys.Filter, "/DCTDecode");
                bild.Elements.Remove(PdfDictionary.PdfStream.Keys.DecodeParms);
                if ((farbraum & ImageFlags.ColorSpaceGray) != 0)
                {
                    bild.Elements.SetName("/ColorSpace", "/DeviceRGB");
                }
            }
        }
        #endregion
    }
}
