/*
 * Wraps a calculated measuring as an event of a registrator group. The constructor rejects a null
 * measuring and points the measuring's RegistratratorEvent back at this event. It then derives the
 * name and calls AcceptChanges. OnUpdate derives the name again later, and GetPath joins the
 * owner's path and the measuring's path with the path separator.
 */
using System;
using System.Globalization;
using Melrevio.CZGLib.CZG2.Measurings;

namespace Melrevio.CZGLib.CZG2.Registrator
{
    [Serializable]
    internal class CzgCalculatedMeasuresRegistratorEvent : CzgRegistratorEvent2
    {
        #region PROPERTIES

        public CalculatedMeasuring Measuring { get; private set; }

        #endregion PROPERTIES


        #region CONSTRUCTORS
        public CzgCalculatedMeasuresRegistratorEvent(CzgCalculatedMeasuresRegistratorGroup owner,
            CalculatedMeasuring measuring)
            : base(owner)
        {

            Measuring = measuring ??
                        throw new ArgumentNullException("measuring");

            measuring.RegistratratorEvent = this;
            Name = GetEventName(measuring);
            AcceptChanges();
        }
        #endregion CONSTRUCTORS

        #region METHODS

        public static string GetEventName(CalculatedMeasuring measuring)
        {
            // Index is zero-based, so a measuring at Index 4 named "P" gives "5 - P"; the number
            // is formatted with the current culture.
            return String.Format(CultureInfo.CurrentCulture, "{0} - {1}", measuring.Index + 1, measuring.Name);
        }

        public void OnUpdate()
        {
            Name = GetEventName(Measuring);
        }

        public override string GetPath()
        {
            return Owner.GetPath() + Features.PathSeparationSymbol + Measuring.GetPath() ;
        }

       
        #endregion METHODS
    }
}
