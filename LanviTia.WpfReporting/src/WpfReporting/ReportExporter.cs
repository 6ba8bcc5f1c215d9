/*
 * Renders a ReportViewerData either to a PDF file or straight to a printer through the Telerik
 * ReportProcessor. Both public methods build an InstanceReportSource the same way: the data set is
 * bound to the report instance, the report name is applied and every dictionary entry becomes a
 * report parameter, so ReportInstance must be set first. Printing also fixes the paper
 * orientation. The static _isLandscape field carries the requested orientation from PrintDirectly
 * into the QueryPageSettings handler.
 */
using LanviTia.ReportingData;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using Telerik.Reporting;
using Telerik.Reporting.Processing;

namespace LanviTia.WpfReporting
{
    public static class ReportExporter
    {
        /////////////////////////////////////////////////////////////////////////
        // Exports the report to PDF with the given device info parameters
        // Throws Exceptions if there is an error writing the file
        /////////////////////////////////////////////////////////////////////////
        public static void ExportToPdf(ReportViewerData data, string fileName, PaperSizes paperSize, IDictionary<string, string> deviceInfo = null)
        {
            ReportProcessor reportProcessor = new ReportProcessor();

            // RenderReport takes device info as a non-generic Hashtable, so the optional string
            // pairs are copied into one; with no dictionary it stays empty.
            Hashtable deviceInfos = new Hashtable();

            if (deviceInfo != null)
            {
                foreach (var item in deviceInfo)
                {
                    deviceInfos.Add(item.Key, item.Value);
                }
            }

            InstanceReportSource instanceReportSource = new InstanceReportSource();
            
            data.ReportInstance.DataSource = data.DataSet;
            instanceReportSource.ReportDocument = data.ReportInstance;
            instanceReportSource.ReportDocument.DocumentName = data.ReportName;

            // Each key must match a parameter name defined in the report; every value is passed as
            // a string.
            instanceReportSource.Parameters.AddRange(data.ReportParameters
                 .Select(x => new Parameter(x.Key, x.Value)));

            RenderingResult result = reportProcessor.RenderReport("PDF", instanceReportSource, deviceInfos);

            string resultFileName = fileName;

            // With no file name the rendered document's own name and extension are used, e.g.
            // DocumentName "Sales" and Extension "pdf" give Sales.pdf on the user's Desktop.
            if (String.IsNullOrWhiteSpace(fileName))
            {
                fileName = result.DocumentName + "." + result.Extension;

                resultFileName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), fileName);
            }

            // FileMode.Create overwrites any existing file at that path; the whole rendered byte
            // array is written in one call.
            using (FileStream fs = new FileStream(resultFileName, FileMode.Create))
            {
                fs.Write(result.DocumentBytes, 0, result.DocumentBytes.Length);
            }
        }

        /////////////////////////////////////////////////////////////////////////
        // Prints the report on a Printer with the given number of copies
        // Throws Exceptions if there is a printer definition error
        /////////////////////////////////////////////////////////////////////////
        public static void PrintDirectly(ReportViewerData data, string printerName, int numberOfCopies = 1)
        {
            PrintDocument printDoc = new PrintDocument();
            PrintController printCtrl = new StandardPrintController();
            printDoc.PrintController = printCtrl;

            // Stored before the handler is attached so PrintDocOnQueryPageSettings applies the
            // same orientation as this call.
            _isLandscape = data.IsLandscape;

            // This first check runs against the default printer, before any printerName is
            // applied.
            if (!printDoc.PrinterSettings.IsValid)
            {
                throw new Exception("Error: cannot find the default printer.");
            }

            PageSettings wantedPageSettings = null;

            // The new paper size reuses the default paper's name and dimensions and only reorders
            // them, e.g. 850 x 1100 becomes 1100 x 850 for landscape and stays 850 x 1100 for
            // portrait.
            int defaultPaperWidth = printDoc.PrinterSettings.DefaultPageSettings.PaperSize.Width;
            int defaultPaperHeight = printDoc.PrinterSettings.DefaultPageSettings.PaperSize.Height;

            String paperName = printDoc.PrinterSettings.DefaultPageSettings.PaperSize.PaperName;

            if (data.IsLandscape)
            {
                wantedPageSettings = new PageSettings
                {
                    PaperSize = new PaperSize(paperName,
                        Math.Max(defaultPaperHeight, defaultPaperWidth),
                        Math.Min(defaultPaperHeight, defaultPaperWidth)),
                    Landscape = true
                };
            }
            else
            {
                wantedPageSettings = new PageSettings
                {
                    PaperSize = new PaperSize(paperName,
                        Math.Min(defaultPaperHeight, defaultPaperWidth),
                        Math.Max(defaultPaperHeight, defaultPaperWidth)),
                };
            }

            // An empty or whitespace name leaves the default printer selected.
            if (!String.IsNullOrWhiteSpace(printerName))
            {
                // Set the printer name from parameter
                printDoc.PrinterSettings.PrinterName = printerName;
            }

            // Orientation and paper size are written both to the printer defaults and to the
            // document defaults.
            printDoc.PrinterSettings.DefaultPageSettings.Landscape = data.IsLandscape;
            printDoc.PrinterSettings.DefaultPageSettings.PaperSize = wantedPageSettings.PaperSize;
            printDoc.DefaultPageSettings.Landscape = data.IsLandscape;
            printDoc.DefaultPageSettings.PaperSize = wantedPageSettings.PaperSize;
            printDoc.QueryPageSettings += PrintDocOnQueryPageSettings;

            // PrinterSettings.Copies is a short, so the count is narrowed here.
            printDoc.PrinterSettings.Copies = (short)numberOfCopies;

            // Checked again because a printerName that matches no installed printer makes the
            // settings invalid; the exception's parameter name is that printer name.
            if (!printDoc.PrinterSettings.IsValid)
            {
                // Added in case of a User error
                throw new ArgumentException("Invalid Settings", printerName);
            }

            ReportProcessor reportProcessor = new Telerik.Reporting.Processing.ReportProcessor();

            InstanceReportSource instanceReportSource = new InstanceReportSource();
            
            data.ReportInstance.DataSource = data.DataSet;
            instanceReportSource.ReportDocument =  data.ReportInstance;
            instanceReportSource.ReportDocument.DocumentName = data.ReportName;

            instanceReportSource.Parameters.AddRange(data.ReportParameters
                .Select(x => new Parameter(x.Key, x.Value)));

            // PrintReport receives only the PrinterSettings, which now carry the printer name,
            // copy count and the page settings set above.
            reportProcessor.PrintReport(instanceReportSource, printDoc.PrinterSettings);
        }
        /// <summary>
        /// Shared by every call; the handler reads whatever value the latest PrintDirectly call
        /// wrote.
        /// </summary>
        static bool _isLandscape = false;


        // Overwrite default paper settings with new settings for Landscape/Portrait style printing
        private static void PrintDocOnQueryPageSettings(object sender, QueryPageSettingsEventArgs ev)
        {
            int docWidth = ev.PageSettings.PaperSize.Width;
            int docHeight = ev.PageSettings.PaperSize.Height;
            String paperName = ev.PageSettings.PaperSize.PaperName;
            PaperSize newpaperSetting;

            // Landscape puts the longer side in the width, portrait puts it in the height,
            // whatever order the incoming paper size had.
            if (_isLandscape)
            {
                newpaperSetting = new PaperSize(paperName,
                    Math.Max(docHeight, docWidth),
                    Math.Min(docHeight, docWidth));
            }
            else
            {
                newpaperSetting = new PaperSize(paperName,
                    Math.Min(docHeight, docWidth),
                    Math.Max(docHeight, docWidth));
            }

            ev.PageSettings.Landscape = _isLandscape;
            ev.PageSettings.PaperSize = newpaperSetting;
        }
    }
}
