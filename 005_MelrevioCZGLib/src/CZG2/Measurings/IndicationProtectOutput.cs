/*
 * Indication measuring for one protection output. It names itself from the protection and the
 * output and lists itself under the owner's protections section.
 */
using System;
using System.Globalization;
using System.Threading;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.Measurings
{
    [Serializable]
    public class IndicationProtectOutput : IndicationProtectMeasuring
    {
        public CzgProtectOutput2 ProtectOutput { get; private set; }
        public override CzgProtect2 Protect
        {
            get { return (ProtectOutput).Protect; }
        }
        
        public override string Name
        {
            get
            {
                if (Protect == null)
                    return string.Empty;
                // Uses the protection's Name and the output's Name as they are, without the
                // culture check that EnglishName applies.
                return String.Format(CultureInfo.InvariantCulture, "{0} {1}", Protect.Name,
                                     ProtectOutput.Name).Trim();
            }
        }
        
        public override string EnglishName
        {
            get
            {
                if (Protect == null)
                    return string.Empty;
                // UI cultures whose name starts with "es" use the output's Spanish name and all
                // others its English one; the protection part always comes from its En name slot.
                CultureInfo culture = Thread.CurrentThread.CurrentUICulture;
                string outputName = culture.Name.StartsWith("es") ? ProtectOutput.NameEs : ProtectOutput.NameEn;
                return String.Format(CultureInfo.InvariantCulture, "{0} {1}", Protect.Name_Param.En, outputName).Trim();
            }
        }

        public IndicationProtectOutput(CzgProtectOutput2 protectOutput, object source) : base(MeasuringType.ProtectOutput, source)
        {
            ProtectOutput = protectOutput;
        }

        public override string GetPath()
        {
            return Owner.GetPath() + Features.PathSeparationSymbol +
                   Resources.IndicationMeasuring_Protections + Features.PathSeparationSymbol +
                   (Language ? Name : EnglishName);
        }
    }
}
