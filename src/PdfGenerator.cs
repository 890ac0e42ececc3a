/*
 * Writes a one-page link report to a PDF file with iTextSharp. GeneratePDF opens the document,
 * then drawHeader paints the banner, date, gradient rule, title, note and footer band at fixed
 * page coordinates. Two blank spacer tables push the flowing content below that header. Next, the
 * site/link table and the per-rate results table flow in through DrawTable. The cell helpers share
 * the static colours and fonts, so all tables keep one look.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.Windows;
using System.Windows.Threading;

namespace SkyLink
{
    class PdfGenerator
    {
        /// <summary>
        /// Colours are built once and shared by every report: light grey for label and first-column
        /// backgrounds, mid grey for cell borders, darker grey for the date text.
        /// </summary>
        private static BaseColor grey = new BaseColor(0xEA, 0xEA, 0xEA);
        private static BaseColor bordergrey = new BaseColor(0xB3, 0xB3, 0xB3);
        private static BaseColor textGrey = new BaseColor(0x79, 0x79, 0x79);
        private static BaseColor white = BaseColor.White;

        /// <summary>
        /// Fonts are resolved when the class is first used and reused by every cell helper; both
        /// 8-point fonts are for table text, one black and one white on blue headers.
        /// </summary>
        private static Font arialBlack = FontFactory.GetFont("Arial", 8, BaseColor.Black);
        private static Font arialWhite= FontFactory.GetFont("Arial", 8, BaseColor.White);
        private static Font arialHeader= FontFactory.GetFont("Arial", 14, BaseColor.White);
        private static Font arialFooter = FontFactory.GetFont("Arial", 9, new BaseColor(0x6E, 0x6E, 0x6E));

        /// <summary>
        /// Order matters: the header must be painted and its spacers added before the tables, or
        /// the tables would start at the top edge and overlap the banner.
        /// </summary>
        public static void GeneratePDF(SiteDataItem data, List<VHT11AX> list, string path)
        {
            // FileMode.Create overwrites any existing file at the path.
            FileStream fs = new FileStream(path, FileMode.Create);
            // 612 by 792 points is US Letter (8.5 by 11 inches at 72 points per inch).
            Document document = new Document(new Rectangle(612, 792));
            // Negative left and right margins widen the flowing content area past the page edges;
            // top and bottom margins of zero let flow start at the very top, which is why the
            // header adds spacers.
            document.SetMargins(-31, -20, 0, 0);
            PdfWriter writer = PdfWriter.GetInstance(document, fs);
            document.Open();
            drawHeader(document, writer, false, path);

            PdfPTable tableSitesAndLink = createTable1(data);
            tableSitesAndLink.TotalWidth = 540;
            // Twenty points of space before the first table, on top of the header spacers.
            DrawTable(document, 20f, 1f, tableSitesAndLink);

            PdfPTable tableForResults = CreateResultsTable(list);
            DrawTable(document, 0.5f, 1f, tableForResults);

            // Closing the document finishes writing the PDF into the file stream.
            writer.Flush();
            document.Close();
        }

        private static void drawHeader(Document document, PdfWriter writer, bool addPage, string url)
        {
            // Same header with no duration value.
            drawHeader(document, writer, addPage, url, null);
        } 

        private static void drawHeader(Document document, PdfWriter writer, bool addPage, string url, string duration)
        {
            if (addPage)
            {
                // Only callers that pass true start a new page; GeneratePDF passes false so the
                // header lands on page one.
                document.NewPage();
            }
            // The direct content layer draws at absolute page coordinates, independent of where
            // flowing content currently is.
            PdfContentByte directContent = writer.DirectContent;
            addLogo(writer, document, "banner.png", 20, 750);

            Font footerFont = FontFactory.GetFont("Arial", 9, textGrey);

            // Uses the local machine date, for example 2024-03-05 style output, as the report
            // stamp right-aligned at y 765.
            DateTime currentTime = DateTime.Now;
            string formattedDate = currentTime.ToString("yyyy-MM-dd");
            Phrase footerText = new Phrase("Report Generated on: " + formattedDate, footerFont);
            directContent.SetRgbColorFill(0, 0, 0);
            ColumnText.ShowTextAligned(directContent, Element.ALIGN_RIGHT, footerText, document.Right - 60, 765, 0);

            //Header Line 
            directContent.SaveState();
            
            // The rule under the banner spans the content width at y 750 and is split into three
            // equal segments, each stroked in a slightly different blue.
            int numSegments = 3;
            float segmentSpacing = (document.Right - document.Left) / numSegments; 

            // These are integer divisions done before conversion to float, so the steps are 6, 15
            // and 13 rather than fractions.
            float colorStep1 = 20 / numSegments;
            float colorStep2 = 45 / numSegments;
            float colorStep3 = 41 / numSegments;

            for (int i = 0; i < numSegments; i++) {
                float x1 = document.Left + i * segmentSpacing;
                float x2 = x1 + segmentSpacing;
                // Tracing the steps, segment 0 is (30,158,214), segment 1 is (36,173,227) and
                // segment 2 is (42,188,240).
                int red =(int)( 30 + i * colorStep1);   
                int green =(int)( 158 + i * colorStep2); 
                int blue =(int)( 214 + i * colorStep3); 
                directContent.SetRgbColorStroke(red, green, blue);
                directContent.SetLineWidth(2);
                directContent.MoveTo(x1, 750);
                directContent.LineTo(x2, 750);
                directContent.Stroke();
            }

            // Restoring drops the stroke colour and width so later drawing is not affected.
            directContent.RestoreState();


            //Draw Rate Titles
            Font titleFont = FontFactory.GetFont("Arial", 15, Font.BOLD, BaseColor.Black); 
            Phrase titlePhrase = new Phrase("Site-to-Site Link Performance Metrics", titleFont);
            
            // Centred on the physical page width rather than the content area, at y 730 below the
            // rule.
            ColumnText.ShowTextAligned(directContent, Element.ALIGN_CENTER, titlePhrase, document.PageSize.Width / 2,730, 0);

            directContent.SetRgbColorFill(0, 0, 0);

            // Create a Phrase object
            Phrase notePhrase = new Phrase("Note: The highlighted entries above indicate supported data rates with configured fade margin.", arialFooter);

            // The note sits at y 50, just above the grey footer band.
            ColumnText.ShowTextAligned(directContent, Element.ALIGN_LEFT, notePhrase, 35, 50, 0);

            Phrase footer1 = new Phrase("Contact Us: sales@vendor.example", arialFooter);
            Phrase footer2 = new Phrase("https://www.vendor.example", arialFooter);

            // The footer band covers the content width from the page bottom up to 35 points; the
            // two footer lines are drawn inside it at y 15.
            float rectX = document.Left;
            float rectWidth = document.Right-rectX;
            float rectY = 0;
            float rectHeight = 35;

            // Saving and restoring keeps the light grey fill from carrying over to the text drawn
            // next.
            directContent.SaveState();
            directContent.SetRgbColorFill(240, 240, 240);

            // Draw background
            directContent.Rectangle(rectX, rectY, rectWidth, rectHeight);
            directContent.Fill();
            directContent.RestoreState();

            ColumnText.ShowTextAligned(directContent, Element.ALIGN_LEFT, footer1, 35, 15, 0);
            ColumnText.ShowTextAligned(directContent, Element.ALIGN_RIGHT, footer2, document.Right - 60, 15, 0);
            // Each spacer adds a blank table row plus a newline, moving the flow position down so
            // the tables begin below the absolutely drawn header.
            drawSpace(document, writer);
            drawSpace(document, writer);
        }

        private static PdfPTable invTable()
        {
            // Two borderless cells holding only spaces give an invisible row whose height comes
            // from the default font line.
            PdfPTable tableDurationData = new PdfPTable(2);
            PdfPCell newCell1 = new PdfPCell(new Phrase("         "));
            PdfPCell newCell2 = new PdfPCell(new Phrase("         "));
            newCell1.Border = 0;
            newCell2.Border = 0;
            tableDurationData.AddCell(newCell1);
            tableDurationData.AddCell(newCell2);
            return tableDurationData;
        }

        private static void drawSpace(Document document, PdfWriter writer)
        {
            // A DocumentException while adding the spacer is ignored, so the report continues with
            // less top spacing.
            PdfPTable gapTable = invTable();
            try
            {
                document.Add(gapTable);
                document.Add(Chunk.Newline);
            }
            catch (DocumentException)
            {
            }
            
        }

        static void drawLine(PdfWriter writer, double x1, double y1, double x2, double y2)
        {
            // Strokes one segment from (x1,y1) to (x2,y2) on the absolute layer in the same blue
            // as the table headers.
            PdfContentByte cb = writer.DirectContent;
            cb.SetColorStroke(new BaseColor(0x20, 0x9C, 0xFC));

            cb.FillStroke();
            
            cb.MoveTo(x1, y1);
            cb.LineTo(x2, y2);
            cb.ClosePathStroke();
        }


        static void DrawTable(Document doc, float spacing, float spacingAfter, IElement table)
        {
            // Wrapping the table in a paragraph is what lets SpacingBefore and SpacingAfter put
            // vertical gaps around it.
            Paragraph paragraph = new Paragraph();
            paragraph.Add(table);
            paragraph.SpacingBefore = spacing;
            paragraph.SpacingAfter = spacingAfter;
            doc.Add(paragraph);
        }

        private static void addLogo(PdfWriter writer, Document document, String imageName, float x, float y)
        {
            // Any failure loading or placing the image is caught and ignored, so the report is
            // still produced without the banner.
            try
            {
                // Manifest resource names are prefixed with the assembly's default namespace, so
                // "banner.png" is looked up as "SkyLink.banner.png".
                string fileName = "SkyLink." + imageName;
                Assembly assembly = Assembly.GetExecutingAssembly();
                Stream stream = assembly.GetManifestResourceStream(fileName);
                iTextSharp.text.Image image = iTextSharp.text.Image.GetInstance(stream);
                image.BackgroundColor = BaseColor.White;
                // ScaleToFit keeps the aspect ratio while fitting inside 200 by 60 points; the
                // absolute position sets its bottom-left corner.
                image.ScaleToFit(200, 60);
                image.SetAbsolutePosition(x, y);
                document.Add(image);

            }
            catch (Exception ex)
            {

            }
        }

        
        static PdfPTable createTable1(SiteDataItem data)
        {
            // Five columns: one label column, then two for each site, so per-site values span 2
            // and link-wide values span 4.
            PdfPTable tableSitesAndLink = new PdfPTable(5);


            // An empty borderless corner cell sits above the label column so the two site headers
            // line up over their value columns.
            tableSitesAndLink.AddCell(NoBorderCell(""));

            tableSitesAndLink.AddCell(BorderCellHeader(BorderCellW("Site 1", 2)));
            tableSitesAndLink.AddCell(BorderCellHeader(BorderCellW("Site 2", 2)));
            // Each row here already fills all five columns, so CompleteRow just ends it.
            tableSitesAndLink.CompleteRow();

            tableSitesAndLink.AddCell(BorderCellT("Name"));
            tableSitesAndLink.AddCell(BorderCell(data.SiteName1, 2));
            tableSitesAndLink.AddCell(BorderCell(data.SiteName2, 2));
            tableSitesAndLink.CompleteRow();

            tableSitesAndLink.AddCell(BorderCellT("Model"));
            tableSitesAndLink.AddCell(BorderCell(data.ModelName1, 2));
            tableSitesAndLink.AddCell(BorderCell(data.ModelName2, 2));
            tableSitesAndLink.CompleteRow();

            tableSitesAndLink.AddCell(BorderCellT("Antenna Gain"));
            // Values are strings joined with unit text, so a null field prints as just the unit,
            // e.g. " dBi".
            tableSitesAndLink.AddCell(BorderCell(data.AntennaGain1 + " dBi", 2));
            tableSitesAndLink.AddCell(BorderCell(data.AntennaGain2 + " dBi", 2));
            tableSitesAndLink.CompleteRow();

            tableSitesAndLink.AddCell(BorderCellT("Cable Loss"));
            tableSitesAndLink.AddCell(BorderCell(data.CableLoss1 + " dB", 2));
            tableSitesAndLink.AddCell(BorderCell(data.CableLoss2 + " dB", 2));
            tableSitesAndLink.CompleteRow();

            tableSitesAndLink.AddCell(BorderCellT("GPS"));
            tableSitesAndLink.AddCell(BorderCell(data.SiteGPS1, 2));
            tableSitesAndLink.AddCell(BorderCell(data.SiteGPS2, 2));
            tableSitesAndLink.CompleteRow();

            // A single borderless cell spanning all five columns at a fixed 11.5-point height
            // separates per-site rows from link-wide rows.
            tableSitesAndLink.AddCell(NoBorderCell("", 5, 11.5f));
            tableSitesAndLink.CompleteRow();

            PdfPCell topAreaKeyCell0 = BorderCellT("Distance");
            PdfPCell topAreaValueCell0 = BorderCell(data.distance + " Km" , 4);
            tableSitesAndLink.AddCell(topAreaKeyCell0); tableSitesAndLink.AddCell(topAreaValueCell0);
            tableSitesAndLink.CompleteRow();

            PdfPCell topAreaKeyCell1 = BorderCellT("Frequency");
            PdfPCell topAreaValueCell1 = BorderCell(data.frequency + " MHz", 4);
            tableSitesAndLink.AddCell(topAreaKeyCell1); tableSitesAndLink.AddCell(topAreaValueCell1);
            tableSitesAndLink.CompleteRow();

            PdfPCell topAreaKeyCell2 = BorderCellT("Bandwidth");
            PdfPCell topAreaValueCell2 = BorderCell(data.bandwidth, 4);
            tableSitesAndLink.AddCell(topAreaKeyCell2); tableSitesAndLink.AddCell(topAreaValueCell2);
            tableSitesAndLink.CompleteRow();

            PdfPCell topAreaKeyCell3 = BorderCellT("Fade Margin");
            PdfPCell topAreaValueCell3 = BorderCell(data.fadeMargin + " dB", 4);
            tableSitesAndLink.AddCell(topAreaKeyCell3); tableSitesAndLink.AddCell(topAreaValueCell3);
            tableSitesAndLink.CompleteRow();

            PdfPCell topAreaKeyCell4 = BorderCellT("Calculated RSSI");
            PdfPCell topAreaValueCell4 = BorderCell(data.calcRSSI + " dBm", 4);
            tableSitesAndLink.AddCell(topAreaKeyCell4); tableSitesAndLink.AddCell(topAreaValueCell4);
            tableSitesAndLink.CompleteRow();

            return tableSitesAndLink;
        }

        static PdfPTable createTable2(SiteDataItem data)
        {
            // Builds only the five link-wide rows, with a label plus a value spanning four
            // columns, and unit text spelled "KM", "Mhz" and "dB".
            PdfPTable tableKeyValues = new PdfPTable(5);

            PdfPCell topAreaKeyCell0 = BorderCellT("Distance");
            PdfPCell topAreaValueCell0 = BorderCell(data.distance + " KM", 4);
            tableKeyValues.AddCell(topAreaKeyCell0); tableKeyValues.AddCell(topAreaValueCell0);
            tableKeyValues.CompleteRow();

            PdfPCell topAreaKeyCell1 = BorderCellT("Frequency");
            PdfPCell topAreaValueCell1 = BorderCell(data.frequency + " Mhz", 4);
            tableKeyValues.AddCell(topAreaKeyCell1); tableKeyValues.AddCell(topAreaValueCell1);
            tableKeyValues.CompleteRow();

            PdfPCell topAreaKeyCell2 = BorderCellT("Bandwidth");
            PdfPCell topAreaValueCell2 = BorderCell(data.bandwidth, 4);
            tableKeyValues.AddCell(topAreaKeyCell2); tableKeyValues.AddCell(topAreaValueCell2);
            tableKeyValues.CompleteRow();
            
            PdfPCell topAreaKeyCell3 = BorderCellT("Fade Margin");
            PdfPCell topAreaValueCell3 = BorderCell(data.fadeMargin +" dB", 4);
            tableKeyValues.AddCell(topAreaKeyCell3); tableKeyValues.AddCell(topAreaValueCell3);
            tableKeyValues.CompleteRow();

            PdfPCell topAreaKeyCell4 = BorderCellT("Calculated RSSI");
            PdfPCell topAreaValueCell4 = BorderCell(data.calcRSSI + " dB", 4);
            tableKeyValues.AddCell(topAreaKeyCell4); tableKeyValues.AddCell(topAreaValueCell4);
            tableKeyValues.CompleteRow();

            return tableKeyValues;
        }

        private static PdfPTable CreateResultsTable(List<VHT11AX> list)
        {

            // Widths are relative: they sum to 496, so the MCS column gets 47/496 of the table
            // width and the throughput column 99/496.
            float[] widths = new float[] { 47f, 70f, 70f, 70f, 70f,70f,99f};
            PdfPTable table1 = new PdfPTable(7);
            table1.SetWidths(widths);
            table1.AddCell(addLabelH("MCS"));
            table1.AddCell(addLabelH("Data Rate (Mbps)"));
            table1.AddCell(addLabelH("Rx. Sens. (dBm)"));
            table1.AddCell(addLabelH("Margin (dB)"));
            table1.AddCell(addLabelH("Exp. RSSI (dBm)"));
            table1.AddCell(addLabelH("Fade Margin (dB)"));
            table1.AddCell(addLabelH("Exp. Throughput (Mbps)"));
            table1.CompleteRow();

            // One row per list entry in list order; an empty list yields a table with only the
            // blue header row.
            foreach (VHT11AX MCs in list)
            {
                // The rate name cell is shaded grey; every numeric cell is white and uses the
                // default double-to-string formatting of the current culture.
                table1.AddCell(addValueB(MCs.ModName, "grey"));
                table1.AddCell(addValueB(MCs.DataRate + "", "white"));
                table1.AddCell(addValueB(MCs.MinRSSI + "", "white"));
                table1.AddCell(addValueB(MCs.SMargin+"","white"));
                table1.AddCell(addValueB(MCs.ExpRSSI + "", "white"));
                table1.AddCell(addValueB(MCs.FadeMargin+"","white"));
                table1.AddCell(addValueB(MCs.ExpThpt + "", "white"));

                table1.CompleteRow();
            }

            return table1;

        }

        private static PdfPCell addLabel(string label)
        {
            PdfPCell cell1 = new PdfPCell(new Phrase(label,arialBlack));
            return cell1;
        }

        /// <summary>
        /// A colSpan of zero or less leaves the cell at its default single column; the border
        /// colour is set even though the border width is zero.
        /// </summary>
        private static PdfPCell NoBorderCell(string label, int colSpan)
        {
            PdfPCell cell1 = new PdfPCell(new Phrase(label, arialBlack));
            cell1.HorizontalAlignment = Element.ALIGN_CENTER;
            cell1.VerticalAlignment = Element.ALIGN_MIDDLE;
            cell1.Border = 0;
            cell1.BorderColor = bordergrey;
            if (colSpan > 0)
            {
                cell1.Colspan = colSpan;
            }
            return cell1;
        }

        /// <summary>
        /// Same as the two-argument form but pins the row height, used for the spacer row between
        /// table sections.
        /// </summary>
        private static PdfPCell NoBorderCell(string label, int colSpan, float height)
        {
            PdfPCell cell1 = new PdfPCell(new Phrase(label, arialBlack));
            cell1.HorizontalAlignment = Element.ALIGN_CENTER;
            cell1.VerticalAlignment = Element.ALIGN_MIDDLE;
            cell1.Border = 0;
            cell1.BorderColor = bordergrey;
            cell1.FixedHeight = height;
            if (colSpan > 0)
            {
                cell1.Colspan = colSpan;
            }
            return cell1;
        }

        private static PdfPCell NoBorderCell(string label)
        {
            // Borderless single-column cell, used for the empty corner cell.
            return NoBorderCell(label, 0);
        }

        /// <summary>
        /// Label cell for the left column: grey background, grey border and a fixed 16.5-point
        /// height shared with BorderCell so label and value rows align.
        /// </summary>
        private static PdfPCell BorderCellT(string label) {
            PdfPCell cell1 = new PdfPCell(new Phrase(label, arialBlack));
            cell1.FixedHeight = 16.5f;
        
            cell1.BorderColor = bordergrey;
            cell1.BackgroundColor = grey;
            return cell1;
        }
        
        /// <summary>
        /// Plain value cell at the same 16.5-point height as labels; a positive colSpan widens it
        /// across site or link columns.
        /// </summary>
        private static PdfPCell BorderCell(string label, int colSpan)
        {
            PdfPCell cell1 = new PdfPCell(new Phrase(label, arialBlack));
            cell1.FixedHeight = 16.5f;
       
            cell1.BorderColor = bordergrey;
            if (colSpan > 0)
            {
                cell1.Colspan = colSpan;
            }
            return cell1;
        }

        /// <summary>
        /// White-text cell that is only readable once BorderCellHeader gives it the blue
        /// background.
        /// </summary>
        private static PdfPCell BorderCellW(string label, int colSpan)
        {
            PdfPCell cell1 = new PdfPCell(new Phrase(label, arialWhite));
            cell1.FixedHeight = 19.5f;
            cell1.HorizontalAlignment = Element.ALIGN_CENTER;
            cell1.VerticalAlignment = Element.ALIGN_MIDDLE;
            cell1.BorderColor = bordergrey;
            if (colSpan > 0)
            {
                cell1.Colspan = colSpan;
            }
            return cell1;
        }

        private static PdfPCell BorderCell(string label)
        {
            return BorderCell(label, 0);
        }

        /// <summary>
        /// Modifies and returns the same cell, so it can wrap a freshly built cell inline.
        /// </summary>
        private static PdfPCell BorderCellHeader(PdfPCell cell)
        {
            cell.BackgroundColor = new BaseColor(0x20, 0x9C, 0xFC);
            cell.HorizontalAlignment = Element.ALIGN_CENTER;
            cell.VerticalAlignment = Element.ALIGN_MIDDLE;
            cell.BorderColor = bordergrey;
            return cell;
        }

        private static PdfPCell addValue(string value)
        {
            PdfPCell cell1 = new PdfPCell(new Phrase(value, arialBlack));
            cell1.BorderColor = bordergrey;

            return cell1;
        }

        private static PdfPCell addLabelB(string label)
        {
            // Uses the built-in Helvetica font rather than the shared Arial fonts.
            iTextSharp.text.Font font1 = new iTextSharp.text.Font(iTextSharp.text.Font.HELVETICA,
                                                                   8, Font.NORMAL);
            PdfPCell cell1 = new PdfPCell(new Phrase(label, font1));

            cell1.Border = 0;
            cell1.BorderColor = bordergrey;

            return cell1;
        }

        /// <summary>
        /// Any colour string other than exactly "white", including null, gives a grey background.
        /// </summary>
        private static PdfPCell addValueB(string value,string color)
        {
            PdfPCell cell1 = new PdfPCell(new Phrase(value, arialBlack));
            cell1.HorizontalAlignment = Element.ALIGN_CENTER;
            cell1.VerticalAlignment = Element.ALIGN_MIDDLE;
            cell1.FixedHeight = 17.5f;
            if (!"white".Equals(color)) {
                cell1.BackgroundColor = grey;
            } else {
                cell1.BackgroundColor = white;
            }
            
            cell1.BorderColor = bordergrey;
            return cell1;
        }

        private static PdfPCell addLabelH(string label)
        {
            // Blue header cell with white text, matching the site header colour in the upper
            // table.
            PdfPCell cell1 = new PdfPCell(new Phrase(label, arialWhite));
            cell1.FixedHeight = 19.5f;
            cell1.BackgroundColor = new BaseColor(0x20, 0x9C, 0xFC);
            cell1.HorizontalAlignment = Element.ALIGN_CENTER;
            cell1.VerticalAlignment = Element.ALIGN_MIDDLE;
            cell1.BorderColor = bordergrey;
            return cell1;
        }
     }
}
