/*
 * Renders an estimate (sections, items, VAT and totals) as a PDF written to a caller-supplied
 * stream, returning null on success or an exception message on failure. GeneratePdf writes the
 * header paragraphs, then a main table whose rows come from the recursive
 * AddSection/AddSectionItem pair and from AddFooter, then a second page with a summary table from
 * AddSecondSection. Column counts depend on estimate.Settlement: 8 columns normally, 6 when set,
 * and every row-building method must add exactly that many cells per row. A null woCode produces a
 * marked draft; a non-null one adds contractor data, a checksum line and a signature block. Number
 * formatting goes through StringFormatCreator, which changes the current thread's culture before
 * each String.Format call.
 */
using iTextSharp.text.pdf;
using Oferent.Models;
using Oferent.ViewModels;
using System;
using System.IO;
using System.Threading;
using iTextSharp.text;

namespace Oferent.Print
{
    public class PdfGenerator2
    {
        /// <summary>
        /// Set by GeneratePdf and read only for the CPV codes line.
        /// </summary>
        MainVM mainModel;

        /// <summary>
        /// Static because the nested PageEvent class draws page numbers with it; the constructor
        /// must run before any page ends, and each new instance reloads these shared fonts.
        /// </summary>
        public static BaseFont arial;
        public static BaseFont arialBold;

        /// <summary>
        /// The name font10b does not match its size: the constructor creates it at 9 points.
        /// </summary>
        Font font8;
        Font font10;
        Font font8b;
        Font font10b;
        Font font12b;

        /// <summary>
        /// Light green fills header and total cells; light blue fills only the net total cell of
        /// the summary table.
        /// </summary>
        BaseColor colorGreen;
        BaseColor colorBlue;

        /// <summary>
        /// Page footer drawn directly on each page's content layer as the page closes, so it
        /// appears on every page regardless of table flow.
        /// </summary>
        class PageEvent : PdfPageEventHelper
        {
            private string woCode;

            public PageEvent(string woCode)
            {
                // The prefix is added once here, so a null woCode stays null and OnEndPage skips
                // the checksum text.
                this.woCode = woCode == null ? null : "Suma kontrolna: " + woCode;
            }

            /// <summary>
            /// Called by iText for every finished page, including the last one when the document is
            /// closed.
            /// </summary>
            public override void OnEndPage(PdfWriter writer, Document document)
            {
                base.OnEndPage(writer, document);

                PdfContentByte len = writer.DirectContent;
                len.BeginText();
                len.SetFontAndSize(arial, 8);
                // GetLeft(Width / 2) gives the page's horizontal middle and GetBottom(30) a point
                // 30 units above the bottom edge; the page number text starts there rather than
                // being centred on it.
                len.SetTextMatrix(document.PageSize.GetLeft(document.PageSize.Width / 2), document.PageSize.GetBottom(30));
                len.ShowText(document.PageNumber.ToString());
                len.EndText();

                if (woCode != null)
                {
                    len.BeginText();
                    len.SetFontAndSize(arial, 8);
                    // Placed at the left margin on the same baseline as the page number.
                    len.SetTextMatrix(document.PageSize.GetLeft(document.LeftMargin), document.PageSize.GetBottom(30));
                    len.ShowText(woCode);
                    len.EndText();
                }
            }
        }

        public PdfGenerator2()
        {
            // Both fonts load from the system Fonts folder with the iso-8859-2 encoding so Polish
            // characters render, and are embedded in the output PDF.
            arial = BaseFont.CreateFont(Environment.GetFolderPath(Environment.SpecialFolder.Fonts) + "\\arial.ttf", "iso-8859-2", BaseFont.EMBEDDED);
            arialBold = BaseFont.CreateFont(Environment.GetFolderPath(Environment.SpecialFolder.Fonts) + "\\arialbd.ttf", "iso-8859-2", BaseFont.EMBEDDED);
            font8 = new Font(arial, 8);
            font10 = new Font(arial, 10);
            font8b = new Font(arialBold, 8);
            font10b = new Font(arialBold, 9);
            font12b = new Font(arialBold, 12);

            colorGreen = new BaseColor(204, 255, 204);
            colorBlue = new BaseColor(204, 255, 255);
        }

        /// <summary>
        /// Returns null when the PDF was written and the exception message otherwise, so callers
        /// must check the result. woCode selects final versus draft output, and estimateBase64 is
        /// only stored as document metadata.
        /// </summary>
        public string GeneratePdf(Estimate estimate, string woCode, string estimateBase64, MainVM model, Stream stream)
        {
            mainModel = model;
            try
            {
                // Disposing the Document closes it, which is when iText finishes writing the PDF
                // and the metadata headers to the stream.
                using (var doc = new Document())
                {
                    PdfWriter writer = PdfWriter.GetInstance(doc, stream);
                    // Must be attached before doc.Open so the first page also gets the footer.
                    PageEvent pageEvent = new PageEvent(woCode);
                    writer.PageEvent = pageEvent;

                    doc.Open();
                    Paragraph tempHeader = new Paragraph("KOSZTORYS OFERTOWY", font12b);
                    tempHeader.Alignment = Element.ALIGN_CENTER;
                    doc.Add(tempHeader);

                    // Draft mode: a red warning at about 11 points (font10b's 9 + 2) appears at
                    // the top and is repeated at the end of the document.
                    if (woCode == null)
                    {
                        tempHeader = new Paragraph("To nie jest oferta. Zapis tymczasowy oferty - aby wygenerować ofertę użyj przycisku \"Generuj kosztorys\"", new Font(font10b.BaseFont, font10b.Size + 2, Font.NORMAL, BaseColor.Red));
                        tempHeader.SpacingAfter = 10f;
                        tempHeader.SpacingBefore = 10f;
                        doc.Add(tempHeader);
                    }

                    tempHeader = new Paragraph("Nazwa zamówienia: " + estimate.ProjectDescription, font8);
                    tempHeader.SpacingBefore = 10f;
                    doc.Add(tempHeader);
                    tempHeader = new Paragraph("Numer zamówienia: " + estimate.ProjectId, font8);
                    doc.Add(tempHeader);
                    tempHeader = new Paragraph("Adres obiektu: " + estimate.Location, font8);
                    doc.Add(tempHeader);
                    tempHeader = new Paragraph("Nazwa zamawiającego: " + estimate.Awarding, font8);
                    doc.Add(tempHeader);
                    // The contractor's name and address appear only in final output.
                    if (woCode != null)
                    {
                        tempHeader = new Paragraph("Nazwa wykonawcy: " + estimate.CompanyName + " " + estimate.AddressLine1 + " " + estimate.AddressLine2 + " " +
                            estimate.ZipCode + " " + estimate.City, font8);
                        doc.Add(tempHeader);
                    }
                    tempHeader = new Paragraph("Data opracowania: " + estimate.GetCompilationDate(), font8);
                    doc.Add(tempHeader);
                    // The CPV codes come from the model's current estimate, not from the estimate
                    // argument.
                    tempHeader = new Paragraph("Kody CPV: " + mainModel.CurrentEstimate.CPV, font8);
                    tempHeader.SpacingAfter = 30f;
                    doc.Add(tempHeader);

                    // Seven header texts fill eight columns because the unit column (index 4)
                    // spans two cells in the non-settlement layout; with Settlement the unit price
                    // (index 5) is dropped, leaving six cells for six columns.
                    string[] mainHeaders = { "Numer działu \n STWiORB", "Numer pozycji \n w dziale", "Podstawa \n wyceny",
                        "Nazwa i opis pozycji kosztorysu \n (bez obliczenia ilości jednostek miary)", "Jednostka miary", "Cena jednostkowa\n netto (" + estimate.Currency + ")", "Wartość \n netto (" + estimate.Currency + ")" };
                    // Second header row for the non-settlement layout, with one cell per column;
                    // only the two cells under the spanned unit header carry text.
                    string[] subHeaders = { "", "", "", "", "Nazwa", "Ilość", "", "" };

                    // Six columns with Settlement: section, position, basis, description, unit,
                    // value. Otherwise eight, adding quantity and unit price.
                    PdfPTable table = new PdfPTable(estimate.Settlement ? 6 : 8);
                    table.WidthPercentage = 100;
                    float[] widths = estimate.Settlement ? new float[] { 1.5f, 2f, 2f, 8f, 2f, 3f } : new float[] { 1.5f, 2f, 2f, 8f, 1.8f, 1.8f, 3f, 3f };
                    table.SetWidths(widths);
                    // Header rows repeat at the top of each page the table spans; raised to 2
                    // below when the sub-header row exists.
                    table.HeaderRows = 1;

                    for (int i = 0; i < mainHeaders.Length; i++)
                    {
                        if (estimate.Settlement && i == 5)
                        {
                            continue;
                        }
                        // Index 0 and index 3 are built from mixed bold and regular chunks, so
                        // they bypass the plain mainHeaders text and continue past the generic
                        // cell code.
                        if (i == 0)
                        {
                            Phrase phr = new Phrase();
                            phr.Add(new Chunk("Numer działu", font8b));
                            phr.Add(new Chunk("\nSTWiORB", font8));
                            PdfPCell tempCell = new PdfPCell(phr);
                            tempCell.BackgroundColor = colorGreen;
                            table.AddCell(tempCell);
                            continue;
                        }
                        else if (i == 3)
                        {
                            Phrase phr = new Phrase();
                            phr.Add(new Chunk("Nazwa i ", font8b));
                            phr.Add(new Chunk("opis ", font8));
                            phr.Add(new Chunk("pozycji kosztorysu \n (bez obliczenia ilości jednostek miary)", font8b));
                            PdfPCell tempCell = new PdfPCell(phr);
                            tempCell.BackgroundColor = colorGreen;
                            table.AddCell(tempCell);
                            continue;
                        }
                        PdfPCell cell = new PdfPCell(new Phrase(mainHeaders[i], font8b));
                        cell.BackgroundColor = colorGreen;
                        // The two-column span lets the unit header sit above both the unit name
                        // and quantity sub-columns.
                        if (i == 4 && estimate.Settlement == false)
                        {
                            cell.Colspan = 2;
                        }
                        table.AddCell(cell);
                    }
                    if(estimate.Settlement == false)
                    {
                        table.HeaderRows = 2;
                        for(int i = 0; i < subHeaders.Length; i++)
                        {
                            if(estimate.Settlement == true && (i == 6 || i == 5))
                            {
                                continue;
                            }
                            PdfPCell cell = new PdfPCell(new Phrase(subHeaders[i], font8b));
                            // Only the "Nazwa" and "Ilość" sub-headers are centred under the
                            // spanned header.
                            if(i == 4 || i == 5)
                            {
                                cell.HorizontalAlignment = Element.ALIGN_CENTER;
                            }
                            cell.BackgroundColor = colorGreen;
                            table.AddCell(cell);
                        }
                    }

                    // Only top-level sections are iterated here; AddSection recurses into nested
                    // sections itself.
                    foreach (EstimateSection section in estimate.EstimateSections)
                    {
                        AddSection(table, section);
                    }

                    // The footer rows are added to the same table so they follow the last item
                    // row.
                    AddFooter(table, estimate);

                    doc.Add(table);
                    // The summary table always starts on a new page.
                    doc.NewPage();

                    tempHeader = new Paragraph("Tabela elementów scalonych", font10b);
                    tempHeader.Alignment = Element.ALIGN_CENTER;

                    doc.Add(tempHeader);
                    tempHeader = new Paragraph("Nazwa zamówienia: " + estimate.ProjectDescription, font8b);
                    tempHeader.SpacingAfter = 10f;
                    tempHeader.SpacingBefore = 10f;
                    doc.Add(tempHeader);

                    PdfPTable secondTable = new PdfPTable(3);
                    secondTable.WidthPercentage = 60;
                    // Alignment 0 is left, so the 60%-wide table sits against the left margin.
                    secondTable.HorizontalAlignment = 0;

                    string[] headersSheetTwo = { "Lp.", "Rodzaj robót", "Wartość inwestycji netto \n (bez podatku VAT) [" + estimate.CurrencyCode + "]" };
                    foreach (string s in headersSheetTwo)
                    {
                        PdfPCell cell = new PdfPCell(new Phrase(s, font8b));
                        cell.BackgroundColor = colorGreen;
                        secondTable.AddCell(cell);
                    }
                    // AddSecondSection fills the data and total rows below these three header
                    // cells.
                    AddSecondSection(secondTable, estimate);

                    doc.Add(secondTable);

                    // Final output ends with the checksum in bold plus a right-aligned signature
                    // placeholder, indented 200 units from the right margin.
                    if (woCode != null)
                    {
                        tempHeader = new Paragraph("Suma kontrolna: " + woCode, font10b); ;
                        tempHeader.SpacingAfter = 10f;
                        tempHeader.SpacingBefore = 10f;
                        doc.Add(tempHeader);

                        tempHeader = new Paragraph("............................   ", font8);
                        tempHeader.Alignment = Element.ALIGN_RIGHT;
                        tempHeader.IndentationRight = 200;
                        doc.Add(tempHeader);

                        tempHeader = new Paragraph("miejsce na podpis i pieczątkę", font8);
                        tempHeader.Alignment = Element.ALIGN_RIGHT;
                        tempHeader.IndentationRight = 200;
                        doc.Add(tempHeader);

                        tempHeader = new Paragraph("wykonawcy     ", font8);
                        tempHeader.Alignment = Element.ALIGN_RIGHT;
                        tempHeader.IndentationRight = 200;
                        doc.Add(tempHeader);
                    }
                    else
                    {
                        // Same draft warning as the top of the document.
                        tempHeader = new Paragraph("To nie jest oferta. Zapis tymczasowy oferty - aby wygenerować ofertę użyj przycisku \"Generuj kosztorys\"", new Font(font10b.BaseFont, font10b.Size + 2, Font.NORMAL, BaseColor.Red));
                        tempHeader.SpacingAfter = 10f;
                        tempHeader.SpacingBefore = 10f;
                        doc.Add(tempHeader);
                    }
                    // Stored as document header metadata before the using block closes the
                    // document, so they are written with it.
                    doc.AddHeader("OfferData", estimateBase64);
                    doc.AddHeader("CodeWO", woCode);
                }
            }
            catch (Exception e)
            {
                // Any failure during rendering, including a missing font file or a null estimate
                // field that is dereferenced, surfaces only as this message.
                return e.Message;
            }
            return null;
        }

        /// <summary>
        /// Writes one section row and then, depth-first, its items followed by its nested sections,
        /// so the table reads in outline order. Each row must add 8 cells, or 6 when Settlement is
        /// set, to stay aligned with the header columns.
        /// </summary>
        private void AddSection(PdfPTable table, EstimateSection section)
        {
            // Section rows show only the identifier, the description and the section sum; the
            // other cells stay empty.
            PdfPCell cell = new PdfPCell(new Phrase(section.EstimateSectionId, font8b));
            table.AddCell(cell);

            cell = new PdfPCell();
            table.AddCell(cell);

            cell = new PdfPCell();
            table.AddCell(cell);

            cell = new PdfPCell(new Phrase(section.Description, font8b));
            table.AddCell(cell);

            cell = new PdfPCell();
            table.AddCell(cell);

            // Quantity and unit price columns exist only outside Settlement mode, so their
            // placeholder cells are conditional too.
            if (section.ParentEstimate.Settlement == false)
            {
                cell = new PdfPCell();
                table.AddCell(cell);

                cell = new PdfPCell();
                table.AddCell(cell);
            }

            // StringFormatCreator runs before String.Format because arguments are evaluated first,
            // so the sum is formatted with ExtendedNetPriceDecimalPlaces digits.
            cell = new PdfPCell(new Phrase(String.Format(StringFormatCreator(section.ParentEstimate.ExtendedNetPriceDecimalPlaces), section.SectionSum), font8b));
            cell.HorizontalAlignment = Element.ALIGN_RIGHT;
            table.AddCell(cell);

            foreach (EstimateItem item in section.EstimateItems)
            {
                AddSectionItem(table, item);
            }

            // Recursion depth follows the section nesting in the model.
            foreach (EstimateSection secondSection in section.EstimateSections)
            {
                AddSection(table, secondSection);
            }
        }

        /// <summary>
        /// Writes one item row in the same column order as the headers: item number, item id,
        /// specification number, description, unit, then quantity and unit price when not in
        /// Settlement mode, then the extended net amount.
        /// </summary>
        private void AddSectionItem(PdfPTable table, EstimateItem sectionItem)
        {
            PdfPCell cell = new PdfPCell(new Phrase(sectionItem.ItemNo, font8));
            table.AddCell(cell);

            cell = new PdfPCell(new Phrase(sectionItem.ItemID, font8));
            table.AddCell(cell);

            cell = new PdfPCell(new Phrase(sectionItem.SpecificationNo, font8));
            table.AddCell(cell);

            // The supplemental description, when present, goes on a new line in the same cell.
            cell = new PdfPCell(new Phrase(string.IsNullOrEmpty(sectionItem.SupplementalDescription) ? sectionItem.Description :
                sectionItem.Description + " \n " + sectionItem.SupplementalDescription, font8));
            table.AddCell(cell);

            cell = new PdfPCell(new Phrase(sectionItem.Units, font8));
            cell.HorizontalAlignment = Element.ALIGN_RIGHT;
            table.AddCell(cell);

            if (sectionItem.ParentEstimate.Settlement == false)
            {
                // Each numeric column uses its own precision; for example with
                // QuantityDecimalPlaces = 3, a quantity of 12.5 prints as 12.500 with the current
                // culture's separators.
                cell = new PdfPCell(new Phrase(String.Format(StringFormatCreator(sectionItem.ParentEstimate.QuantityDecimalPlaces), sectionItem.Quantity), font8));
                cell.HorizontalAlignment = Element.ALIGN_RIGHT;
                table.AddCell(cell);

                cell = new PdfPCell(new Phrase(String.Format(StringFormatCreator(sectionItem.ParentEstimate.NetBidDecimalPlaces), sectionItem.NetUnitPrice), font8));
                cell.HorizontalAlignment = Element.ALIGN_RIGHT;
                table.AddCell(cell);
            }

            cell = new PdfPCell(new Phrase(string.Format(StringFormatCreator(sectionItem.ParentEstimate.ExtendedNetPriceDecimalPlaces), sectionItem.ExtendedNetAmount), font8));
            cell.HorizontalAlignment = Element.ALIGN_RIGHT;
            table.AddCell(cell);
        }

        /// <summary>
        /// Adds the bottom rows of the main table: a green net total row, one row per non-sum VAT
        /// entry, and a green gross total row. Each row has the same 8 or 6 cell layout as section
        /// rows.
        /// </summary>
        private void AddFooter(PdfPTable table, Estimate estimate)
        {
            PdfPCell cell = new PdfPCell();
            cell.BackgroundColor = colorGreen;
            table.AddCell(cell);

            cell = new PdfPCell();
            cell.BackgroundColor = colorGreen;
            table.AddCell(cell);

            cell = new PdfPCell();
            cell.BackgroundColor = colorGreen;
            table.AddCell(cell);

            cell = new PdfPCell(new Phrase("Razem netto:", font8b));
            cell.BackgroundColor = colorGreen;
            table.AddCell(cell);

            cell = new PdfPCell();
            cell.BackgroundColor = colorGreen;
            table.AddCell(cell);

            // The two extra placeholders keep the total in the last column when the table has
            // eight columns.
            if (estimate.Settlement == false)
            {
                cell = new PdfPCell();
                cell.BackgroundColor = colorGreen;
                table.AddCell(cell);

                cell = new PdfPCell();
                cell.BackgroundColor = colorGreen;
                table.AddCell(cell);
            }

            // The net total uses NetBidDecimalPlaces here, while section and item amounts use
            // ExtendedNetPriceDecimalPlaces.
            cell = new PdfPCell(new Phrase(String.Format(StringFormatCreator(estimate.NetBidDecimalPlaces), estimate.NetBidTotal), font8b));
            cell.HorizontalAlignment = Element.ALIGN_RIGHT;
            cell.BackgroundColor = colorGreen;
            table.AddCell(cell);

            foreach (var tuple in estimate.VatsSorted)
            {
                // Entries marked as sums are skipped, so only individual VAT rates get a row.
                if (!tuple.IsSum)
                {
                    cell = new PdfPCell();
                    table.AddCell(cell);

                    cell = new PdfPCell();
                    table.AddCell(cell);

                    cell = new PdfPCell();
                    table.AddCell(cell);

                    cell = new PdfPCell(new Phrase("Podatek VAT " + tuple.VatString, font8));
                    table.AddCell(cell);

                    cell = new PdfPCell();
                    table.AddCell(cell);

                    if (estimate.Settlement == false)
                    {
                        cell = new PdfPCell();
                        table.AddCell(cell);

                        cell = new PdfPCell();
                        table.AddCell(cell);
                    }

                    // Formatted with VATBidDecimalPlaces, independent of the net and gross
                    // precision.
                    cell = new PdfPCell(new Phrase(String.Format(StringFormatCreator(estimate.VATBidDecimalPlaces), tuple.VatSum), font8));
                    cell.HorizontalAlignment = Element.ALIGN_RIGHT;
                    table.AddCell(cell);
                }
            }

            cell = new PdfPCell();
            cell.BackgroundColor = colorGreen;
            table.AddCell(cell);

            cell = new PdfPCell();
            cell.BackgroundColor = colorGreen;
            table.AddCell(cell);

            cell = new PdfPCell();
            cell.BackgroundColor = colorGreen;
            table.AddCell(cell);

            cell = new PdfPCell(new Phrase("Razem brutto:", font8b));
            cell.BackgroundColor = colorGreen;
            table.AddCell(cell);

            cell = new PdfPCell();
            cell.BackgroundColor = colorGreen;
            table.AddCell(cell);

            if (estimate.Settlement == false)
            {
                cell = new PdfPCell();
                cell.BackgroundColor = colorGreen;
                table.AddCell(cell);

                cell = new PdfPCell();
                cell.BackgroundColor = colorGreen;
                table.AddCell(cell);
            }

            cell = new PdfPCell(new Phrase(String.Format(StringFormatCreator(estimate.GrossBidDecimalPlaces), estimate.GrossBidTotal), font8b));
            cell.HorizontalAlignment = Element.ALIGN_RIGHT;
            cell.BackgroundColor = colorGreen;
            table.AddCell(cell);
        }

        /// <summary>
        /// Fills the three-column summary table with one row per top-level section (number,
        /// description, sum), then net total, VAT and gross total rows whose labels span the first
        /// two columns. Nested sections are not listed here; only their parents' SectionSum
        /// appears.
        /// </summary>
        private void AddSecondSection(PdfPTable table, Estimate estimate)
        {
            PdfPCell cell = null;
            foreach (EstimateSection section in estimate.EstimateSections)
            {
                cell = new PdfPCell(new Phrase(section.EstimateSectionId, font8));
                table.AddCell(cell);
                cell = new PdfPCell(new Phrase(section.Description, font8));
                table.AddCell(cell);
                // Section sums here use NetBidDecimalPlaces, unlike the main table, which uses
                // ExtendedNetPriceDecimalPlaces.
                cell = new PdfPCell(new Phrase(String.Format(StringFormatCreator(estimate.NetBidDecimalPlaces), section.SectionSum), font8));
                cell.HorizontalAlignment = Element.ALIGN_RIGHT;
                table.AddCell(cell);
            }

            // Colspan 2 makes the label and the value fill one three-column row.
            cell = new PdfPCell(new Phrase("Razem (netto)", font8b));
            cell.Colspan = 2;
            cell.BackgroundColor = colorGreen;
            table.AddCell(cell);

            cell = new PdfPCell(new Phrase(String.Format(StringFormatCreator(estimate.NetBidDecimalPlaces), estimate.NetBidTotal), font8b));
            cell.BackgroundColor = colorBlue;
            cell.HorizontalAlignment = Element.ALIGN_RIGHT;
            table.AddCell(cell);

            // VAT rows follow the same filter as AddFooter, so both tables list the same rates.
            foreach (var tuple in estimate.VatsSorted)
            {
                if (!tuple.IsSum)
                {
                    cell = new PdfPCell(new Phrase("Podatek VAT " + tuple.VatString, font8));
                    cell.Colspan = 2;
                    table.AddCell(cell);

                    cell = new PdfPCell(new Phrase(String.Format(StringFormatCreator(estimate.VATBidDecimalPlaces), tuple.VatSum), font8));
                    cell.HorizontalAlignment = Element.ALIGN_RIGHT;
                    table.AddCell(cell);
                }
            }

            cell = new PdfPCell(new Phrase("Razem (brutto)", font8b)); 
            cell.BackgroundColor = colorGreen;
            cell.Colspan = 2;
            table.AddCell(cell);

            cell = new PdfPCell(new Phrase(String.Format(StringFormatCreator(estimate.GrossBidDecimalPlaces), estimate.GrossBidTotal), font8b));
            cell.BackgroundColor = colorGreen;
            cell.HorizontalAlignment = Element.ALIGN_RIGHT;
            table.AddCell(cell);
        }

        /// <summary>
        /// Returns a fixed composite format and applies the precision by changing the current
        /// thread's culture, so the returned string is only correct for a String.Format call made
        /// right afterwards on the same thread. For example, places = 2 makes {0:n} print 1234.5 as
        /// 1,234.50 under an English culture, with the group and decimal separators taken from
        /// whatever culture the thread uses.
        /// </summary>
        private string StringFormatCreator(int places)
        {
            // This change stays on the thread after GeneratePdf returns, and it also affects any
            // other "n" formatting done later on that thread.
            Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalDigits = places;

            return "{0:n}";
        }
    }
}
