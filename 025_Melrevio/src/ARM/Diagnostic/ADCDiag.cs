/*
 * Builds the single diagnostic bit for one ADC, named by a resource prefix plus the one-based ADC
 * number, so ADC 0 is shown as number 1.
 */
using System.Drawing;
using Melrevio.Common.Properties;

namespace Melrevio.ARM.Diagnostic
{
    public class ADCDiag
    {
        public const int Count = 1;

        public int ADCNumber;
        public DiagBitInfo[] Bits;

        public ADCDiag(int adcnumber)
        {
            ADCNumber = adcnumber;
            Bits = new[]
                {
                    new DiagBitInfo(Resources.Melrevio_ARM_ADCBitName + (ADCNumber + 1), Color.Red, Color.Maroon, false, 0, string.Empty)
                };
        }
    }
}
