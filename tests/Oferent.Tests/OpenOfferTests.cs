/*
 * Builds offer PDFs with iTextSharp and runs MainVM's private loadFileWorker_DoWork on them by
 * reflection, as a BackgroundWorker would. The OfferData header carries the estimate XML in
 * Base64. The worker's Result is either an Estimate or an object whose ErrorCode says why loading
 * failed. Each test also checks that the stream handed in is closed afterwards.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;
using Oferent.Models;
using Oferent.ViewModels;
using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Text;
using Xunit;

namespace Oferent.Tests
{
    /// <summary>
    /// Open: the worker that OpenExecute starts on the chosen file, loadFileWorker_DoWork.
    /// </summary>
    public class OpenOfferTests
    {
        /// <summary>
        /// An offer PDF as PdfGenerator2 writes it: the estimate's XML in Base64 under OfferData.
        /// </summary>
        static string OfferPdf(string estimateXml)
        {
            // GetTempFileName creates an empty file, and File.Create then overwrites it.
            string path = Path.GetTempFileName();
            using (var output = File.Create(path))
            using (var document = new Document())
            {
                // The writer has to be attached before Open so that the document has an output to
                // go to.
                PdfWriter.GetInstance(document, output);
                document.Open();
                document.Add(new Paragraph("KOSZTORYS OFERTOWY"));
                document.AddHeader("OfferData", Convert.ToBase64String(Encoding.UTF8.GetBytes(estimateXml)));
                document.AddHeader("CodeWO", "0a1b2c3d");
            }
            return path;
        }

        static object Open(Stream file)
        {
            var args = new DoWorkEventArgs(file);
            // The sender is null; the handler takes the stream from args.Argument, which the
            // DoWorkEventArgs constructor set.
            typeof(MainVM).GetMethod("loadFileWorker_DoWork", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(new MainVM(), new object[] { null, args });
            return args.Result;
        }

        [Fact]
        public void ReadsTheEstimateOfTheOfferAndReleasesTheFile()
        {
            string path = OfferPdf("<Estimate><Agency>GMRzeszow</Agency><ProjectId>ZP.1</ProjectId><MinimalExpediteVer>1</MinimalExpediteVer></Estimate>");
            var file = File.OpenRead(path);

            var estimate = Assert.IsType<Estimate>(Open(file));

            Assert.Equal("ZP.1", estimate.ProjectId);
            // A disposed FileStream reports CanRead as false, so the worker has to close the file
            // even when loading succeeds.
            Assert.False(file.CanRead);
            File.Delete(path);
        }

        [Fact]
        public void RejectsAnOfferForANewerProgramAndAFileWithoutOne()
        {
            string newer = OfferPdf("<Estimate><MinimalExpediteVer>3</MinimalExpediteVer></Estimate>");
            string plain = Path.GetTempFileName();
            File.WriteAllText(plain, "not a PDF");

            // A MinimalExpediteVer of 3 asks for a newer program and gives VersionError, while
            // plain text gives InvalidFileFormat.
            foreach (var (path, error) in new[] { (newer, "VersionError"), (plain, "InvalidFileFormat") })
            {
                var file = File.OpenRead(path);
                object result = Open(file);

                // ErrorCode is read by reflection because the error result's type is not named in
                // the tests.
                Assert.Equal(error, result.GetType().GetProperty("ErrorCode").GetValue(result).ToString());
                Assert.False(file.CanRead);
                File.Delete(path);
            }
        }
    }
}
