/*
 * Turns a raw DSP record, read from a byte buffer at a given offset, into a double, with the
 * layout chosen by a function code. Most codes store a 16-bit exponent followed by a 16- or 32-bit
 * fixed-point mantissa, which the private helpers scale as mantissa / 2^15 or 2^31 times
 * 2^exponent. Other codes are plain integers or Q15/Q31 fractions. Several codes divide the result
 * by the caller's coeff. BitConverter reads in machine byte order, so the field layouts described
 * below hold on little-endian hosts.
 */
using System;

namespace Melrevio.UUtils
{
    public static class DSPFuncCalculator
    {
        public static double Calculate(int funcResult, int index, byte[] data, double coeff)
        {
            // Codes not listed in the switch leave this at 0, which is returned.
            double dMeasure = 0;
            switch (funcResult)
            {
                case 1:
                    {
                        // Complex value: the real exponent and mantissa sit at index and index+2,
                        // the imaginary ones at index+4 and index+6, and the magnitude is divided
                        // by coeff.
                        var re = CalculateFunc1(BitConverter.ToInt16(data, index), BitConverter.ToInt16(data, index + 2));
                        var im = CalculateFunc1(BitConverter.ToInt16(data, index + 4), BitConverter.ToInt16(data, index + 6));
                        dMeasure = Math.Sqrt(re * re + im * im) / coeff;
                        break;
                    }
                case 4:
                case 10:
                    {
                        // Raw signed 16-bit value, with no coeff applied.
                        dMeasure = BitConverter.ToInt16(data, index);
                        break;
                    }
                case 11:
                    {
                        // The two 16-bit words of the mantissa are swapped: bytes index+4..5
                        // become the low word and index+2..3 the high word.
                        dMeasure = CalculateFunc11(BitConverter.ToInt16(data, index),
                                                      BitConverter.ToInt32(new[]
                                                                  {
                                                                      data[index+4], data[index+5],
                                                                      data[index+2] , data[index+3]
                                                                  }, 0)
                                                                ) / coeff;
                        break;
                    }
                case 12:
                    {

                        dMeasure = CalculateFunc12(BitConverter.ToInt16(data, index),
                                                      BitConverter.ToInt16(data, index + 2)
                                                                ) / coeff;

                        break;
                    }
                case 19:
                    {
                        // Six bytes from index+2 go to toConvert[0..5], and ToInt32 at offset 2
                        // then reads toConvert[2..5], which is data[index+4..index+7], as the
                        // mantissa.
                        var toConvert = new byte[8];
                        Array.Copy(new[]
                                   {
                                       data[index+2] , data[index+3],
                                       data[index+4] , data[index+5],
                                       data[index+6] , data[index+7],
                                   }, 0, toConvert, 0, 6);
                        
                        dMeasure = CalculateFunc19(BitConverter.ToInt16(data, index), BitConverter.ToInt32(toConvert, 2)) / coeff;
                        break;
                    }
                case 20:
                    {
                       dMeasure = BitConverter.ToInt32(data, index) / coeff;
                        break;
                    }
                case 23:
                    {
                        // Q15 fraction with no coeff: 16384 gives 0.5 and -32768 gives -1.0.
                        dMeasure = BitConverter.ToInt16(data, index) / Math.Pow(2, 15);
                        break;
                    }
                case 27:         // Q31
                    {
                        // Words are swapped as in case 11: index+2..3 form the low word and
                        // index..index+1 the high word, and the result is scaled into [-1, 1).
                        dMeasure = (BitConverter.ToInt32(new byte[]{data[index+2],data[index+3],data[index],data[index+1]}, 0)) / Math.Pow(2, 31);
                        break;
                    }
            }
            return dMeasure;

        }

        private static double CalculateFunc11(short exp, Int32 mant)
        {
            return mant / Math.Pow(2, 31) * Math.Pow(2, exp);
        }


        private static double CalculateFunc12(short exp, Int16 mant)
        {
            return mant / Math.Pow(2, 15) * Math.Pow(2, exp);
        }

        private static double CalculateFunc19(short exp, Int32 mant)
        {
            // Divides by 2^31 because the Int32 holds the top 32 bits of a 48-bit Q47 mantissa.
            return mant / Math.Pow(2, 31) * Math.Pow(2, exp);
        }

        private static double CalculateFunc1(short exp, Int16 mant)
        {
            // Example: exp=1 and mant=16384 give 16384/32768*2 = 1.0.
            return mant / Math.Pow(2, 15) * Math.Pow(2, exp);
        }
    }
}
