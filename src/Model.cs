/*
 * Holds a model's name, maximum transmit power and antenna gain, all fixed at construction, plus a
 * settable index.
 */
using System;

namespace SkyLink
{
    class Model
    {
        /// <summary>
        /// The only settable property; it stays 0 until assigned.
        /// </summary>
        public int modelIndex { set; get; }
        public string Name { get; }
        public int MaxTxPower { get; }
        public int AntennaGain { get; }

        public Model(string name, int maxTxPower, int antennaGain)
        {
            this.Name = name;
            this.MaxTxPower = maxTxPower;
            this.AntennaGain = antennaGain;
        }

        public override String ToString()
        {
            return Name;
        }
    }
}
