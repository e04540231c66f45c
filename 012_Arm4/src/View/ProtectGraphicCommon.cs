/*
 * Provides static numeric helpers for protection graphs: the full-circle angle of a vector, a
 * rounded axis step, and a characteristic curve built as a natural cubic spline. CalcApproxCoeffs2
 * reads point pairs from a protection's settings, sorts them and passes them to calcKoefApprox,
 * which fills per-segment polynomial coefficients. ApproxPoint then evaluates those coefficients
 * at a given x and returns the reciprocal of the result. No member keeps state.
 */
using System;
using Melrevio.CZGLib.CZG2.Protects;

namespace Arm4.View
{
    public class ProtectGraphicCommon
    {
        /// <summary>
        /// Returns the angle of the vector (a, b) in radians within [0, 2π). Atan only gives (-π/2,
        /// π/2), so left-half vectors get +π and the lower-right quadrant gets +2π. Example: (-1,
        /// -1) gives π/4 + π = 5π/4, and (1, -1) gives -π/4 + 2π = 7π/4.
        /// </summary>
        public static double GetAngle(double a, double b)
        {
            if (a == 0 && b == 0) return 0;
            // For a == 0 the angle is π/2 when b is positive and 3π/2 when b is negative.
            double alpha = a == 0 ? (b > 0 ? Math.PI / 2 : 3 * Math.PI / 2) : Math.Atan(b / a);  //если знаменатель равен нулю
            if (a < 0) alpha += Math.PI;
            if (b < 0 && a > 0) alpha += 2 * Math.PI;
            return alpha;
        }

        /// <summary>
        /// Rounds a step above 1 up to the nearest power of ten; steps up to 1 become 1 or 0.5.
        /// Example: 37 passes 1 and 10, stops at newStep 2 and gives 100; 10 gives 10; 0.7 gives 1;
        /// 0.3, zero and negatives give 0.5.
        /// </summary>
        public static double GetAsixStep(double step)
        {
            int newStep = 0;
            while (step > Math.Pow(10, newStep))
                newStep++;
            if (newStep == 0)
                step = step > 0.5 ? 1 : 0.5;
            else
                step = Math.Pow(10, newStep);

            return step;
        }

        //интерполяция
        /// <summary>
        /// Апроксимация методом сплайнов
        /// </summary>
        /// <param name="approxCoeff">коэффициенты интерполяции</param>
        /// <param name="x">значение в точке x</param>
        /// <returns></returns>
        public static double ApproxPoint(ApproxCoeff[] approxCoeff, double x)
        {
            if (approxCoeff == null || approxCoeff.Length == 0) return 0;
            // Values left of the first node or right of the last are clamped to that node's F;
            // between nodes, the segment whose [X, next X) holds x is evaluated. The last
            // element's A–D are never filled by calcKoefApprox, so only its F is ever used.
            double value = approxCoeff[approxCoeff.Length - 1].F;
            if (x <= approxCoeff[0].X)
                value = approxCoeff[0].F;
            else if (x >= approxCoeff[approxCoeff.Length - 1].X)
                value = approxCoeff[approxCoeff.Length - 1].F;
            else
                for (int i = 0; i < approxCoeff.Length - 1; i++)
                    if (x >= approxCoeff[i].X && x < approxCoeff[i + 1].X)
                    {
                        value = approxCoeff[i].CalcPoint(x);
                    }

            // The result is the reciprocal of the curve value; a zero value, like a null or empty
            // table, yields 0. Example: a curve value of 4 returns 0.25.
            if (value != 0)
                return 1 / value;
            return 0;
        }

        /// <summary>
        /// Вычисляет коэфициенты аппроксимации
        /// </summary>
        /// <param name="czgProtect"></param>
        /// <returns></returns>
        public static ApproxCoeff[] CalcApproxCoeffs2(CzgProtect2 czgProtect)
        {
            ApproxCoeff[] approxCoeff = null;
            bool ok = false;
            int countIndex = 0;
            int dataIndex = 0;
            // The protection kind is Index + 1. Kinds 6 and 7 keep the point count in setting 9
            // with pairs from setting 10, kind 8 keeps it in setting 10 with pairs from 11, and
            // any other kind returns null.
            switch (czgProtect.LzgProtect.Index + 1)
            {
                case 6:
                case 7:
                    countIndex = 9;
                    dataIndex = 10;
                    ok = true;
                    break;
                case 8:
                    countIndex = 10;
                    dataIndex = 11;
                    ok = true;
                    break;
            }

            if (ok && countIndex < czgProtect.Settings.Count)
            {
                ushort count = Convert.ToUInt16(czgProtect.Settings[countIndex].Value);
                // At most 9 points are accepted, and all pairs must fit in the settings. Example:
                // count 3 with dataIndex 10 needs settings 10 to 15, so Settings.Count must be at
                // least 16; otherwise an error is logged and null is returned.
                if (count > 9 || count * 2 + dataIndex > czgProtect.Settings.Count)
                    Arm4.Model.Logging.Error(string.Format(Cfg.Properties.Resources.ErrorInitProtectToPoin, czgProtect.Name, count, czgProtect.Settings.Count));
                else
                {
                    double[] ox = new double[count]; // ось ординат график токов
                    double[] oy = new double[count]; // ось абсцисс график токов

                    for (ushort i = 0; i < count; i++)
                    {
                        int pos = dataIndex + i*2;
                        double ay = czgProtect.Settings[pos].Value;
                        double ax = czgProtect.Settings[pos + 1].Value;

                        // Values within ±3e-12 of zero become 0.0001, which keeps the reciprocal
                        // of ax finite.
                        if (ay < (3e-12) &&
                            ay > (-3e-12))
                            ay = 0.0001;
                        if (ax < (3e-12) &&
                            ax > (-3e-12))
                            ax = 0.0001;
                        //для разворотной и 21 токовой защиты график характеристки по горизонтали не X2/X1, а X1/X2
                        if (czgProtect.LzgProtect.Index + 1 != 33 && czgProtect.LzgProtect.Index + 1 != 25)
                            ax = 1d / ax;

                        oy[i] = ay;
                        ox[i] = ax;
                    }
                    //дополнительные переменные для вычисления сплайна
                    double[] aa = new double[count];
                    double[] bb = new double[count];
                    double[] cc = new double[count];
                    double[] dd = new double[count];
                    // Both arrays are sorted ascending, each on its own; oy becomes the spline
                    // abscissas (X) and ox the node values (F).
                    Array.Sort(oy);
                    Array.Sort(ox);
                    // With 0 points calcKoefApprox leaves the arrays untouched.
                    calcKoefApprox(ref aa, ref bb, ref cc, ref dd, oy, ox, count);
                    approxCoeff = new ApproxCoeff[count];

                    for (uint i = 0, cCount = count; i < cCount; i++)
                    {
                        double a = aa[i];
                        double b = bb[i];
                        double c = cc[i];
                        double d = dd[i];
                        double x = oy[i];
                        double f = ox[i];
                        approxCoeff[i].SetCoeffs(a, b, c, d, x, f);
                    }
                }
            }

            return approxCoeff;
        }

        /// <summary>
        /// Builds a natural cubic spline through the points (M[i], T[i]) and writes, for each
        /// segment [M[i], M[i+1]], its polynomial in plain powers of x into aa–dd. The last index
        /// of each output array is left unchanged.
        /// </summary>
        public static void calcKoefApprox(ref double[] aa, ref double[] bb, ref double[] cc, ref double[] dd,
            double[] M, double[] T, uint countPoint)
        {
            // countPoint is unsigned, so for 0 points countPoint - 1 in the loops below would wrap
            // to its maximum.
            if (countPoint == 0) return;
            uint N = countPoint;
            double[] h = new double[N];
            double[] A = new double[N];
            double[] B = new double[N];
            double[] C = new double[N];
            double[] F = new double[N];
            double[] al = new double[N];
            double[] be = new double[N];
            double[] S = new double[N];
            double[] b = new double[N];
            double[] c = new double[N];
            double[] d = new double[N];

            // h[i] is the width of segment i; equal neighbouring M values give zero width, and the
            // divisions by h then yield infinite or NaN coefficients.
            for (uint i = 1; i < countPoint; i++)
                h[i] = M[i] - M[i - 1];

            for (uint i = 1; i < countPoint - 1; i++)
            {
                A[i] = h[i];
                B[i] = 2*(h[i] + h[i + 1]);
                C[i] = h[i + 1];
                F[i] = 6*((T[i + 1] - T[i])/h[i + 1] - (T[i] - T[i - 1])/h[i]);
            }

            // The end rows read 1·S = 0, fixing zero second derivatives at both ends. The inner
            // rows read h[i]·S[i-1] + 2(h[i]+h[i+1])·S[i] + h[i+1]·S[i+1] = F[i].
            A[0] = 0;
            B[0] = 1;
            C[0] = 0;
            F[0] = 0;
            A[countPoint - 1] = 0;
            B[countPoint - 1] = 1;
            C[countPoint - 1] = 0;
            F[countPoint - 1] = 0;


            for (uint i = 0; i < countPoint - 1; i++)
            {
                al[i + 1] = -C[i]/(al[i]*A[i] + B[i]);
                be[i + 1] = (F[i] - A[i]*be[i])/(al[i]*A[i] + B[i]);
            }

            uint i2 = countPoint - 1;
            S[i2] = (F[i2] - A[i2]*be[i2])/(al[i2]*A[i2] + B[i2]);
            for (int i = (int) countPoint - 2; i > -1; i--)
                S[i] = al[i + 1]*S[i + 1] + be[i + 1];
            // For the segment ending at node i: b is its constant third derivative, c the first
            // derivative at M[i], and d the value T[i].
            for (uint i = 1; i < countPoint; i++)
            {
                b[i] = (S[i] - S[i - 1])/h[i];
                c[i] = h[i]*S[i]/2 - (b[i]*h[i]*h[i])/6 + (T[i] - T[i - 1])/h[i];
                d[i] = T[i];
            }

            // Expands d + c(x − M[i+1]) + S(x − M[i+1])²/2 + b(x − M[i+1])³/6 into A·x³ + B·x² +
            // C·x + D, the form CalcPoint evaluates.
            for (uint i = 0; i < countPoint - 1; i++)
            {
                aa[i] = b[i + 1]/6;
                bb[i] = (S[i + 1] - b[i + 1]*M[i + 1])/2;
                cc[i] = b[i + 1]*M[i + 1]*M[i + 1]/2 - S[i + 1]*M[i + 1] + c[i + 1];
                dd[i] = -b[i + 1]*M[i + 1]*M[i + 1]*M[i + 1]/6 + S[i + 1]*M[i + 1]*M[i + 1]/2 - c[i + 1]*M[i + 1] +
                        d[i + 1];
            }
        }
    }
}
