/*
 * Holds six coefficients for a cubic approximation. CalcPoint evaluates A·x³ + B·x² + C·x + D from
 * the first four, and both the constructor and SetCoeffs assign all six at once.
 */
namespace Melrevio.UUtils
{
    public struct ApproxCoeff
    {
        public double A;
        public double B;
        public double C;
        public double D;
        public double X;
        public double F;
        public ApproxCoeff(double a, double b, double c, double d, double x, double f)
        {
            A = a;
            B = b;
            C = c;
            D = d;
            X = x;
            F = f;
        }
        /// <summary>
        /// Changes the struct in place, so calling it on a copy, such as one returned by a List
        /// indexer, leaves the stored value unchanged.
        /// </summary>
        public void SetCoeffs(double a, double b, double c, double d, double x, double f)
        {
            A = a;
            B = b;
            C = c;
            D = d;
            X = x;
            F = f;
        }

        public double CalcPoint(double x)
        {
            // Horner form: with A=1, B=0, C=0, D=2 and x=2 this gives 2*(1*4+0+0)+2 = 10.
            return x*(A*x*x+B*x+C)+D;
        }
    }
}
