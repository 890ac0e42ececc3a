/*
 * Pairs a display label with an integer; ToString returns the label, and both getters return that
 * same integer.
 */
using System;

namespace SkyLink
{
    class FreqBandwidth
    {
        private string display;
        private int value;

        public int getValue()
        {
            return value; 
        }

        public int getFrequencyValue()
        {
            return value;
        }

        public FreqBandwidth(string d, int v) 
        {
            this.display = d;
            this.value = v;
        }
        
        public override String ToString()
        {
            return display;
        }

    }
}
