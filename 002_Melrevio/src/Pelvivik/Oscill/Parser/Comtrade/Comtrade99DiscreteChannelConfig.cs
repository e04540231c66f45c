/*
 * Adds PhaseID and Chain to the discrete channel config for COMTRADE 99; neither is compared by
 * the inherited Equals nor copied by the inherited Clone.
 */
using System;
using Pelvivik.Oscill.Business;

namespace Pelvivik.Oscill.Parser.Comtrade
{
    /// <summary>
    /// Дискретный канал осциллограммы для COMTRADE 99
    /// </summary>
    [Serializable]
    public class Comtrade99DiscreteChannelConfig : DiscreteChannelConfig
    {
        private string _chain;
        private string _phaseID;

        public string PhaseID
        {
            get { return _phaseID; }
            set { _phaseID = value; }
        }

        public string Chain
        {
            get { return _chain; }
            set { _chain = value; }
        }
    }
}
