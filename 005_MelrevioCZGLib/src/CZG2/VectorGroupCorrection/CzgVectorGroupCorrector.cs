/*
 * Models a vector group corrector with a localized name, a nominal power Snom and a number of
 * sides, and keeps a child list of side correctors sized to that number. Setting NumberOfSides
 * resizes the list through SyncSides. A changed Snom makes every side recompute its nominal value.
 */
using Melrevio.CZGLib.CZG2.Chains;
namespace Melrevio.CZGLib.CZG2.VectorGroupCorrection
{
    using System;
    using System.Collections.ObjectModel;
    using Melrevio.CZGLib.CZG;
    using Melrevio.CZGLib.CZGFileIO;
    using Melrevio.CZGLib.ETAL;

    public class CzgVectorGroupCorrector : CZGElement<CzgVectorGroupCorrectorList>
    {
        #region Constants and Fields

        private readonly CzgChildObjectList<CzgSideOfVectorGroupCorrector> _sidesCorrectors;

        #endregion

        #region Public Properties

        /// <summary>
        /// One-based: the element at Index 0 is named "Corrector1".
        /// </summary>
        public string ComponentName => "Corrector" + (this.Index + 1);
        public LangStringParameter Name_Param { get; set; }
        public override string Name
        {
            get => GetCzgParameterValue(Name_Param);
            set => SetCzgParameterValue(Name_Param, value);
        }

        public CZGParameter<double> Snom_Param { get; set; }
        public double Snom
        {
            get => GetCzgParameterValue(Snom_Param);
            set
            {
                // сравнение можно оборвать раньше времени если разница между исходным и устанавливаемым значениями не превышает значения tolerancy
                if (Math.Abs(this.Snom - value) < Features.Tolerance) return;

                this.SetCzgParameterValue(this.Snom_Param, value);
                // Sides are refreshed only after the new value is stored, so they read the updated
                // Snom.
                this.UpdateSideNominal();
            }
        }

        public CZGParameter<int> NumberOfSides_Param { get; set; }
        public int NumberOfSides
        {
            get => this.GetCzgParameterValue(this.NumberOfSides_Param);
            set
            {
                // An unchanged value causes no write and no resync.
                if (NumberOfSides_Param.Value == value) return;

                this.SetCzgParameterValue(this.NumberOfSides_Param, value);
                this.SyncSides();
            }
        }

        public ReadOnlyCollection<CzgSideOfVectorGroupCorrector> SidesCorrectors { get; private set; }
        #endregion

        #region Constructors and Destructors

        public CzgVectorGroupCorrector()
        {
            // The list is registered as a child entity of this corrector. SidesCorrectors is a
            // read-only view over the same list, so it reflects later additions and removals.
            this.RegisterChildEntity(this._sidesCorrectors = new CzgChildObjectList<CzgSideOfVectorGroupCorrector>(this));
            this.SidesCorrectors = this._sidesCorrectors.AsReadOnly();

            this.Name_Param = this.CreateLangStringParameter("");
            // Defaults are Snom 40.0 and two sides.
            this.Snom_Param = this.CreateCzgParameter(40.0);
            this.NumberOfSides_Param = this.CreateCzgParameter(2);

            // Builds the two default sides, since the parameter is set without going through the
            // NumberOfSides setter.
            this.SyncSides();
        }
        #endregion

        #region Methods

        private void UpdateSideNominal()
        {
            foreach (var side in this.SidesCorrectors) side.UpdateNominal();
        }
        /// <summary>
        /// Grows by appending new sides and shrinks by removing from the end, so existing sides
        /// keep their positions. Going from 2 to 4 adds two sides; going from 4 to 1 removes the
        /// last three.
        /// </summary>
        private void SyncSides()
        {
            while (this.NumberOfSides > this._sidesCorrectors.Count) this._sidesCorrectors.Add(new CzgSideOfVectorGroupCorrector(this));
            while (this.NumberOfSides < this._sidesCorrectors.Count)
            {
                var sideCorrector = this._sidesCorrectors[this._sidesCorrectors.Count - 1];
                this._sidesCorrectors.Remove(sideCorrector);
            }
        }
        #endregion
    }
}
