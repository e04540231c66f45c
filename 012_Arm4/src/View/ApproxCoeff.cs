/*
 * Holds one cubic spline segment: CalcPoint evaluates A·x³ + B·x² + C·x + D in plain powers of x,
 * while X is the node where the segment starts and F the curve value kept at that node.
 */
namespace Arm4.View
{
    /// <summary>
    /// Коэффициенты для интерполяции графика уставки
    /// </summary>
    public struct ApproxCoeff
    {
        public double A;
        public double B;
        public double C;
        public double D;
        public double X;
        public double F;

        public void SetCoeffs(double a, double b, double c, double d, double x, double f)
        {
            this.A = a;
            this.B = b;
            this.C = c;
            this.D = d;
            this.X = x;
            this.F = f;
        }

        public double CalcPoint(double x)
        {
            return A*x*x*x + B*x*x + C*x + D;
        }
    }
}
