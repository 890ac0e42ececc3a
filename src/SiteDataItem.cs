/*
 * Holds one report's inputs for two sites and the link between them, all as strings; the PDF
 * generator prints them by joining unit text, so number formatting must happen before they are
 * stored here.
 */
namespace SkyLink
{
    class SiteDataItem
    {
        public string ModelName1 { set; get; }

        public string SiteName1 { set; get; }
        public string AntennaGain1 { set; get; }
        public string TxPowerSite1 { set; get; }
        public string CableLoss1 { set; get; }
        public string SiteGPS1 { set; get; }

        public string ModelName2 { set; get; }
        public string SiteName2 { set; get; }
        public string AntennaGain2 { set; get; }
        public string TxPowerSite2 { set; get; }
        public string CableLoss2 { set; get; }
        public string SiteGPS2 { set; get; }
        public string distance { set; get; }
        public string frequency { set; get; }
        public string bandwidth { set; get; }
        public string fadeMargin { set; get; }
        public string calcRSSI { set; get; }
    }
}
