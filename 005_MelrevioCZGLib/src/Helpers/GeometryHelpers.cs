using System;

namespace Melrevio.CZGLib.Helpers
{
    public static class GeometryHelpers
    {
        /// <summary>
        /// Прогноз значения по координате X для заданного значения Y и двух точек
        /// </summary>
        /// <param name="x1">Координата X первой точки</param>    
        /// <param name="y1">Координата Y первой точки</param>
        /// <param name="x2">Координата X второй точки</param>
        /// <param name="y2">Координата Y второй точки</param>
        /// <param name="y">Координата Y для нахождения коордианты X</param>
        public static double Predict_x(double x1, double y1, double x2, double y2, double y)
        {
            // Equal Y values give a horizontal line with no single X, so zero is returned rather
            // than dividing by zero.
            if (Math.Abs(y1 - y2) < 0.000000001)
                return 0;
            // Example: points (0,0) and (10,20) with y=5 give 0 + 5*(10/20) = 2.5; Y outside the
            // two points extrapolates.
            return x1 + (y - y1) * ((x2 - x1) / (y2 - y1));
        }
    }
}
