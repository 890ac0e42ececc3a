/*
 * Exports one site record and three VHT rows to a temporary PDF with PdfGenerator, then decodes
 * page one's content stream as ASCII and checks that it draws an XObject and holds every site,
 * model, modulation and rate string.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using iTextSharp.text.pdf;
using Xunit;

namespace SkyLink
{
    public class PdfGeneratorTests
    {
        [Fact]
        public void ExportWritesSitesModelsAndEveryRow()
        {
            SiteDataItem siteData = new SiteDataItem();
            siteData.SiteName1 = "North Tower";
            siteData.SiteName2 = "South Barn";
            siteData.ModelName1 = "EOC655-C23";
            siteData.ModelName2 = "EOC610";
            List<VHT11AX> data = new List<VHT11AX>();
            double[] rates = { 8.0, 68.0, 143.0 };
            // Each index pairs with the rate at the same position, so both arrays must stay equal
            // in length.
            int[] indexes = { 0, 5, 11 };
            for (int i = 0; i < indexes.Length; i++)
            {
                VHT11AX vht = VHTTableAdapter.createVhtac(indexes[i], "MCS");
                vht.DataRate = rates[i];
                data.Add(vht);
            }
            string path = Path.GetTempFileName();

            PdfGenerator.GeneratePDF(siteData, data, path);

            PdfReader reader = new PdfReader(path);
            string page = Encoding.ASCII.GetString(reader.GetPageContent(1));
            reader.Close();
            File.Delete(path);
            // A name followed by Do paints an XObject, so at least one image or form must appear.
            Assert.Matches(@"/\w+ Do\b", page);
            foreach (string text in new[] { "North Tower", "South Barn", "EOC655-C23", "EOC610" })
            {
                Assert.Contains("(" + text + ")", page);
            }
            foreach (VHT11AX vht in data)
            {
                Assert.Contains("(" + vht.ModName + ")", page);
                // The rate is turned into text by default double formatting, so 8.0 is sought as
                // (8).
                Assert.Contains("(" + vht.DataRate + ")", page);
            }
        }
    }
}
