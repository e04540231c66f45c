namespace Comtrade
{
    using global::Comtrade.Properties;

    using System;
    using System.Globalization;
    using System.Numerics;

    /// <summary>
    /// A simple class representing an element of the two-dimensional alternating magnitudes and angle.
    /// </summary>
    /// <remarks>
    /// Simple class for AC magnitude and representation in polar coordinates.
    /// </remarks>
    public class Phasor
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Phasor" /> class.
        /// </summary>
        /// <param name="type">The phaseor type my be voltage or current.</param>
        /// <param name="name">The name of the phasor.</param>
        /// <param name="magnitudeUnit">The measurement unit of the magnitude (kV, V, A, kA).</param>
        /// <param name="angleUnit">The unit of the angle.</param>
        /// <param name="value">The complex value of the phasor.</param>
        public Phasor(PhasorType type, string name, string magnitudeUnit, AngleUnit angleUnit, Complex value)
        {
            Type = type;
            Name = name;
            MagnitudeUnit = magnitudeUnit;
            AngleUnit = angleUnit;
            Value = value;
        }
        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets or sets a phaseor type my be voltage or current.
        /// </summary>
        public PhasorType Type { get; set; }

        /// <summary>
        /// Gets or sets the name of the phasor.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the measurement unit of the magnitude.
        /// </summary>
        /// <remarks>
        /// The appropriate measurement units (kV, V, A, kA).
        /// </remarks>
        public string MagnitudeUnit { get; set; }

        /// <summary>
        /// Gets or sets the type of angle (Radians or degrees).
        /// </summary>
        public AngleUnit AngleUnit { get; set; }

        /// <summary>
        /// Gets or sets the double complex number expressing the cartesian system.
        /// </summary>
        public Complex Value { get; set; }
        #endregion Properties

        #region Methods

        /// <summary>
        /// Creates a string representation phaseor value.
        /// </summary>
        /// <returns>A string representation of the phasor.</returns>
        public override string ToString()
        {
            string angleUnit = null;
            // Value.Phase is in radians, in the range -π..π.
            var angle = Value.Phase;

            switch (AngleUnit)
            {
                case AngleUnit.Radians:
                    angleUnit = Resources.RadiansUnitShortName;
                    break;

                case AngleUnit.Degrees:
                    angleUnit = Resources.DegreesUnitShortName;
                    angle = PhasorMath.ToDegrees(Value.Phase);
                    break;

                // Any unrecognised angle unit is shown in degrees.
                default:
                    angleUnit = Resources.DegreesUnitShortName;
                    angle = PhasorMath.ToDegrees(Value.Phase);
                    break;
            }

            // The angle is shown to whole units; for example 29.5° becomes 30. In radians this
            // leaves only -3..3.
            angle = Math.Round(angle, MidpointRounding.AwayFromZero);
            return string.Format(
                Resources.Phasor_ToString,
                Name,
                Value.Magnitude.ToString("N2", CultureInfo.InvariantCulture),
                MagnitudeUnit,
                (int)angle,
                angleUnit,
                CultureInfo.InvariantCulture);
        }
        #endregion Methods
    }
}
