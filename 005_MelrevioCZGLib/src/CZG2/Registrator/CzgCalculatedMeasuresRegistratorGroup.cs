/*
 * Keeps a registrator event group in step with a list of calculated measurings, where only
 * measurings flagged IsLogic get a CzgCalculatedMeasuresRegistratorEvent. The constructor
 * subscribes to the list's added, removed and changed events. Each handler wraps its edits in
 * BeginUpdate/EndUpdate and either inserts an event at the measuring's position among logic
 * measurings or removes it. The group also derives its mask count from the number of logic
 * measurings and builds its path from the title resource.
 */
using System;
using System.Globalization;
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.LZG.Registrator;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.Registrator
{
    /// <summary>
    /// Группа событий регистратора для вычисляемых измерений.
    /// </summary>
    [Serializable]
    internal class CzgCalculatedMeasuresRegistratorGroup : CzgRegistratorGroup2
    {
        #region Fields

        /// <summary>
        /// Source of the group's events; the three handlers and Mask32Count all read it, and the
        /// constructor rejects null.
        /// </summary>
        private readonly CalculatedMeasuringList _CalculatedMeasuringsList;

        #endregion

        #region Properties

        public override string Title => Resources.CzgCalculatedMeasuresRegistratorGroup_Title_Вычисляемые_измерения;

        #endregion

        #region C-tor

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="owner"> регистратор, которому принадлежит группа событий </param>
        /// <param name="lzgRegistratorGroup"> группа событий регистратора в представлении применения </param>
        /// <param name="measuringList"> список вычисляемых измерений </param>
        /// <exception cref="ArgumentNullException"><paramref name="owner"/> is null -or- <paramref name="lzgRegistratorGroup"/> is null -or-
        /// <paramref name="measuringList"/> is null.</exception>
        public CzgCalculatedMeasuresRegistratorGroup(CzgRegistrator2 owner, LZGRegistratorGroup lzgRegistratorGroup, CalculatedMeasuringList measuringList) :
            base(owner, lzgRegistratorGroup)
        {
            _CalculatedMeasuringsList = measuringList ?? throw new ArgumentNullException(nameof(measuringList));

            // Handlers are attached once per constructed group, and this class never detaches
            // them.
            _CalculatedMeasuringsList.CalculatedMeasuringAdded += CalculatedMeasuringsListOnCalculatedMeasuringAdded;
            _CalculatedMeasuringsList.CalculatedMeasuringRemoved += CalculatedMeasuringsListOnCalculatedMeasuringRemoved;
            _CalculatedMeasuringsList.CalculatedMeasuringChanged += CalculatedMeasuringsListOnCalculatedMeasuringChanged;
        }

        #endregion

        #region Subscriptions

        /// <summary>
        /// Handles a changed measuring. An existing event is refreshed and then dropped if the
        /// measuring stopped being logic. A missing event is created if the measuring became logic.
        /// Afterwards all events are re-sorted by measuring index and refreshed again.
        /// </summary>
        private void CalculatedMeasuringsListOnCalculatedMeasuringChanged(object sender, CzgElementEventArgs<CalculatedMeasuring> czgElementEventArgs)
        {
            // EndUpdate sits in the finally block so this call stays paired even if an insert or
            // the sort throws.
            BeginUpdate();

            try
            {
                bool warnSubscribed = false;

                // Проверка наличия события
                CzgCalculatedMeasuresRegistratorEvent calculatedMeasuresRegistratorEvent =
                    this.OfType<CzgCalculatedMeasuresRegistratorEvent>().FirstOrDefault(calc => calc.Measuring == czgElementEventArgs.Element);

                if (calculatedMeasuresRegistratorEvent != null)
                {
                    calculatedMeasuresRegistratorEvent.OnUpdate();

                    if (!czgElementEventArgs.Element.IsLogic)
                        RemoveRegistratorEvent(calculatedMeasuresRegistratorEvent);

                    // Records that an event already existed, so the insert branch below cannot add
                    // a second one for the same measuring, even after it was just removed as
                    // non-logic.
                    warnSubscribed = true;
                }

                if (!warnSubscribed && czgElementEventArgs.Element.IsLogic)
                {
                    // The position counts logic measurings only. For a list [A logic, B not, C
                    // logic], C gets index 1, which is its event slot because B has no event.
                    int insertIndex = _CalculatedMeasuringsList.Where(cm => cm.IsLogic).ToList().IndexOf(czgElementEventArgs.Element);

                    // If the measuring is not among the logic ones, the event is appended after
                    // all existing ones.
                    if (insertIndex == -1)
                        insertIndex = RegistratorEvents.Count();

                    InsertRegistratorEvent(insertIndex, new CzgCalculatedMeasuresRegistratorEvent(this, czgElementEventArgs.Element));
                }

                // Sorting by Measuring.Index puts events back in list order even when the insert
                // position above did not match it; every event is then refreshed.
                _registratorEvents.Sort(CompareGroups);
                foreach (var item in _registratorEvents)
                {
                    ((CzgCalculatedMeasuresRegistratorEvent) item).OnUpdate();
                }
            }
            finally
            {
                EndUpdate();
            }
        }

        /// <summary>
        /// Orders events by ascending Measuring.Index and returns 0 for equal indexes. Both
        /// arguments are cast to CzgCalculatedMeasuresRegistratorEvent.
        /// </summary>
        private static int CompareGroups(CZG.Registrator.ICZGRegistratorEvent x ,CZG.Registrator.ICZGRegistratorEvent y)
        {
            CzgCalculatedMeasuresRegistratorEvent _x = (CzgCalculatedMeasuresRegistratorEvent) x;
            CzgCalculatedMeasuresRegistratorEvent _y = (CzgCalculatedMeasuresRegistratorEvent) y;
            if (_x.Measuring.Index == _y.Measuring.Index)
                return 0;
            else if (_x.Measuring.Index > _y.Measuring.Index)
                return 1;
            else
                return -1;
        }

        private void CalculatedMeasuringsListOnCalculatedMeasuringRemoved(object sender, CzgElementEventArgs<CalculatedMeasuring> czgElementEventArgs)
        {
            BeginUpdate();

            try
            {
                // ToList takes a snapshot so RemoveRegistratorEvent can change the group while the
                // loop runs. Every event tied to the removed measuring is removed, not just the
                // first.
                var calculatedMeasuresRegistratorEvents = this.OfType<CzgCalculatedMeasuresRegistratorEvent>().ToList();
                foreach (var calculatedMeasuresRegistratorEvent in calculatedMeasuresRegistratorEvents)
                {
                    if (calculatedMeasuresRegistratorEvent.Measuring == czgElementEventArgs.Element)
                        RemoveRegistratorEvent(calculatedMeasuresRegistratorEvent);
                }
            }
            finally
            {
                EndUpdate();
            }
        }

        private void CalculatedMeasuringsListOnCalculatedMeasuringAdded(object sender, CzgElementEventArgs<CalculatedMeasuring> czgElementEventArgs)
        {
            BeginUpdate();

            try
            {
                // The index is computed before the IsLogic check; for a non-logic measuring no
                // event is inserted at all.
                int insertIndex = _CalculatedMeasuringsList.Where(cm => cm.IsLogic).ToList().IndexOf(czgElementEventArgs.Element);

                if (insertIndex == -1)
                    insertIndex = RegistratorEvents.Count();

                if (czgElementEventArgs.Element.IsLogic)
                    InsertRegistratorEvent(insertIndex, new CzgCalculatedMeasuresRegistratorEvent(this, czgElementEventArgs.Element));
            }
            finally
            {
                EndUpdate();
            }
        }

        #endregion

        #region Override

        public override int Mask32Count
        {
            get
            {
                // One mask per 16 logic measurings, rounded up, and then that count is halved and
                // rounded up. For example, 40 logic measurings give ceil(2.5)=3 and then
                // ceil(1.5)=2, and zero logic measurings give 0.
                int maskCount = (int) Math.Ceiling(_CalculatedMeasuringsList.Count(e => e.IsLogic) / 16.0);

                return (int)Math.Ceiling(maskCount / 2.0);
            }
        }

        public override string GetPath()
        {
         // The title fills the Resources.EventRecorderGroup format string, formatted with the
         // invariant culture.
         return string.Format(CultureInfo.InvariantCulture, Resources.EventRecorderGroup, Title);
        }

        #endregion
    }
}
