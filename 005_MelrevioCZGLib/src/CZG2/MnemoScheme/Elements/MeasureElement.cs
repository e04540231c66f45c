/*
 * Describes a scheme element that shows a calculated measuring. It stores the measuring, the value
 * precision, an optional caption and a flag for using that caption as CZG parameters. Width and
 * height are held in plain properties that also make up Bounds. The defaults are a precision of 4,
 * no measuring, an empty caption and the caption switched off.
 */
using System;
using System.Drawing;
using Melrevio.CZGLib.Properties;
using Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.CZG;

namespace Melrevio.CZGLib.CZG2.MnemoScheme.Elements
{
    /// <summary>
    /// Элемент, отображающий измерения
    /// </summary>
    [Serializable]
    public class MeasureElement : MnemoSchemeElement
    {
        public const int textHeight = 8;

        public override Size Bounds
        {
            get { return new Size(Width, Height); }
        }

        /// <summary>
        /// Overrides the base Width, which returns Bounds.Width and discards writes, so the element
        /// can keep an explicit size.
        /// </summary>
        public override int Width
        {
            get;
            set;
        }

        public override int Height
        {
            get;
            set;
        }

        /// <summary>
        /// Each _Param property is public with a private setter, so callers can reach the parameter
        /// object itself while only the constructor creates it.
        /// </summary>
        public ICzgParameter<int> ValuePrecision_Param { get; private set; }
        public int ValuePrecision
        {
            get { return this.GetCzgParameterValue(ValuePrecision_Param); }
            set { this.SetCzgParameterValue(ValuePrecision_Param, value); }
        }

        public ICzgParameter<CalculatedMeasuring> CalculatedMeasuring_Param { get; private set; }
        
        public CalculatedMeasuring CalculatedMeasuring
        {
            get { return this.GetCzgParameterValue(CalculatedMeasuring_Param); }
            set { this.SetCzgParameterValue(CalculatedMeasuring_Param, value); }
        }

        public override string Description
        {
            get { return Resources.MeasureElement; }
        }

        public ICzgParameter<bool> UseCaption_Param { get; private set; }
        public bool UseCaption
        {
            get { return this.GetCzgParameterValue(UseCaption_Param); }
            set { this.SetCzgParameterValue(UseCaption_Param, value); }
        }

        public ICzgParameter<string> Caption_Param { get; private set; }
        public string Caption
        {
            get { return this.GetCzgParameterValue(Caption_Param); }
            set { this.SetCzgParameterValue(Caption_Param, value); }
        }

        /// <summary>
        /// All four parameters are created here, after the base constructor has created the
        /// position, rotation, page, tag and type parameters.
        /// </summary>
        public MeasureElement()
        {
            ValuePrecision_Param = this.CreateCzgParameter(4);
            CalculatedMeasuring_Param = this.CreateCzgParameter<CalculatedMeasuring>();

            Caption_Param = this.CreateCzgParameter(string.Empty);
            UseCaption_Param = this.CreateCzgParameter(false);
        }
    }
}
