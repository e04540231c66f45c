/*
 * Common base for the indication measurings. It stores which button and which matrix Imos entry a
 * measuring belongs to, both decided in the constructor from the untyped source argument. It gives
 * subclasses a language switch and a handler that turns analog-component values into display
 * names. Name and EnglishName are empty here for subclasses to override.
 */
using System;
using System.Threading;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.ElectronicKeys;
using Melrevio.CZGLib.CZG2.Matrix;

namespace Melrevio.CZGLib.CZG2.Measurings
{
    [Serializable]
    public abstract class IndicationMeasuring : CZGElement<IndicationMeasuringList>
    {
        public MeasuringType MeasuringType { get; private set; }

        protected bool Language
        {
            // True only for a UI culture named exactly "ru"; a culture such as "ru-RU" gives
            // false, so subclasses then use EnglishName.
            get { return Thread.CurrentThread.CurrentUICulture.Name == "ru"; }
        }

        public ICzgParameter<int> ButtonIndex_Param { get; private set; }
        public int ButtonIndex
        {
            get { return GetCzgParameterValue(ButtonIndex_Param); }
            set { SetCzgParameterValue(ButtonIndex_Param, value); }
        }

        public ICzgParameter<Melrevio.CZGLib.CZG2.Matrix.CzgImos2> Imos_Param { get; private set; }
        public Melrevio.CZGLib.CZG2.Matrix.CzgImos2 Imos
        {
            get { return GetCzgParameterValue(Imos_Param); }
            set { SetCzgParameterValue(Imos_Param, value); }
        }


        /// <summary>
        /// One-based position for saving: an Imos at Index 0 gives 1, and no Imos gives 0.
        /// </summary>
        public int ImosIndex => Imos != null ? Imos.Index + 1 : 0;



        public virtual string Name
        {
            get { return string.Empty; }
        }
        public virtual string EnglishName
        {
            get { return string.Empty; }
        }

        public LangStringParameter Name_Param { get; set; }


        protected IndicationMeasuring(MeasuringType measuringType, object source)
        {
            MeasuringType = measuringType;
            Imos_Param = CreateCzgParameter<CzgImos2>();
            ButtonIndex_Param = CreateCzgParameter(0);
            Name_Param = CreateLangStringParameter("", "", "", null);

            // An electronic key stores its 0-based Index plus one (key 2 gives button 3), and an
            // int source is used unchanged; any other source leaves ButtonIndex at 0. Imos below
            // is set only when the source is a CzgImos2.
            if (source is ElectronicKey)
            {
                ButtonIndex = ((ElectronicKey)source).Index + 1;
            }
            else if (source is int)
            {
                ButtonIndex = (int)source;

            }
            Imos = source as Melrevio.CZGLib.CZG2.Matrix.CzgImos2;
        }

        public override string ToString()
        {
            return Name;
        }

        protected void GetAnalogMeasuringComponent(object sender, EventArgs e)
        {
            CZGParameter<AnalogMeasuringComponent> czgParameter = sender as CZGParameter<AnalogMeasuringComponent>;
            if (czgParameter == null)
                return;
            // Both old and new values must be keys of AnlogMeasuringComponentNames; a component
            // missing from that table makes the indexer throw KeyNotFoundException.
            czgParameter.OldValueString = AnlogMeasuringComponentListItem.AnlogMeasuringComponentNames[czgParameter.OldValue];
            czgParameter.ValueString = AnlogMeasuringComponentListItem.AnlogMeasuringComponentNames[czgParameter.Value];
        }
    }
}
