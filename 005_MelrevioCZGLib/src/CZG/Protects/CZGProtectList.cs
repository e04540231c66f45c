/*
 * Keeps the ordered list of protections that belongs to a CZGConfig and keeps each protection's
 * vector bindings consistent with the owner's VectorList. Adding a protection of type Protect
 * checks free vector memory, creates its own protect vectors and binds measurings and required
 * inputs before the item enters the list. Removing it deletes the protect vectors it owned, and
 * moving it reorders those vectors to follow protection order. The other methods look up
 * protections by trigger bit, library entry, protocol title or library name, and check or rewrite
 * the sensor parameters of vectors bound to the Ip protection when its Dtr setting is non-zero.
 * Most changes end by raising one of the list's events.
 */
#region

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Melrevio.CZGLib.CZG.Chains;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG.Protects;
using Melrevio.CZGLib.Properties;

#endregion

namespace Melrevio.CZGLib.CZG.Protects
{
    /// <summary>
    /// The list is serializable, but every event below marks its backing field NonSerialized, so
    /// subscribers are not written out with the list.
    /// </summary>
    [Serializable]
    public class CZGProtectList : CzgElementListComponent<CZGProtect, CZGConfig>, ICzgProtectList
    {
        #region Constructors

        /// <summary>
        /// ComponentName returns this value unchanged. Because it is a public const, its value is
        /// copied into every assembly that references it at compile time, so changing it means
        /// rebuilding those assemblies.
        /// </summary>
        public const string _ComponentName = "Zaschits"; 
        

        public override string ComponentName
        {
            get { return _ComponentName; }
        }

        /// <summary>
        /// Owner is the configuration that supplies VectorList, FreeVectorMemorySpace, LZGConfig
        /// and IntegrityManager to every method here.
        /// </summary>
        public CZGProtectList(CZGConfig owner) : base(owner)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Has no range check of its own and relies on the base indexer, unlike the ICzgProtectList
        /// version below, which throws ArgumentOutOfRangeException first.
        /// </summary>
        public CZGProtect GetProtect(int index)
        {
            return this[index];
        }

        /// <summary>
        /// Wraps the library description in a new CZGProtect owned by this list and returns it. If
        /// the overload throws for lack of vector memory, the new object is never added.
        /// </summary>
        public CZGProtect AddProtectWithAddingProtectVectors(LZGProtect lzgProtect, string name)
        {
            var protect = new CZGProtect(this, lzgProtect, name);
            AddProtectWithAddingProtectVectors(protect);
            return protect;
        }

        /// <summary>
        /// Only ProtectType.Protect gets vectors and bindings; any other type goes straight to Add.
        /// In the Ip case with Dtr equal to 0, input 1 is cleared only after the loop over required
        /// inputs, so that loop's binding does not survive.
        /// </summary>
        public void AddProtectWithAddingProtectVectors(CZGProtect protect)
        {
            if (protect.ProtectType == CZGProtectType.Protect)
            {
                LZGProtect lzgProtect = protect.LZGProtect;
                // Needed memory is ProtectVectorCount times the memory of one Protect vector. For
                // example, 3 vectors at 4 units need 12, so with 10 free the method throws before
                // creating or binding anything.
                if (Owner.FreeVectorMemorySpace < lzgProtect.ProtectVectorCount * Owner.VectorList.GetVectorMemory(CZGVectorType.Protect))
                    throw new ArgumentException(Resources.CZGProtectList_AddProtectWithAddingProtectVectors_Ошибка_добавления_защиты__нет_места_для_защитных_векторов_);

                // Создание защитных векторов (кроме Ipотс для ДТОЗЗ)
                if (!(lzgProtect.IsIp && protect.UstavkaList["Dtr"].Value == 0d))
                {
                    // Every measuring's Binding is overwritten. Own-vector measurings get a fresh
                    // vector, and all other binding types are set to null.
                    foreach (CZGProtectMeasuring measuring in protect.MeasuringList)
                    {
                        CZGVector vector = null;

                        if (measuring.BindingType == ProtectMeasuringBindingType.OwnProtectVectorBinding)
                        {
                            // The name is "<protect name> <measuring name>", built with the
                            // invariant culture. A unit index of 1 makes a current sensor, and any
                            // other index makes a voltage sensor.
                            vector = Owner.VectorList.CreateProtectVector(string.Format(CultureInfo.InvariantCulture,
                                "{0} {1}", protect.Name, measuring.Name));
                            ((CZGProtectVector) vector).SensorType = (measuring.Unit.Index == 1
                                ? SensorInputType.Current
                                : SensorInputType.Voltage);

                            // The vector goes into the owner's list before it is bound, so it
                            // already holds a list position when the measuring refers to it.
                            Owner.VectorList.Add(vector);
                        }
                        measuring.Binding = vector;
                    }
                }
                else // Для ДТОЗЗ связываем измеренеи IOтсзпо подходящему
                {
                    // Определяем тип измерения. Если вершина ДТОЗЗ, то связываем входной сигнали IOтсзпо вектору нужного типа с измерением
                    ProtectInputMeasurandType type = ProtectInputMeasurandType.None;
                    // In this branch no own vectors are created and only measuring 9 is rebound.
                    // Its unit index picks the measurand: 1 is current, 0 is voltage and 4 is
                    // resistance. Any other index leaves None.
                    switch (protect.MeasuringList[9].LZGMeasuring.Unit.Index)
                    {
                        case 1:
                            type = ProtectInputMeasurandType.Current;
                            break;
                        case 0:
                            type = ProtectInputMeasurandType.Voltage;
                            break;
                        case 4:
                            type = ProtectInputMeasurandType.Resistance;
                            break;
                    }
                    // Поиск вектора нужного типа
                    IList<CZGVector> vectors = Owner.VectorList.GetVectorsOfType(type);
                    // Binds the first vector of that measurand in the owner's list, or null when
                    // there is none.
                    protect.MeasuringList[9].Binding = ((vectors.Count > 0) ? vectors[0] : null);
                }

                // связываются входыдля которых есть подходящие типовые сигналы 
                foreach (CZGProtectInput input in protect.InputList)
                    if (input.LZGProtectInput.SignalBindingNecessity ==
                        ProtectInputSignalBindingNecessity.Necessery)
                    {
                        // Only inputs marked Necessery are touched. Each gets the first owner
                        // vector of its measurand type or null, and other inputs keep their
                        // current binding.
                        IList<CZGVector> vectors = Owner.VectorList.GetVectorsOfType(input.LZGProtectInput.MeasurandType);
                        input.Binding = ((vectors.Count > 0) ? vectors[0] : null);
                    }

                // Для ДТОЗЗ с выключенным по-умолчанию Dтр, отключаем вход Iтпдтоз, так как строго необходима уставка Dтр, чтобы его связать
                if (lzgProtect.IsIp && protect.UstavkaList["Dtr"].Value == 0d)
                    protect.InputList[1].Binding = null;
            }

            // Добавление защиты в конфигурацию
            Add(protect);
        }

        /// <summary>
        /// No memory check is made and no vectors are created. Every input is bound to the owner's
        /// first vector whatever its type, or to null when the vector list is empty.
        /// </summary>
        public CZGProtect AddReactingBody(string name, CZGReactingBodyType roType, int srabZABit)
        {
            var protect = new CZGReactingBody(this, name, roType, srabZABit);

            foreach (CZGProtectInput input in protect.InputList)
                input.Binding = (Owner.VectorList.Count > 0 ? Owner.VectorList[0] : null);

            Add(protect);

            return protect;
        }

        /// <summary>
        /// Owner is set after the base add and before the event, so ProtectAdded handlers see the
        /// protection already in the list and pointing back to it.
        /// </summary>
        public void Add(CZGProtect protect)
        {
            base.Add(protect);
            protect.Owner = this;
            OnProtectAdded(protect);
        }

        /// <summary>
        /// Only vectors that the protection owns are deleted: own-vector measurings whose binding
        /// is a Protect vector. Shared vectors stay. The set is collected before any removal, the
        /// protection leaves the list after its vectors, and ProtectRemoved fires last.
        /// </summary>
        public void Remove(CZGProtect protect)
        {
            // удаляем защитные векторы привязанных входов данной защиты
            var protectVectors = new List<CZGVector>();
            foreach (CZGProtectMeasuring measuring in protect.MeasuringList)
                if (measuring.BindingType == ProtectMeasuringBindingType.OwnProtectVectorBinding &&
                    measuring.Binding != null &&
                    measuring.Binding.VectorType == CZGVectorType.Protect)
                {
                    protectVectors.Add(measuring.Binding);
                }
            foreach (CZGVector vector in protectVectors)
                Owner.VectorList.Remove(vector);

            base.Remove(protect);
            OnProtectRemoved(protect);
        }

        /// <summary>
        /// Checks run in a fixed order: null first, then membership, then the index range 0 to
        /// Count-1. After the base move, OnProtectMoved reorders the protect vectors.
        /// </summary>
        public void MoveTo(int index, CZGProtect protect)
        {
            if (protect == null) throw new ArgumentNullException("protect");
            if (!Contains(protect))
                throw new ArgumentException(Resources.CZGProtectList_MoveTo_Данная_защита_в_конфигурации_не_найдена_, "protect");
            if (index < 0 || index >= Count)
                throw new ArgumentOutOfRangeException("index", index,
                                                      Resources.CZGProtectList_MoveTo_Задана_неверная_позиция_);
            base.MoveTo(index, protect);
            OnProtectMoved(protect);
        }

        /// <summary>
        /// Determines whether new protect vectors may be created when adding protect
        /// </summary>
        /// <param name="protect">protect</param>
        public bool IsProtectVectorsOfProtectRestricted(CZGProtect protect)
        {
            // All input and measuring bindings are cleared, the check runs, and the finally block
            // restores them even if the check throws. Restoring reads the saved lists by
            // input.Index and measuring.Index, so it relies on each Index equalling the item's
            // position in its list.
            var protectOldVectors = new List<CZGVector>();
            var oldInputVectors = new List<CZGVector>();
            // remove input bindings and save them
            foreach (CZGProtectInput input in protect.InputList)
            {
                oldInputVectors.Add(input.Binding);
                input.Binding = null;
            }
            // remove measuring bindings and save them
            foreach (CZGProtectMeasuring measuring in protect.MeasuringList)
            {
                protectOldVectors.Add(measuring.Binding);
                measuring.Binding = null;
            }

            // check if new protect vectors would be required when adding protect with no input bindings
            bool protectVectorsRestricted = false;

            // IsVectorRestricted is called while this protection holds no bindings.
            // Owner.IntegrityManager must be a CzgConfigIntegrityManager, or the cast throws
            // InvalidCastException.
            try
            {
                for (int i = 0; i < protect.MeasuringList.Count; i++)
                    if (protect.MeasuringList[i].BindingType == ProtectMeasuringBindingType.OwnProtectVectorBinding)
                        // ownprotectvector measurings, added with no input bindings should just be re-binded
                        if (protectOldVectors[i] != null &&
                            protectOldVectors[i].VectorType == CZGVectorType.Protect
                            && ((CzgConfigIntegrityManager) Owner.IntegrityManager).IsVectorRestricted(protectOldVectors[i]))
                        {
                            // if measuring has old binding and it's vector is restricted, new vector would be created on adding
                            protectVectorsRestricted = true;
                            // The first own-vector measuring whose old binding is a restricted
                            // Protect vector settles the result as true. The remaining measurings
                            // are not checked.
                            break;
                        }
            }
            finally
            {
                // restore configuration
                foreach (CZGProtectInput input in protect.InputList)
                    input.Binding = oldInputVectors[input.Index];

                foreach (CZGProtectMeasuring measuring in protect.MeasuringList)
                    measuring.Binding = protectOldVectors[measuring.Index];
            }

            return protectVectorsRestricted;
        }

        public CZGProtect GetProtectBySrabBit(int srabBit)
        {
            // Returns the first protection in list order that reports containing the bit, or null
            // when none does.
            return this.FirstOrDefault(protect => protect.ContainsSrabBit(srabBit));
        }

        /// <summary>
        /// The bit ranges are contiguous and cover 0 to 47: 0–9 is PRO, 10–15 PROF, 16–31 FRO,
        /// 32–43 TRO and 44–47 TROF. For example, 20 gives FRO. A negative value or anything from
        /// 48 up throws ArgumentException.
        /// </summary>
        public static CZGReactingBodyType GetROTypeBySrabBit(int srabBit)
        {
            if (srabBit >= 0 && srabBit <= 9) return CZGReactingBodyType.PRO;
            if (srabBit >= 10 && srabBit <= 15) return CZGReactingBodyType.PROF;
            if (srabBit >= 16 && srabBit <= 31) return CZGReactingBodyType.FRO;
            if (srabBit >= 32 && srabBit <= 43) return CZGReactingBodyType.TRO;
            if (srabBit >= 44 && srabBit <= 47) return CZGReactingBodyType.TROF;
            throw new ArgumentException("Not RO Srab Bit.");
        }

        /// <summary>
        /// Packs owned Protect vectors into consecutive positions starting at the first Protect
        /// vector, following protection order and then measuring order. For example, with the first
        /// at index 5, protection A's two vectors go to 5 and 6 and B's one goes to 7. MoveTo is
        /// skipped for vectors already in place.
        /// </summary>
        public void ReoderProtectVectors()
        {
            CZGVector firstProtectVector = Owner.VectorList.GetFirstOfType(CZGVectorType.Protect);
            // With no Protect vector in the owner's list there is nothing to reorder.
            if (firstProtectVector == null) return;
            int chainIndex = firstProtectVector.Index;
            foreach (CZGProtect protect in this)
            {
                foreach (CZGProtectMeasuring measuring in protect.MeasuringList)
                    if (measuring.Binding != null && measuring.BindingType == ProtectMeasuringBindingType.OwnProtectVectorBinding &&
                        measuring.Binding.VectorType == CZGVectorType.Protect)
                    {
                        CZGVector vector = measuring.Binding;
                        if (Owner.VectorList[chainIndex] != vector)
                            Owner.VectorList.MoveTo(vector, chainIndex);
                        chainIndex++;
                    }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Never returns null; a protection of any other type gets an empty list. For Protect, it
        /// matches library entries that hold a Protect reference whose LzgProtect equals this
        /// protection's. For ReactingBody, the entry needs a reference of the same RO type whose
        /// InputType matches the measurand of the vector bound to input 0.
        /// </summary>
        public IList<LibProtect> GetLibProtects(CZGProtect czgProtect)
        {
            if (czgProtect == null) throw new ArgumentNullException("czgProtect");

            var libProtects = new List<LibProtect>();

            if (czgProtect.ProtectType == CZGProtectType.Protect)
            {
                LZGProtect lzgProtect = czgProtect.LZGProtect;
                libProtects.AddRange(Owner.LZGConfig.LibProtectList.Cast<LibProtect>().Where(
                                                              libProtect =>
                                                              libProtect.LzgProtects.Any(
                                                                  lzgProtectRef =>
                                                                  lzgProtectRef.ProtectType == CZGProtectType.Protect &&
                                                                  lzgProtectRef.LzgProtect == lzgProtect)));
            }
            else if (czgProtect.ProtectType == CZGProtectType.ReactingBody)
            {
                var ro = (CZGReactingBody) czgProtect;
                CZGReactingBodyType roType = ro.ROType;
                libProtects.AddRange(Owner.LZGConfig.LibProtectList.Cast<LibProtect>().Where(
                                                              libProtect =>
                                                              libProtect.LzgProtects.OfType<LzgReactingBodyRef>().Any(
                                                                  lzgRoRef =>
                                                                  {
                                                                      if (lzgRoRef.ReactingBodyType == roType)
                                                                      {
                                                                          // If input 0 is unbound, or bound to a vector that
                                                                          // is neither current nor voltage, no library entry
                                                                          // matches.
                                                                          CZGVector bVector = ro.InputList[0].Binding;
                                                                          if (bVector != null &&
                                                                              ((bVector.MeasurandType ==
                                                                                VectorMeasurandType.Current &&
                                                                                lzgRoRef.InputType ==
                                                                                ProtectInputMeasurandType.Current)
                                                                               ||
                                                                               (bVector.MeasurandType ==
                                                                                VectorMeasurandType.Voltage &&
                                                                                lzgRoRef.InputType ==
                                                                                ProtectInputMeasurandType.Voltage)))
                                                                              return true;
                                                                      }
                                                                      return false;
                                                                  })));
            }

            return libProtects;
        }

        /// <summary>
        /// Returns the first match from GetLibProtects in library list order, or null when nothing
        /// matches.
        /// </summary>
        public LibProtect GetFirstLibProtect(CZGProtect czgProtect)
        {
            if (czgProtect == null) throw new ArgumentNullException("czgProtect");

            return GetLibProtects(czgProtect).FirstOrDefault();
        }

        public IList<CZGProtect> GetProtectsByLibProtect(LibProtect libProtect)
        {
            if (libProtect == null) throw new ArgumentNullException("libProtect");

            // Compares with ==, and returns a new list so callers can change it without affecting
            // this one.
            return new List<CZGProtect>(this.Cast<CZGProtect>().Where(protect => protect.LibProtect == libProtect));
        }

        /// <summary>
        /// A null or empty title gives an empty list. Matching is ordinal and case-sensitive, and
        /// protections without a LibProtect are skipped.
        /// </summary>
        public IList<CZGProtect> GetProtectsByTestProtocol(string protocolTitle)
        {
            var foundProtects = new List<CZGProtect>();
            if (!string.IsNullOrEmpty(protocolTitle))
            {
                foundProtects.AddRange(
                                       from CZGProtect protect in this
                                       where protect.LibProtect != null && string.CompareOrdinal(protect.LibProtect.TestProtocolTitle, protocolTitle) == 0
                                       select protect);
            }
            return foundProtects;
        }

        /// <summary>
        /// Protections without an LZGProtect are skipped. Because CompareOrdinal treats two nulls
        /// as equal, a null lzgName matches a protection whose LZGProtect.Name is null.
        /// </summary>
        public CZGProtect GetProtectByLzgName(string lzgName)
        {
            return
                this.Where(protect => (protect.LZGProtect != null && string.CompareOrdinal(lzgName, protect.LZGProtect.Name) == 0)).
                    FirstOrDefault();
        }

        /// <summary>
        /// Only the first protection flagged IsIp is examined. The result is true when its Dtr
        /// setting is non-zero and any of its measurings is bound to this vector.
        /// </summary>
        public bool VectorIsMeasuringOfIpWithDtr(CZGProtectVector vector)
        {
            CZGProtect ip = this.FirstOrDefault(protect => protect.LZGProtect != null && protect.LZGProtect.IsIp);
            return ip != null && ip.UstavkaList["Dtr"].Value != 0d &&
                   ip.MeasuringList.Select(meas => meas.Binding).Contains(vector);
        }

        /// <summary>
        /// Checks the same fields, with the same expressions, that
        /// RecomputeParametersOfProtectVector writes. Any change to the constants in one method
        /// must be made in the other, or this check will keep returning true after a recompute.
        /// </summary>
        public bool ParametersOfProtectVectorMustBeRecomputed(CZGProtectVector vector)
        {
            // Если это вектор 50HZ для Irif, Irbf, Irmf, Irf; Iosf, Ib2f или 100Hz для Irz, Irbz, Irmz, Irz,
            // которые являются измерениями Ip, 
            // а параметры не соотвествующие уставкам Ip после его модификации, то пересчитываем параметры
            if (VectorIsMeasuringOfIpWithDtr(vector))
            {
                CZGProtect ip = this.FirstOrDefault(protect => protect.LZGProtect != null && protect.LZGProtect.IsIp);
                int ipMeasuringIndex =
                    ip.MeasuringList.First(meas => meas.Binding == vector).Index;
                if (ipMeasuringIndex >= 4 && ipMeasuringIndex <= 9)
                {
                    CZGVector ivf = ip.InputList[1].Binding;
                    if ((ipMeasuringIndex == 4 || ipMeasuringIndex == 5) && ivf != null)
                    {
                        // For measurings 4 and 5 with input 1 bound, the nominal is the input's
                        // nominal times √3, rounded to 4 places with midpoints away from zero. For
                        // example, 100 gives 173.2051. Exact == matches because the recompute
                        // assigns the identical expression.
                        if
                            (!(vector.Nominal ==
                               Math.Round(Math.Sqrt(3)*ivf.Nominal, 4, MidpointRounding.AwayFromZero) &&
                               vector.Transformation ==
                               ivf.Transformation &&
                               vector.SensorInputValue == 100d && vector.SensorOutputValue == 3.25 &&
                               vector.SensorMinValue == 10 &&
                               vector.SensorMaxValue == 170))
                            return true;
                    }
                    else
                    {
                        // Measurings 6 to 9 use this fixed set, and so do 4 and 5 when input 1 is
                        // unbound.
                        if (!(vector.Nominal == 5 && vector.Transformation == 1 && vector.SensorInputValue == 5 &&
                              vector.SensorOutputValue == 2.37 && vector.SensorMinValue == 0.25 && vector.SensorMaxValue == 100))
                            return true;
                    }
                    // Applies to every measuring from 4 to 9, whichever branch ran above.
                    if (!(vector.IndicationCoeff == 0.3333 && vector.DecimationCount == 1) || vector.HarmonicNumber != 1)
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Writes the values without first checking whether they differ. Vectors that are not bound
        /// to a measuring from 4 to 9 of the Ip protection with non-zero Dtr are left unchanged.
        /// </summary>
        public void RecomputeParametersOfProtectVector(CZGProtectVector vector)
        {
            // Если это вектор 50HZ для Irif, Irbf, Irmf, Irf; Iosf, Ib2f или 100Hz для Irz, Irbz, Irmz, Irz,
            // которые являются измерениями Ip, 
            // а параметры не соотвествующие уставкам Ip после его модификации, то пересчитываем параметры
            if (VectorIsMeasuringOfIpWithDtr(vector))
            {
                CZGProtect ip = this.FirstOrDefault(protect => protect.LZGProtect != null && protect.LZGProtect.IsIp);
                int ipMeasuringIndex =
                    ip.MeasuringList.First(meas => meas.Binding == vector).Index;
                if (ipMeasuringIndex >= 4 && ipMeasuringIndex <= 9)
                {
                    CZGVector ivf = ip.InputList[1].Binding;
                    if ((ipMeasuringIndex == 4 || ipMeasuringIndex == 5) && ivf != null)
                    {
                        // The vector takes √3 times the input-1 vector's nominal and that vector's
                        // transformation. For example, 100 becomes 173.2051.
                        vector.Nominal = Math.Round(Math.Sqrt(3)*ivf.Nominal, 4, MidpointRounding.AwayFromZero);
                        vector.Transformation = ivf.Transformation;
                        vector.SensorInputValue = 100d;
                        vector.SensorOutputValue = 3.25;
                        vector.SensorMinValue = 10;
                        vector.SensorMaxValue = 170;
                    }
                    else
                    {
                        vector.Nominal = 5;
                        vector.Transformation = 1;
                        vector.SensorInputValue = 5;
                        vector.SensorOutputValue = 2.37;
                        vector.SensorMinValue = 0.25;
                        vector.SensorMaxValue = 100;
                    }
                    // These three values are set for every measuring from 4 to 9, after either
                    // branch.
                    vector.IndicationCoeff = 0.3333;
                    vector.DecimationCount = 1;
                    vector.HarmonicNumber = 1;
                }
            }
        }

        #endregion

        #region EventHadling

        /// <summary>
        /// field: NonSerialized applies the attribute to the compiler-generated backing field, so
        /// subscribers are not serialized.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<CzgElementEventArgs<CZGProtect>> ProtectAdded;

        /// <summary>
        /// Raised by Add once the protection is in the list and its Owner is set.
        /// </summary>
        protected virtual void OnProtectAdded(CZGProtect protect)
        {
            if (ProtectAdded != null)
                ProtectAdded(this, new CzgElementEventArgs<CZGProtect>(protect));
        }

        [field: NonSerialized]
        public event EventHandler<CzgElementEventArgs<CZGProtect>> ProtectRemoved;

        /// <summary>
        /// Raised by Remove after the protection's owned vectors and the protection itself are
        /// gone.
        /// </summary>
        protected virtual void OnProtectRemoved(CZGProtect protect)
        {
            if (ProtectRemoved != null)
                ProtectRemoved(this, new CzgElementEventArgs<CZGProtect>(protect));
        }

        [field: NonSerialized]
        public event EventHandler<CzgElementEventArgs<CZGProtect>> ProtectMoved;

        /// <summary>
        /// Vectors are reordered before handlers run, so ProtectMoved subscribers already see a
        /// vector list that matches the new protection order.
        /// </summary>
        protected virtual void OnProtectMoved(CZGProtect protect)
        {
            ReoderProtectVectors();
            if (ProtectMoved != null)
                ProtectMoved(this, new CzgElementEventArgs<CZGProtect>(protect));
        }

        [field: NonSerialized]
        public event EventHandler<CzgElementEventArgs<CZGProtect>> ROPhaseUsingChanged;

        /// <summary>
        /// Protected internal, so other types in the assembly can raise this. Nothing in this list
        /// raises it.
        /// </summary>
        protected internal virtual void OnROPhaseUsingChanged(CZGProtect protect)
        {
            if (ROPhaseUsingChanged != null)
                ROPhaseUsingChanged(this, new CzgElementEventArgs<CZGProtect>(protect));
        }

        [field: NonSerialized]
        public event EventHandler<CzgProtectUstavkaEventArgs> ProtectUstavkaParametersChanged;

        /// <summary>
        /// Trigger subscribers are notified through RaiseTrigger before
        /// ProtectUstavkaParametersChanged subscribers, and each group gets its own
        /// CzgProtectUstavkaEventArgs instance.
        /// </summary>
        protected internal virtual void OnProtectUstavkaParametersChanged(CZGProtectUstavka ustavka)
        {
            this.RaiseTrigger(ProtectUstavkaParametersChangedTrigger, new CzgProtectUstavkaEventArgs(ustavka));
            if (ProtectUstavkaParametersChanged != null)
                ProtectUstavkaParametersChanged(this, new CzgProtectUstavkaEventArgs(ustavka));
        }

        [field: NonSerialized]
        public event EventHandler<CzgElementEventArgs<CZGProtect>> ReactingBodyTypeChanged;

        /// <summary>
        /// Wraps the reacting body in the general CZGProtect event arguments, so handlers must cast
        /// to reach ROType.
        /// </summary>
        protected internal virtual void OnReactingBodyTypeChanged(CZGReactingBody ro)
        {
            if (ReactingBodyTypeChanged != null)
                ReactingBodyTypeChanged(this, new CzgElementEventArgs<CZGProtect>(ro));
        }

        [field: NonSerialized]
        public event EventHandler<CzgElementEventArgs<CZGProtect>> ProtectNameChanged;

        protected internal virtual void OnProtectNameChanged(CZGProtect protect)
        {
            if (ProtectNameChanged != null)
                ProtectNameChanged(this, new CzgElementEventArgs<CZGProtect>(protect));
        }

        /// <summary>
        /// Возникает, если измеряемая защитой величина привязывается/привязка её аннулируется, в ином случае не возникает
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<CzgProtectInputEventArgs> ProtectInputBindingChanged;

        /// <summary>
        /// Passes the input itself, so handlers can read both the new binding and the protection
        /// that owns the input.
        /// </summary>
        protected internal virtual void OnProtectInputBindingChanged(CZGProtectInput protectInput)
        {
            if (ProtectInputBindingChanged != null)
                ProtectInputBindingChanged(this, new CzgProtectInputEventArgs(protectInput));
        }

        [field: NonSerialized]
        public event EventHandler<CzgElementEventArgs<CZGProtect>> ProtectLibProtectChanged;

        protected internal virtual void OnProtectLibProtectChanged(CZGProtect protect)
        {
            if (ProtectLibProtectChanged != null)
                ProtectLibProtectChanged(this, new CzgElementEventArgs<CZGProtect>(protect));
        }

        /// <summary>
        /// Within this list it is raised only from OnProtectUstavkaParametersChanged, always ahead
        /// of ProtectUstavkaParametersChanged.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<CzgProtectUstavkaEventArgs> ProtectUstavkaParametersChangedTrigger;

        #endregion

        #region Implementation of ICzgProtectList

        /// <summary>
        /// With Count equal to 0, every index throws.
        /// </summary>
        ICzgProtect ICzgProtectList.GetProtect(int index)
        {
            if (index < 0 || index > Count - 1) throw new ArgumentOutOfRangeException("index");
            return this[index];
        }

        /// <summary>
        /// The cast is lazy and runs afresh on each enumeration, so it reflects the list as it
        /// stands then.
        /// </summary>
        public IEnumerable<ICzgProtect> ProtectEnumeration
        {
            get { return this.Cast<ICzgProtect>(); }
        }

        /// <summary>
        /// A non-null ICzgProtect that is not a CZGProtect makes the cast throw
        /// InvalidCastException.
        /// </summary>
        public bool Contains(ICzgProtect protect)
        {
            return base.Contains((CZGProtect) protect);
        }

        /// <summary>
        /// Resolves problems, existing in changes  settles ustavki range.
        /// </summary>
        public void ResolveSettingRangeProblems()
        {
            // Only values that overshoot a bound by less than 1e-7 are snapped to that bound. For
            // example, with Max 10, 10.00000005 becomes 10 but 10.1 is left unchanged. Null
            // settings are skipped.
            foreach (CZGProtect protect in this)
            {
                foreach (CZGProtectUstavka ustavka in protect.UstavkaList)
                {
                    if (ustavka != null && !ustavka.ValueInRange)
                    {
                        // if ustavka value is out of range but close to min or max bounds, then
                        // squeeze value to the closest bound
                        if (ustavka.Value > ustavka.Max && Math.Abs(ustavka.Value - ustavka.Max) < 1e-07)
                            ustavka.Value = ustavka.Max;
                        // Runs after the Max check on the possibly updated value, with the same
                        // 1e-7 tolerance below Min.
                        if (ustavka.Value < ustavka.Min && Math.Abs(ustavka.Value - ustavka.Min) < 1e-07)
                            ustavka.Value = ustavka.Min;
                    }
                }
            }
        }

        #endregion Implementation of ICzgProtectList
    }
}
