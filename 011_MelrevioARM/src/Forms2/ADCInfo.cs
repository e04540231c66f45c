/*
 * Pairs a numeric value with an angle, both set through the constructor.
 */
namespace Melrevio.ARM.Forms2
{
    class ADCInfo
    {
        public double Angle;
        public double Value;

        /// <summary>
        /// Arguments come value first, then angle, the reverse of the field order.
        /// </summary>
        public ADCInfo(double value, double angle)
        {
            Value = value;
            Angle = angle;
        }
    }
}
