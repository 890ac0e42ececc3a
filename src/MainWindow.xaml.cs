/*
 * Computes the expected received signal level for a two-site radio link and lists, per modulation
 * row, the data rate, sensitivity, margins and expected throughput. The constructor fills the
 * bandwidth and model combo boxes and builds the grid's columns, and the model selection handlers
 * pre-fill each site's gain, power and loss boxes. Button_Click checks the inputs through
 * validateUI, snapshots them into siteData, rebuilds the 24 rows in vhtList and adds to the
 * linkData grid only those rows whose sensitivity the expected level meets. OnExport passes that
 * snapshot and the grid's rows to PdfGenerator, so it only works after a calculation;
 * Button_Click_1 clears both. Coordinates with N/S/E/W suffixes can be turned into a great-circle
 * distance in the distance box.
 */
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Collections.Generic;
using System.Collections;


namespace SkyLink 
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {

        /// <summary>
        /// Holds the VHT11AX rows built by loadVHTData; Button_Click clears and refills it on each
        /// run, then sets values on these rows and adds some of them to the grid.
        /// </summary>
        ArrayList vhtList = new ArrayList();
        /// <summary>
        /// Snapshot of the inputs taken by the last successful calculation; it is null before any
        /// calculation and after a reset, and OnExport does nothing while it is null.
        /// </summary>
        private SiteDataItem siteData;
        public MainWindow()
        {
            // Hooked before InitializeComponent, so an assembly the runtime cannot find while the
            // window loads can still be supplied from this assembly's embedded resources.
            AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;
            LoadEmbeddedImage("SkyLink.banner.png");
            InitializeComponent();
            // Must come after InitializeComponent, which creates the linkData grid that the
            // columns are added to.
            initializeLinkData();
            loadVHTData();
            //Initialize link params
            FreqBandwidth band20 = new FreqBandwidth("20 MHz",0);
            // The second argument is the id that Button_Click switches on (0 to 3) to pick the
            // rate, sensitivity and offset tables, so a new band needs a matching case there.
            FreqBandwidth band40 = new FreqBandwidth("40 MHz", 1);
            FreqBandwidth band80 = new FreqBandwidth("80 MHz", 2);
            FreqBandwidth band160 = new FreqBandwidth("160 MHz", 3);
            Bandwidth.Items.Add(band20);
            Bandwidth.Items.Add(band40);
            Bandwidth.Items.Add(band80);
            Bandwidth.Items.Add(band160);
            //EOC655
            Model model1 = new Model("EOC655", 24, 18);
            model1.modelIndex = 1;
            //EOC655-C18
            Model model2 = new Model("EOC655-C18", 24, 18);
            model2.modelIndex = 2;
            //EOC655-C23
            Model model3 = new Model("EOC655-C23", 24, 23);
            model3.modelIndex = 3;
            //EOC655-B18
            Model model4 = new Model("EOC655-B18", 24, 18);
            model4.modelIndex = 4;
            //EOC600
            Model model5 = new Model("EOC600", 24, 16);
            model5.modelIndex = 5;
            //EOC610
            Model model6 = new Model("EOC610", 24, 19);
            model6.modelIndex = 6;
            // Placeholder at index 0: validateUI rejects modelIndex 0, and the site handlers set
            // the fields back to "0" for it, so index 0 means no model chosen.
            Model modelDef = new Model("Select", 0, 0);
            modelDef.modelIndex = 0;
            // Both combo boxes hold the same Model instances; the site handlers only read their
            // values.
            SiteModel1.Items.Add(modelDef);
            SiteModel1.Items.Add(model1);
            SiteModel1.Items.Add(model2);
            SiteModel1.Items.Add(model3);
            SiteModel1.Items.Add(model4);
            SiteModel1.Items.Add(model5);
            SiteModel1.Items.Add(model6);
            SiteModel2.Items.Add(modelDef);
            SiteModel2.Items.Add(model1);
            SiteModel2.Items.Add(model2);
            SiteModel2.Items.Add(model3);
            SiteModel2.Items.Add(model4);
            SiteModel2.Items.Add(model5);
            SiteModel2.Items.Add(model6);
            // Starts both sites on the "Select" placeholder and the band on 20 MHz, the first
            // entries added above.
            SiteModel1.SelectedIndex = 0;
            SiteModel2.SelectedIndex = 0;
            Bandwidth.SelectedIndex = 0;
        }
        /// <summary>
        /// Resolves a missing assembly by loading the embedded resource "SkyLink.&lt;simple
        /// name&gt;.dll". Only the simple name is taken from args.Name, so version and culture play
        /// no part in the lookup. Returning null when no such resource exists tells the runtime
        /// that this handler could not supply the assembly.
        /// </summary>
        private static Assembly CurrentDomain_AssemblyResolve(Object sender, ResolveEventArgs args)
        {

            // Construct the name of the embedded DLL using the namespace and the assembly name
            string resourceName = "SkyLink." + new AssemblyName(args.Name).Name + ".dll";

            // Use the current assembly to get the resource stream
            using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName))
            {
                if (stream == null)
                {
                    return null;
                }

                // Read the embedded DLL into a byte array
                byte[] assemblyData = new byte[stream.Length];
                // Reads the resource into a buffer sized to the stream length, so that
                // Assembly.Load can take it as a byte array.
                stream.Read(assemblyData, 0, assemblyData.Length);

                // Load the assembly from the byte array
                return Assembly.Load(assemblyData);
            }

        }

        /// <summary>
        /// Lets the window be moved by dragging this area; DragMove is only valid while the left
        /// button is down, hence the check.
        /// </summary>
        private void DraggableArea_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
                DragMove();
        }
        /// <summary>
        /// Builds a BitmapImage from an embedded resource. When the name is not found, the
        /// BitmapImage is returned without being initialised instead of the method throwing.
        /// </summary>
        private static BitmapImage LoadEmbeddedImage(string resourceName)
        {
            BitmapImage bitmapImage = new BitmapImage();

            using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName))
            {
                if (stream != null)
                {
                    bitmapImage.BeginInit();
                    bitmapImage.StreamSource = stream;
                    bitmapImage.EndInit();
                }
            }

            return bitmapImage;
        }
        /// <summary>
        /// Adds one text column per entry of Headers, so Headers, Headers1, binding and
        /// columnsWidth must keep the same length and order. The binding entries are the VHT11AX
        /// property names each column shows.
        /// </summary>
        void initializeLinkData()
        {
            string[] Headers = { "MCS", "Data Rate", "Rec. Sense", "Margin", "Exp. RSSI", "Fade Margin", "Exp. Throughput" };
            // Second header line with units; an empty entry means that column gets no second line.
            string[] Headers1 = { "", "(Mbps)", "(dBm)", "(dB)", "(dBm)", "(dB)", "(Mbps)" };

            string[] binding = { "ModName", "DataRate", "MinRSSI", "SMargin", "ExpRSSI", "FadeMargin", "ExpThpt" };
            int[] columnsWidth = { 55, 92, 94, 65, 88, 83, 119 };
            for (int i = 0; i < Headers.Length; i++)
            {
                // Each column gets new Style objects for its title and unit TextBlocks; the two
                // styles have the same setters and differ only in the text they are applied to.
                Style textBlockStyle = new Style();
                textBlockStyle.Setters.Add(new Setter(TextBlock.TextAlignmentProperty, TextAlignment.Center));
                textBlockStyle.Setters.Add(new Setter(TextBlock.ForegroundProperty, Brushes.Black));
                textBlockStyle.Setters.Add(new Setter(TextBlock.FontFamilyProperty, new FontFamily("Segoe UI")));
                textBlockStyle.Setters.Add(new Setter(TextBlock.FontSizeProperty, 11.0));
                textBlockStyle.Setters.Add(new Setter(TextBlock.FontStyleProperty, FontStyles.Normal));
                textBlockStyle.Setters.Add(new Setter(TextBlock.FontWeightProperty, FontWeights.SemiBold));
                textBlockStyle.Setters.Add(new Setter(TextBlock.LineHeightProperty, Double.NaN));

                Style textBlockStyle1 = new Style();
                textBlockStyle1.Setters.Add(new Setter(TextBlock.TextAlignmentProperty, TextAlignment.Center));
                textBlockStyle1.Setters.Add(new Setter(TextBlock.ForegroundProperty, Brushes.Black));
                textBlockStyle1.Setters.Add(new Setter(TextBlock.FontFamilyProperty, new FontFamily("Segoe UI")));
                textBlockStyle1.Setters.Add(new Setter(TextBlock.FontSizeProperty, 11.0));
                textBlockStyle1.Setters.Add(new Setter(TextBlock.FontStyleProperty, FontStyles.Normal));
                textBlockStyle1.Setters.Add(new Setter(TextBlock.FontWeightProperty, FontWeights.SemiBold));
                textBlockStyle1.Setters.Add(new Setter(TextBlock.LineHeightProperty, Double.NaN));

                DataGridBoundColumn column = new DataGridTextColumn();
                StackPanel stackPanel = new StackPanel();
                TextBlock textBlock = new TextBlock();
                textBlock.Text = Headers[i];
                textBlock.Style = textBlockStyle;

                TextBlock textBlock1 = new TextBlock();
                textBlock1.Text = Headers1[i];
                textBlock1.Style = textBlockStyle1;

                stackPanel.Children.Add(textBlock);
                if(!String.IsNullOrEmpty(Headers1[i]))
                    stackPanel.Children.Add(textBlock1);

                // The header is a Border around a StackPanel, so a column shows one or two stacked
                // lines, for example "Data Rate" over "(Mbps)", but just "MCS" for the first
                // column.
                Border b1 = new Border();
                b1.Child = stackPanel;
                column.Header = b1;

                // TextAlignment set on the cell is inherited by the TextBlock that the text column
                // shows, which centres the values.
                column.CellStyle = new Style(typeof(DataGridCell));
                column.CellStyle.Setters.Add(new Setter(TextBlock.TextAlignmentProperty, TextAlignment.Center));
                column.Binding = new Binding(binding[i]);
                column.Width = columnsWidth[i];
                linkData.Columns.Add(column);
            }

        }
        /// <summary>
        /// Creates 24 rows through VHTTableAdapter, one per index 0 to 23. Every table in
        /// Button_Click also has 24 entries and is indexed by each row's ModIndex, which must
        /// therefore stay within 0 to 23.
        /// </summary>
        void loadVHTData()
        {
            for (int i = 0; i < 24; i++)
            {
                VHT11AX vhtTemp = VHTTableAdapter.createVhtac(i, "MCS");
                vhtList.Add(vhtTemp);
            }
        }
        /// <summary>
        /// Returns false instead of throwing when any number fails to parse, when distance,
        /// frequency, either gain or either power is 0, or when either site still has the
        /// placeholder model. Losses go through ParseDouble and accept '.' or ','; the other values
        /// use Double.Parse with the current culture, and the fade margin must be a whole number.
        /// An empty combo selection casts to null, and the NullReferenceException it then raises is
        /// also caught and turned into false.
        /// </summary>
        bool validateUI()
        {
            try
            {
                double dist = Double.Parse(distance.Text);
                // Truncated to a whole number only for the zero check, so a frequency of 0.5
                // counts as 0 and fails validation.
                long freq  = (long)Double.Parse(frequency.Text);
                double gain1 = Double.Parse(gainsite1.Text);
                double gain2 = Double.Parse(gainsite2.Text);
            
                double powerSite1 = Double.Parse(powersite1.Text);
                double powerSite2 = Double.Parse(powersite2.Text);
                double loss1 = ParseDouble(lossSite1.Text);
                double loss2 = ParseDouble(lossSite2.Text);
                int pFadeMargin = Int32.Parse(fadeMargin.Text);
                
                Model model1 = (Model)SiteModel1.SelectedItem;
                Model model2 = (Model)SiteModel2.SelectedItem;
                if (dist == 0 || freq == 0 || gain1 == 0 || gain2 == 0 || powerSite1 == 0 || powerSite2 == 0 || model1.modelIndex == 0 || model2.modelIndex == 0)
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Accepts either decimal separator. "1.5" parses on the first try; the dot format rejects
        /// "1,5" because NumberStyles.Float allows no group separators, so it parses as 1.5 on the
        /// second try. Text that neither format accepts, including an empty string, throws a
        /// FormatException, which validateUI catches.
        /// </summary>
        private double ParseDouble(string value)
        {
            double result;
            // Define two NumberFormatInfo objects to try parsing with both '.' and ','
            NumberFormatInfo dotFormat = new NumberFormatInfo { NumberDecimalSeparator = "." };
            NumberFormatInfo commaFormat = new NumberFormatInfo { NumberDecimalSeparator = "," };

            // Try parsing with dot first
            if (double.TryParse(value, NumberStyles.Float, dotFormat, out result))
            {
                return result;
            }

            // Try parsing with comma if dot fails
            if (double.TryParse(value, NumberStyles.Float, commaFormat, out result))
            {
                return result;
            }

            // If both fail, throw an exception
            throw new FormatException("Invalid number format");
        }
        /// <summary>
        /// Runs the link calculation. It snapshots the inputs into siteData for export, rebuilds
        /// the rows and computes one received level from the transmit power, both antenna gains and
        /// both cable losses. For each row it then takes values from the selected bandwidth's
        /// tables, fills in the row and adds it to the grid only if the row's sensitivity is met.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Checks the inputs first, so every Parse below works on text that validateUI has
            // already parsed; on failure a warning is shown and nothing is calculated.
            if (!validateUI()) { MessageBox.Show("Enter valid data.", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning); return; }
            statusBar.Content = "Calculating.....";
            Model model1 = (Model)SiteModel1.SelectedItem;
            Model model2 = (Model)SiteModel2.SelectedItem;
            FreqBandwidth band = (FreqBandwidth)Bandwidth.SelectedItem;
            siteData = new SiteDataItem();
            siteData.SiteName1 = site1Name.Text;
            siteData.SiteName2 = site2Name.Text;
            siteData.TxPowerSite1 = powersite1.Text;
            siteData.TxPowerSite2 = powersite2.Text;
            siteData.AntennaGain1 = gainsite1.Text;
            siteData.AntennaGain2 = gainsite2.Text;
            siteData.CableLoss1 = lossSite1.Text;
            siteData.CableLoss2 = lossSite2.Text;
            siteData.ModelName1 = model1.Name;
            siteData.ModelName2 = model2.Name;
            // The coordinates are stored exactly as typed, joined by a comma; no N/S/E/W suffix
            // conversion is applied.
            siteData.SiteGPS1 = site1Lat.Text+","+site1Long.Text;
            siteData.SiteGPS2 = site2Lat.Text+","+site2Long.Text;
            siteData.distance = distance.Text;
            siteData.frequency = frequency.Text;
            siteData.bandwidth = band.ToString();
            siteData.fadeMargin = fadeMargin.Text;
            borderWithButton.Visibility = Visibility.Visible;
            export.Visibility = Visibility.Visible;
            // Empties the grid and replaces the rows with new objects, so values and colours set
            // by a previous run are not carried over.
            linkData.Items.Clear();
            vhtList.Clear();
            loadVHTData();
            // f1 and f2 are the distance and frequency terms of the path-loss expression
            // 20·log10(d) + 20·log10(f) + 32.44 used for FSDL below.
            double f1 = 20 * Math.Log10(Double.Parse(distance.Text));
            double f2 = 20 * Math.Log10(Double.Parse(frequency.Text));
            // Data rates per row for each bandwidth, read at the row's ModIndex into DataRate; the
            // expected throughput is 70% of that rate, rounded. The rssi tables below hold the
            // sensitivity per row, read the same way.
            double[] mcs20MHZ = { 8.0, 17.0, 25.0, 34.0, 51.0, 68.0, 77.0, 86.0, 103.0, 114.0, 129.0, 143.0, 17.0, 34.0, 51.0, 68.0, 103.0, 137.0, 154.0, 172.0, 206.0, 229.0, 258.0, 286.0 };
            double[] mcs40MHZ = { 17.0, 34.0, 51.0, 68.0, 103.0, 137.0, 154.0, 172.0, 206.0, 229.0, 258.0, 286.0, 34.0, 68.0, 103.0, 137.0, 206.0, 275.0, 309.0, 344.0, 412.0, 458.0, 516.0, 573.0 };
            double[] mcs80MHZ = { 36.0, 72.0, 108.0, 144.0, 216.0, 288.0, 324.0, 360.0, 432.0, 480.0, 540.0, 600.0, 72.0, 144.0, 216.0, 288.0, 432.0, 576.0, 648.0, 720.0, 864.0, 960.0, 1080.0, 1201.0 };
            double[] mcs160MHZ = { 72.0, 144.0, 216.0, 288.0, 432.0, 576.0, 648.0, 720.0, 864.0, 960.0, 1080.0, 1201.0, 144.0, 288.0, 432.0, 576.0, 864.0, 1152.0, 1297.0, 1441.0, 1729.0, 1921.0, 2161.0, 2402.0 };
            //Sensitivity
            int[] rssi_20mhz = { -85, -83, -80, -77, -75, -72, -70, -68, -66, -64, -62, -60, -85, -83, -80, -77, -75, -72, -70, -68, -66, -64, -62, -60 };
            int[] rssi_40mhz = { -83, -80, -77, -75, -72, -69, -67, -65, -63, -60, -58, -55, -83, -80, -77, -75, -72, -69, -67, -65, -63, -60, -58, -55 };
            int[] rssi_80mhz = { -81, -78, -75, -73, -70, -67, -65, -62, -59, -56, -54, -52, -81, -78, -75, -73, -70, -67, -65, -62, -59, -56, -54, -52 };
            int[] rssi_160mhz = { -79, -76, -73, -71, -68, -65, -63, -59, -55, -52, -50, -49, -79, -76, -73, -71, -68, -65, -63, -59, -55, -52, -50, -49 };
            //Link_Margin_Offset
            int[] lmo1 = { 0, 0, 1, 1, 2, 3, 4, 5, 7, 7, 9, 9, 0, 0, 1, 1, 2, 3, 4, 5, 7, 7, 9, 9 };
            // lmo1 is used for 20 MHz and lmo2 for the wider bands; the row's entry is subtracted
            // from the computed level to give that row's expected RSSI.
            int[] lmo2 = { 1, 1, 2, 2, 3, 4, 5, 6, 7, 7, 9, 9, 1, 1, 2, 2, 3, 4, 5, 6, 7, 7, 9, 9 };
            // Path loss minus both antenna gains. Example: distance 10 and frequency 5800 give 20
            // + 75.27 + 32.44 = 127.71, and with gains of 23 each FSDL is 81.71.
            double FSDL = f1 + f2 + 32.44 - Double.Parse(gainsite1.Text) - Double.Parse(gainsite2.Text);
            // Subtracts FSDL and both cable losses from site 1's transmit power. Continuing the
            // example with power 24 and losses of 1.5 each: calcRSSI = 24 − 81.71 − 3 = −60.71,
            // shown rounded up as −60.
            double calcRSSI = Double.Parse(powersite1.Text) - FSDL - ParseDouble(lossSite1.Text) - ParseDouble(lossSite2.Text);
            fsdl.Text = Math.Ceiling(calcRSSI).ToString();
            Console.WriteLine("" + calcRSSI);
            siteData.calcRSSI = fsdl.Text;
            // A fade margin of 0 means none was requested, and the highlighting step below is then
            // skipped.
            int pFadeMargin = Int32.Parse(fadeMargin.Text);
            statusBar.Content = "Loading.....";
            foreach (VHT11AX vht in vhtList)
            {
                double[] mcsMSS = null;
                int[] mapm_down = null;
                int[] rssi = null;
                // The case numbers are the ids given to the FreqBandwidth items in the
                // constructor.
                switch (band.getFrequencyValue())
                {
                    case 0:
                        mcsMSS = mcs20MHZ;
                        mapm_down = lmo1;
                        rssi = rssi_20mhz;
                        break;
                    case 1:
                        mcsMSS = mcs40MHZ;
                        mapm_down = lmo2;
                        rssi = rssi_40mhz;
                        break;
                    case 2:
                        mcsMSS = mcs80MHZ;
                        mapm_down = lmo2;
                        rssi = rssi_80mhz;
                        break;
                    case 3:
                        mcsMSS = mcs160MHZ;
                        mapm_down = lmo2;
                        rssi = rssi_160mhz;
                        break;
                }
                // The int cast truncates toward zero, so −60.71 gives −60 with offset 0 and −62
                // with offset 2.
                int exp_rssi = (int)(calcRSSI - mapm_down[vht.ModIndex]);
                vht.MinRSSI = rssi[vht.ModIndex];
                // Rows whose sensitivity is above the expected level are left out of the grid.
                // Example: −85 ≤ −60, so the first 20 MHz row is shown.
                if (vht.MinRSSI <= exp_rssi)
                {
                    vht.BackColor = "#FFF2F3F3";
                    vht.ForeColor = "black";
                    vht.ExpRSSI = exp_rssi;
                    // SMargin is the sensitivity plus the requested fade margin, and FadeMargin is
                    // how far the expected level sits above SMargin. With −85, a requested margin
                    // of 10 and an expected level of −60, SMargin = −75 and FadeMargin = 15.
                    vht.SMargin = vht.MinRSSI + pFadeMargin;
                    vht.FadeMargin = -(vht.SMargin - (Math.Ceiling(vht.ExpRSSI)));
                    int fade = (int)vht.FadeMargin;
                    if (mcsMSS != null)
                    {
                        vht.DataRate = mcsMSS[vht.ModIndex];
                        vht.ExpThpt = Math.Round(vht.DataRate * .7);
                    }
                    // When a margin was requested, rows whose FadeMargin reaches it get the
                    // highlight colours. In the example 10 > 15 is false, so the row is
                    // highlighted; a row with FadeMargin 8 keeps the plain background.
                    if (pFadeMargin != 0)
                    {
                        if (pFadeMargin > fade)
                        {
                            vht.BackColor = "#FFF2F3F3";
                        }
                        else
                        {
                            vht.BackColor = "#FF8ACDFF";
                            vht.ForeColor = "#FFF2F3F3";
                        }
                    }
                    linkData.Items.Add(vht);
                }
                statusBar.Content = "";
            }
        }

        /// <summary>
        /// Resets the form. It hides the results and export controls, drops siteData so that
        /// OnExport does nothing, clears the grid and the rows, blanks the names, coordinates,
        /// gains and powers, and sets the numeric boxes to "0". Setting both models back to index 0
        /// raises the site handlers when the selection actually changes, and for the placeholder
        /// those handlers set loss, gain and power to "0".
        /// </summary>
        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            export.Visibility = Visibility.Hidden;
            borderWithButton.Visibility = Visibility.Hidden;
            siteData = null;
            linkData.Items.Clear();
            site1Name.Text = "";
            site2Name.Text = "";
            site1Lat.Text = "";
            site2Lat.Text = "";
            site1Long.Text = "";
            site2Long.Text = "";
            gainsite1.Text =  "";
            gainsite2.Text ="";
            powersite1.Text =  "";
            powersite2.Text =  "";
            vhtList.Clear();
            frequency.Text = "0";
            distance.Text = "0";
            lossSite1.Text ="0";
            lossSite2.Text = "0";
            fadeMargin.Text = "0";
            fsdl.Text = "0";
            SiteModel1.SelectedIndex = 0;
            SiteModel2.SelectedIndex = 0;
        }

        void ShowHideControlsBasedOnModeSelection()
        {
        }

        /// <summary>
        /// Fills site 1's loss, gain and power boxes for the chosen model. For modelIndex 2 to 6
        /// the gain box is locked, and gain and power are taken from the model; for the other
        /// models the gain box stays editable. Any box still at "0" then gets a default: loss
        /// becomes "1.5", and gain and power come from the model.
        /// </summary>
        private void SiteOneModelChanged(object sender, SelectionChangedEventArgs e)
        {
            Model model = (Model)SiteModel1.SelectedItem;
            if (model.modelIndex == 8)
            {
                antennaGain.Visibility = Visibility.Visible;
                lossSite1.Visibility = Visibility.Visible;
                lossSite1.Text = "0";
                gainsite1.Visibility = Visibility.Visible;
                gainsite1.Text = "0";
                powersite1.Visibility = Visibility.Visible;
                powersite1.Text = "0";
                cableLoss.Visibility = Visibility.Visible;
                lossSite1.IsEnabled = true;
                gainsite1.IsEnabled = true;
                powersite1.IsEnabled = true;
                return;
            }
            else if (model.modelIndex == 2 || model.modelIndex == 3 || model.modelIndex == 4 || model.modelIndex == 5 || model.modelIndex == 6)
            {
                gainsite1.IsEnabled = false;
                gainsite1.Text = model.AntennaGain.ToString();
                powersite1.Text = model.MaxTxPower.ToString();
            }
            else
            {
                gainsite1.IsEnabled = true;
            }
            // Only an exact "0" counts as unset, so "0.0" or an empty box is left as it is.
            if (lossSite1.Text.Equals("0"))
            {
                lossSite1.Text = "1.5";
            }
            if (gainsite1.Text.Equals("0"))
            {
                gainsite1.Text = model.AntennaGain.ToString();
            } 
            if (powersite1.Text.Equals("0"))
            {
                powersite1.Text = model.MaxTxPower.ToString();
            }
            // Runs last, so the placeholder always ends with "0" in all three boxes, undoing the
            // defaults applied above.
            if (model.modelIndex == 0)
            {
                lossSite1.Text = "0";
                gainsite1.Text = "0";
                powersite1.Text = "0";
            }
        }

        /// <summary>
        /// Follows the same steps as SiteOneModelChanged for site 2's boxes, except that index 7 is
        /// the early-return case and that branch does not enable the power box.
        /// </summary>
        private void SiteTwoSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Model model = (Model)SiteModel2.SelectedItem;

            if (model.modelIndex == 7)
            {
                antennaGain.Visibility = Visibility.Visible;
                lossSite2.Visibility = Visibility.Visible;
                gainsite2.Visibility = Visibility.Visible;
                powersite2.Visibility = Visibility.Visible;
                cableLoss.Visibility = Visibility.Visible;
                lossSite2.Text = "0";
                gainsite2.Text = "0";
                powersite2.Text = "0";
                lossSite2.IsEnabled = true;
                gainsite2.IsEnabled = true;
                return;
            }
            
            else if (model.modelIndex == 2 || model.modelIndex == 3 || model.modelIndex == 4 || model.modelIndex == 5 || model.modelIndex == 6)
            {
                gainsite2.IsEnabled = false;
                gainsite2.Text = model.AntennaGain.ToString();
                powersite2.Text = model.MaxTxPower.ToString();
            }
            else
            {
                gainsite2.IsEnabled = true;
            }
            // Same defaults as for site 1: a loss of "0" becomes "1.5", and a gain or power of "0"
            // is taken from the model.
            if (lossSite2.Text.Equals("0"))
            {
                lossSite2.Text = "1.5";
            }
            if (gainsite2.Text.Equals("0"))
            {
                gainsite2.Text = model.AntennaGain.ToString();
            } 
            if (powersite2.Text.Equals("0"))
            {
                powersite2.Text = model.MaxTxPower.ToString();
            } 
            if (model.modelIndex == 0)
            {
                lossSite2.Text = "0";
                gainsite2.Text = "0";
                powersite2.Text = "0";
            }
        }
        
        /// <summary>
        /// Changing the band reapplies both sites' model defaults. Each handler reads only its own
        /// combo box, so the sender and arguments passed on do not affect the result.
        /// </summary>
        private void Bandwidth_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SiteOneModelChanged(sender, e);
            SiteTwoSelectionChanged(sender, e);
        }

        /// <summary>
        /// Fills the distance box from the four coordinate boxes and ticks calcDist when none of
        /// them is blank; otherwise it clears the distance and unticks calcDist. A coordinate that
        /// does not parse makes CalculateDistance return "0".
        /// </summary>
        private void OnCalculateDistance(object sender, RoutedEventArgs e)
        {
            string lat1 = site1Lat.Text.Trim();
            string long1 = site1Long.Text.Trim();
            string lat2 = site2Lat.Text.Trim();
            string long2 = site2Long.Text.Trim();

            if (lat1.Length > 0 && long1.Length > 0 && lat2.Length > 0 && long2.Length > 0)
            {
                lat1 = convertCardinalLat(lat1);
                long1 = convertCardinalLong(long1);
                lat2 = convertCardinalLat(lat2);
                long2 = convertCardinalLong(long2);
                distance.Text = CalculateDistance(lat1, long1,lat2,long2);
                calcDist.IsChecked = true;
            }
            else
            {
                calcDist.IsChecked = false;
                distance.Text = "";
            }
        }

        /// <summary>
        /// Turns a trailing S into a leading minus sign and drops a trailing N, ignoring case:
        /// "12.5S" becomes "-12.5" and "12.5n" becomes "12.5". Text without a suffix is returned
        /// unchanged.
        /// </summary>
        string convertCardinalLat(string lat)
        {
            if (lat.EndsWith("s") || lat.EndsWith("S"))
            {
                // The suffix is the last character, so LastIndexOf on the lower-cased text finds
                // it, and Substring keeps everything before it.
                int index = lat.ToLower().LastIndexOf('s');
                return "-"+ lat.Substring(0, index);
            }
            if (lat.EndsWith("n") || lat.EndsWith("N"))
            {
                int index = lat.ToLower().LastIndexOf('n');
                return  lat.Substring(0,index);
            }
            return lat;
        }

        /// <summary>
        /// Applies the same rule to longitude: a trailing W becomes a leading minus sign and a
        /// trailing E is dropped, so "77.2w" becomes "-77.2".
        /// </summary>
        string convertCardinalLong(string lon){
            if (lon.EndsWith("w") || lon.EndsWith("W")){
                int index = lon.ToLower().LastIndexOf('w');
                return "-"+ lon.Substring(0, index);
            }
            if (lon.EndsWith("e") || lon.EndsWith("E")){
                int index = lon.ToLower().LastIndexOf('e');
                return lon.Substring(0, index);
            }
            return lon;
        }

        /// <summary>
        /// Returns the distance in kilometres as text, rounded to two decimals; any exception while
        /// parsing or calculating yields "0".
        /// </summary>
        string CalculateDistance(string localLat,string localLong,string remoteLat,string remoteLong)
        {
            try
            {
                double dist = Math.Round(Distance(Double.Parse(localLat), Double.Parse(localLong), Double.Parse(remoteLat), Double.Parse(remoteLong), 'K'),2);
                return dist + "";
            }
            catch (Exception e)
            {

            }
            return "0";
        }
        private double Deg2Rad(double deg)
        {
            return (deg * Math.PI / 180.0);
        }

        private double Rad2Deg(double rad)
        {
            return (rad / Math.PI * 180.0);
        }

        /// <summary>
        /// Great-circle distance by the spherical law of cosines. The arc in degrees is multiplied
        /// by 60 and 1.1515 to give miles, then by 1.609344 for 'K' or 0.8684 for 'N'; any other
        /// unit leaves the result in miles. Example: one degree of arc gives 69.09 miles, about
        /// 111.19 km.
        /// </summary>
        private double Distance(double lat1, double lon1, double lat2, double lon2, char unit)
        {
            // Identical points return 0 directly. Otherwise rounding can push the cosine sum just
            // above 1, and Math.Acos of such a value is NaN.
            if ((lat1 == lat2) && (lon1 == lon2))
            {
                return 0;
            }
            else
            {
                double theta = lon1 - lon2;
                double dist = Math.Sin(Deg2Rad(lat1)) * Math.Sin(Deg2Rad(lat2)) + Math.Cos(Deg2Rad(lat1)) * Math.Cos(Deg2Rad(lat2)) * Math.Cos(Deg2Rad(theta));
                dist = Math.Acos(dist);
                dist = Rad2Deg(dist);
                dist = dist * 60 * 1.1515;
                if (unit == 'K')
                {
                    dist = dist * 1.609344;
                }
                else if (unit == 'N')
                {
                    dist = dist * 0.8684;
                }
                return (dist);
            }
        }
        
        private void OnUnCalculateDistance(object sender, RoutedEventArgs e)
        {
           
        }

        private void CloseButtonClick(object sender, RoutedEventArgs e)
        {
            // Close the application
            this.Close();
        }

        /// <summary>
        /// Turns the close button red while the pointer is over it, and the leave handler makes it
        /// transparent again; the as-cast skips any sender that is not a Button.
        /// </summary>
        private void CloseButton_MouseEnter(object sender, RoutedEventArgs e)
        {
            Button closeButton = sender as Button;
            if (closeButton != null)
            {
                closeButton.Background = Brushes.Red;
            }
        }

        private void CloseButton_MouseLeave(object sender, RoutedEventArgs e)
        {
            Button closeButton = sender as Button;
            if (closeButton != null)
            {
                closeButton.Background = Brushes.Transparent;
            }
        }

        private void OnAboutEnter(object sender, MouseEventArgs e)
        {
            // The enter and leave handlers both load the same relative "/info.png" image; only the
            // enter handler sets the tooltip.
            aboutImg.Source = new BitmapImage(new Uri("/info.png", UriKind.Relative));
            aboutImg.ToolTip = "About SkyLink";
        }

        private void OnAboutLeave(object sender, MouseEventArgs e)
        {
            aboutImg.Source = new BitmapImage(new Uri("/info.png", UriKind.Relative));
        }

        /// <summary>
        /// ShowDialog opens the About box modally and returns only after it is closed.
        /// </summary>
        private void OnAboutClick(object sender, MouseButtonEventArgs e)
        {
            AboutBox aboutBox = new AboutBox();
            aboutBox.ShowDialog();
        }

        /// <summary>
        /// Exports the last calculation to PDF; before any calculation or after a reset, siteData
        /// is null and nothing happens. The export holds only the rows currently in the grid, which
        /// are those that passed the sensitivity check, and the file is written only when the save
        /// dialog returns true.
        /// </summary>
        private void OnExport(object sender, RoutedEventArgs e)
        {
            if (siteData != null)
            {
                List<VHT11AX> data = new List<VHT11AX>();
                for (int i = 0; i < linkData.Items.Count; i++)
                {
                    data.Add((VHT11AX)linkData.Items.GetItemAt(i));
                }
                Microsoft.Win32.SaveFileDialog saveFile = new Microsoft.Win32.SaveFileDialog();
                saveFile.Filter = "PDF file (*.pdf)|*.pdf";

                if (saveFile.ShowDialog() == true)
                {
                    PdfGenerator.GeneratePDF(siteData, data, saveFile.FileName);
                }

            }
        }

        /// <summary>
        /// Flips calcDist's check state; reading IsChecked.Value requires the check box to have a
        /// non-null value.
        /// </summary>
        private void OnCalcDistanceClic(object sender, RoutedEventArgs e)
        {
            if (calcDist.IsChecked.Value)
            {
                calcDist.IsChecked = false;
            }
            else
            {
                calcDist.IsChecked = true;
            }
        }

        private void fadeMargin_TextChanged(object sender, TextChangedEventArgs e)
        {

        }

        private void lossSite2_TextChanged(object sender, TextChangedEventArgs e)
        {

        }

        private void fsdl_TextChanged(object sender, TextChangedEventArgs e)
        {

        }

        private void distance_TextChanged(object sender, TextChangedEventArgs e)
        {

        }

        private void linkData_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }

        /// <summary>
        /// Lets the title bar move the window the same way DraggableArea does, calling DragMove
        /// only while the left button is down.
        /// </summary>
        private void TitleBar_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                DragMove();
            }
        }

        private void lossSite1_TextChanged(object sender, TextChangedEventArgs e)
        {

        }

        private void gainsite1_TextChanged(object sender, TextChangedEventArgs e)
        {

        }
    }
}
