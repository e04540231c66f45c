/*
 * Keeps an IEC 103 slave event group aligned with the matrix of a CzgConfig2. Events are created
 * only from signal parameter changes on imos whose DiscreteSignal is a
 * CzgIec103PrimaryBoolDiscreteSignal. Their position is that imos's rank among such imos in the
 * owner's ImosList. The four handlers remove events with their rows, copy names and reorder events
 * when rows move. No RowAdded handler is subscribed.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.LZG.Registrator;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.Registrator
{
    [Serializable]
    public class CzgIec103PrimaryRegistratorGroup : CzgRegistratorGroup2
    {
        private CzgConfig2 _config;
        /// <summary>
        /// This view of RegistratorEvents is re-cast on every read and expects every event to be a
        /// CzgImosRegistratorEvent2.
        /// </summary>
        private IEnumerable<CzgImosRegistratorEvent2> Events
        {
            get { return RegistratorEvents.Cast<CzgImosRegistratorEvent2>(); }
        }

        public override string Title
        {
            get
            {
                return Resources.IEC103Slave;
            }
        }

        public CzgIec103PrimaryRegistratorGroup(
            CzgRegistrator2 owner,
            LZGRegistratorGroup lzgRegistratorGroup,
            CzgConfig2 config) : base(owner, lzgRegistratorGroup)
        {
            if(config == null)
                throw new ArgumentNullException(@"config");
            _config = config;

            // Only the matrix reached through the config at construction time is observed.
            _config.Matrix.RowRemoved += Matrix_RowRemoved;
            _config.Matrix.DiscreteSignalParamOnChanged += MatrixOnDiscreteSignalParamOnChanged;
            _config.Matrix.ImosNameChanged += MatrixOnImosNameChanged;
            _config.Matrix.RowMoved += MatrixOnRowMoved;
        }

        private void Matrix_RowRemoved(object sender, CzgElementEventArgs<CzgMatrixRow2> e)
        {
            var registratorEvent = Events.FirstOrDefault(re => re.Imos == e.Element.Imos);
            if (registratorEvent != null)
                RemoveRegistratorEvent(registratorEvent);
        }

        private void MatrixOnRowMoved(object sender, CzgElementEventArgs<CzgMatrixRow2> e)
        {
            var registratorEvent = Events.FirstOrDefault(item => item.Imos == e.Element.Imos);
            if (registratorEvent == null) return;

            // This filter must match the one used on insert, or moved events would get
            // inconsistent indexes.
            var imosList = e.Element.Owner.ImosList.Where(x => x.DiscreteSignal is CzgIec103PrimaryBoolDiscreteSignal).ToList();
            MoveRegistratorEventTo(imosList.IndexOf(e.Element.Imos), registratorEvent);
        }

        private void MatrixOnImosNameChanged(object sender, CzgObjectEventArgs<CzgImos2> e)
        {
            // There is no type filter, so any event in this group that matches the imos is
            // renamed.
            var registratorEvent = Events.FirstOrDefault(re => re.Imos == e.Element);
            if (registratorEvent != null)
                registratorEvent.Name = e.Element.Name;
        }

        private void MatrixOnDiscreteSignalParamOnChanged(object sender, CzgObjectEventArgs<CzgImos2> e)
        {
            var registratorEvent = Events.FirstOrDefault(re => re.Imos == e.Element);
            // An imos with no event gets one if its signal is the primary bool type.
            if (registratorEvent == null &&
                e.Element.DiscreteSignal is CzgIec103PrimaryBoolDiscreteSignal)
            {
                var imosList = e.Element.Owner.ImosList.Where(i => i.DiscreteSignal is CzgIec103PrimaryBoolDiscreteSignal).ToList();
                InsertRegistratorEvent(imosList.IndexOf(e.Element), new CzgImosRegistratorEvent2(this, e.Element));
            }
            else if (registratorEvent != null)
            {
                registratorEvent.RegistrationState.SetRegistrationAllJournal(false);
                RemoveRegistratorEvent(registratorEvent);
            }
        }

        /// <summary>
        /// Formats the EventRecorderGroup resource with Title in the current culture.
        /// </summary>
        public override string GetPath()
        {
            return string.Format(CultureInfo.CurrentCulture, Resources.EventRecorderGroup, Title);
        }
    }
}
