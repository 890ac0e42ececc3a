/*
 * Carries one modulation-and-coding row of link results: data rate, sensitivity, expected signal,
 * margins and throughput as doubles, plus colour strings for display.
 */
using System;

namespace SkyLink
{
    class VHT11AX
    {
        private int modIndex;
        private String modName; 
        private double dataRate;
        private double minRSSI; 
        private double expRSSI; 
        private double expThpt; 
        private double powerDiff; 
        private double fadeMargin;
        private double sMargin; 
        // for UI 
        private string backColor; 
        private string foreColor;   

        public int ModIndex { get => modIndex; set => modIndex = value; }
        public string ModName
        {
            // The getter appends the index, so name "MCS" with index 7 reads back as "MCS-7";
            // writing that value back and reading again gives "MCS-7-7".
            get => modName + "-" + modIndex.ToString();
            set => modName = value;
        }
        public double DataRate { get => dataRate; set => dataRate = value; }
        public double MinRSSI { get => minRSSI; set => minRSSI = value; }
        public double ExpRSSI { get => expRSSI; set => expRSSI = value; }
        public double ExpThpt { get => expThpt; set => expThpt = value; }
        public double FadeMargin { get => fadeMargin; set => fadeMargin = value; }
        public double PowerDiff { get => powerDiff; set => powerDiff = value; }
        public double SMargin { get => sMargin; set => sMargin = value; }
        public string BackColor { get => backColor; set => backColor = value; }
        public string ForeColor { get => foreColor; set => foreColor = value; }
    }
}
