/*
 * Describes one relay by chain type, phase and relay type, and converts it to and from a
 * semicolon-separated string.
 */
using System;

namespace Melrevio.Common
{
    /// <summary>
    /// Relay information
    /// </summary>
    public class RelayInfo
    {
        /// <summary>
        /// Relay chain type: voltage or current
        /// </summary>
        public RelayChainTypeEnum RelayChainType = RelayChainTypeEnum.Current;
        /// <summary>
        /// Phase
        /// </summary>
        public PhaseEnum Phase = PhaseEnum.A;
        /// <summary>
        /// Relay type
        /// </summary>
        public RelayTypeEnum RelayType = RelayTypeEnum.Trip;

        /// <summary>
        /// Empty constructor
        /// </summary>
        public RelayInfo()
        {
        }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="relayChainType"></param>
        /// <param name="phase"></param>
        /// <param name="relayType"></param>
        public RelayInfo(RelayChainTypeEnum relayChainType, PhaseEnum phase, RelayTypeEnum relayType)
        {
            RelayChainType = relayChainType;
            Phase = phase;
            RelayType = relayType;
        }

        /// <summary>
        /// Создание объекта из строки с разделителями
        /// I;A;Trip
        /// U;B;Return
        /// </summary>
        /// <param name="s">Строка вида I;A;Trip</param>
        /// <returns></returns>
        public static RelayInfo Parse(string s)
        {
            // s must not be null. Fields that are missing or unrecognised keep the defaults
            // Current, A and Trip; each field is trimmed and compared case-insensitively.
            String[] split = s.Split(';');
            var obj = new RelayInfo();
            // Example: " u ; b ; no" parses to Voltage, phase B, Return.
            if (split[0].Trim().ToUpper().Equals("I"))
                obj.RelayChainType = RelayChainTypeEnum.Current;
            else if (split[0].Trim().ToUpper().Equals("U"))
                obj.RelayChainType = RelayChainTypeEnum.Voltage;

            if (split.Length > 1)
            {
                if (split[1].Trim().ToUpper().Equals("A"))
                    obj.Phase = PhaseEnum.A;
                else if (split[1].Trim().ToUpper().Equals("B"))
                    obj.Phase = PhaseEnum.B;
                else if (split[1].Trim().ToUpper().Equals("C"))
                    obj.Phase = PhaseEnum.C;
            }
            if (split.Length > 2)
            {
                // The third field is read as YES or NO, the same words GetString writes, so
                // GetString output parses back to the same values.
                if (split[2].Trim().ToUpper().Equals("YES"))
                    obj.RelayType = RelayTypeEnum.Trip;
                else if (split[2].Trim().ToUpper().Equals("NO"))
                    obj.RelayType = RelayTypeEnum.Return;
            }
            return obj;
        }

        /// <summary>
        /// Получение строки с разделителями вида I;A;Trip
        /// </summary>
        /// <returns></returns>
        public string GetString()
        {
            // Example: Voltage, phase C, Return gives "U;C;No", since the phase is written by its
            // enum name.
            string res = string.Empty;
            switch (RelayChainType)
            {
                case RelayChainTypeEnum.Current:
                    res += "I;";
                    break;
                case RelayChainTypeEnum.Voltage:
                    res += "U;";
                    break;
            }
            res += Phase.ToString() + ";";
            switch (RelayType)
            {
                case RelayTypeEnum.Return:
                    res += "No";
                    break;
                case RelayTypeEnum.Trip:
                    res += "Yes";
                    break;
            }
            return res;
        }
    }
}
