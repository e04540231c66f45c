namespace Comtrade
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Numerics;

    /// <summary>
    /// Helpers for symmetrical components and for re-referencing phasor angles.
    /// </summary>
    public static class PhasorMath
    {
        #region Methods

        /// <summary>
        /// Calculation of symmetrical components.
        /// </summary>
        /// <param name="phasorA">The complex value of phase A.</param>
        /// <param name="phasorB">The complex value of phase B.</param>
        /// <param name="phasorC">The complex value of phase C.</param>
        /// <returns>An array of double complex, respectively, zero, direct and reverse sequence.</returns>
        /// <remarks>https://en.wikipedia.org/wiki/Symmetrical_components</remarks>
        public static Complex[] CalculateSymmetricalComponents(Complex phasorA, Complex phasorB, Complex phasorC)
        {
            var components = new Complex[3];
            // The operator a has unit magnitude at 120°; a*a is at 240°.
            var a = Complex.FromPolarCoordinates(1, DegreesMultiplier * 120);

            // Example: balanced phases A=1∠0, B=1∠-120, C=1∠120 give zero and negative components
            // of 0 and a positive component of 1∠0.
            components[0] = 1.0 / 3 * (phasorA + phasorB + phasorC);
            components[1] = 1.0 / 3 * (phasorA + a * phasorB + a * a * phasorC);
            components[2] = 1.0 / 3 * (phasorA + a * a * phasorB + a * phasorC);
            return components;
        }

        /// <summary>
        /// Calculation of symmetrical components.
        /// </summary>
        /// <param name="phasorA">The phasor of phase A.</param>
        /// <param name="phasorB">The phasor of phase B.</param>
        /// <param name="phasorC">The phasor of phase C.</param>
        /// <returns>An array of phasor, respectively, triple zero, direct and reverse sequence.</returns>
        /// <remarks>https://en.wikipedia.org/wiki/Symmetrical_components</remarks>
        public static Phasor[] CalculateSymmetricalComponents(Phasor phasorA, Phasor phasorB, Phasor phasorC)
        {
            if (phasorA == null)
            {
                throw new ArgumentNullException("phasorA");
            }

            if (phasorB == null)
            {
                throw new ArgumentNullException("phasorB");
            }

            if (phasorC == null)
            {
                throw new ArgumentNullException("phasorC");
            }

            // Only phase A's type, units and angle unit are used for all results. Those of B and C
            // are ignored.
            var components = CalculateSymmetricalComponents(phasorA.Value, phasorB.Value, phasorC.Value);
            var newPhasors = new Phasor[]
            {
                // Вычисление утроенной нулевой последовательности.
                new Phasor(phasorA.Type, phasorA.Type == PhasorType.Current ? "3I0" : "3U0", phasorA.MagnitudeUnit, phasorA.AngleUnit, components[0] * 3),
                
                // Вычисление прямой последовательности.
                new Phasor(phasorA.Type, phasorA.Type == PhasorType.Current ? "I1" : "U1", phasorA.MagnitudeUnit, phasorA.AngleUnit, components[1]),

                // Вычисление обратной последовательности.
                new Phasor(phasorA.Type, phasorA.Type == PhasorType.Current ? "I2" : "U2", phasorA.MagnitudeUnit, phasorA.AngleUnit, components[2])
            };

            return newPhasors;
        }

        /// <summary>
        /// Convert the angle value from degrees to radians.
        /// </summary>
        /// <param name="angle">The angle in degrees.</param>
        /// <returns>An angle values in radians.</returns>
        public static double ToRadians(this double angle)
        {
            return angle * DegreesMultiplier;
        }

        /// <summary>
        /// Convert the angle value from radians to degrees.
        /// </summary>
        /// <param name="angle">The angle in radians.</param>
        /// <returns>An angle values in degrees.</returns>
        public static double ToDegrees(this double angle)
        {
            return angle / DegreesMultiplier;
        }

        /// <summary>
        /// Rebuilds the angles of the polar phase vectors with respect to the specified index.
        /// </summary>
        /// <param name="index">The basic index of the vector.</param>
        /// <param name="phasors">The list of polar phase vectors.</param>
        public static void RebuildAnglesFromBase(int index, ref List<Phasor> phasors)
        {
            if (phasors.IsNullOrEmpty() || index < 0 || index >= phasors.Count)
            {
                return;
            }

            // The base angle is read once before the loop. This matters because the loop also
            // zeroes the base element's own angle.
            var baseAngle = phasors[index].Value.Phase;
            for (int i = 0; i < phasors.Count; i++)
            {
                // The phasors are changed in place. The ref parameter is never reassigned.
                phasors[i].Value = Complex.FromPolarCoordinates(phasors[i].Value.Magnitude, phasors[i].Value.Phase - baseAngle);
            }
        }

        /// <summary>
        /// Rebuilds the angles of the polar phase vectors with respect to the specified index.
        /// </summary>
        /// <param name="index">The basic index of the vector.</param>
        /// <param name="phasors">The list of polar phase vectors.</param>
        public static void RebuildAnglesFromBase(int index, ref Phasor[] phasors)
        {
            // An array whose elements are all null is also skipped.
            if (phasors.IsNullOrEmpty() || index < 0 || index >= phasors.Length)
            {
                return;
            }

            var baseAngle = phasors[index].Value.Phase;
            for (int i = 0; i < phasors.Length; i++)
            {
                phasors[i].Value = Complex.FromPolarCoordinates(phasors[i].Value.Magnitude, phasors[i].Value.Phase - baseAngle);
            }
        }

        /// <summary>
        /// Rebuilds the angles of the polar phasors with respect to the specified index.
        /// </summary>
        /// <param name="index">The basic index of the phases.</param>
        /// <param name="phasors">The list of polar phase vectors.</param>
        public static void RebuildAnglesFromBase(int index, ref Complex[] phasors)
        {
            if (phasors == null || phasors.Length == 0 || index < 0 || index >= phasors.Length)
            {
                return;
            }

            var baseAngle = phasors[index].Phase;
            for (int i = 0; i < phasors.Length; i++)
            {
                phasors[i] = Complex.FromPolarCoordinates(phasors[i].Magnitude, phasors[i].Phase - baseAngle);
            }
        }
        #endregion Methods

        #region Fields

        /// <summary>
        /// Coefficient equal to 1 degree is expressed in radians.
        /// </summary>
        public const double DegreesMultiplier = Math.PI / 180.0;
        #endregion Fields
    }
}
