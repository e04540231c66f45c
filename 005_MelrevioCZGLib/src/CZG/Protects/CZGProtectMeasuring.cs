/*
 * Represents one measured value of a protection in a configuration, pairing a library measuring
 * description with three editable settings: showing on the LCD, showing in the Monitor program,
 * and the bound vector. Read-only facts such as unit, view type and type code come straight from
 * the library object. The editable values live in ICzgParameter objects that are read and written
 * through the base class helpers. Instances are created and registered by CZGProtectMeasuringList,
 * which is also the list that Index searches.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Melrevio.CZGLib.CZG.Chains;
using Melrevio.CZGLib.LZG.Protects;
using Melrevio.CZGLib.LZG.Units;
using Melrevio.CZGLib.Properties;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG.Protects
{
    /// <summary>Элемент замера защиты.</summary>
    [Serializable]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public class CZGProtectMeasuring : CZGObject
    {
        /// <summary>
        /// The library description this measuring was built from. It is fixed at construction and
        /// read by Unit, MeasurandViewType, BindingType and MeasuringTypeCode.
        /// </summary>
        readonly LZGProtectMeasuring m_LZGMeasuring;

        #region ICzgParameter
        public ICzgParameter<bool> LCDUsing_Param { get; private set; }

        public ICzgParameter<bool> MonUsing_Param { get; private set; }

        public ICzgParameter<CZGVector> Binding_Param { get; private set; }
        #endregion

        /// <summary>Необходимо выводить значение на LCD.</summary>
        public bool LCDUsing
        {
            get { return GetCzgParameterValue(LCDUsing_Param); }
            set { SetCzgParameterValue(LCDUsing_Param, value); }
        }

        /// <summary>Необходимо выводить значение в программе Монитор.</summary>
        public bool MonUsing
        {
            get { return GetCzgParameterValue(MonUsing_Param); }
            set { SetCzgParameterValue(MonUsing_Param, value); }
        }

        /// <summary>Вектор, с которым связана измеряемая величина.</summary>
        public CZGVector Binding
        {
            get { return GetCzgParameterValue(Binding_Param); }
            set { SetCzgParameterValue(Binding_Param, value); }
        }

        /// <summary>Список измерений, которому принадлежит измерение. 
        /// <para>Изменять значение нельзя.</para></summary>
        /// <value>Список измерений, которому принадлежит измерение.</value>
        public new CZGProtectMeasuringList Owner { get { return base.Owner as CZGProtectMeasuringList; } }

        /// <summary>Получить числовой индекс объекта дочернем в списке. 
        /// <para>Изменять значение нельзя.</para></summary>
        /// <value>Числовой индекс объекта дочернем в списке.</value>
        public int Index { get { return Owner.IndexOf(this); } }

        public LZGProtectMeasuring LZGMeasuring
        {
            get { return m_LZGMeasuring; }
        }

        /// <summary>
        /// Name_Param comes from the base class. The value is copied once from the library
        /// measuring in the constructor, and the setter is private.
        /// </summary>
        public string Name
        {
            get { return GetCzgParameterValue(Name_Param); }
            private set { SetCzgParameterValue(Name_Param, value); } 
        }

        public LZGUnit Unit { get { return m_LZGMeasuring.Unit; } }

        public MeasurandViewType MeasurandViewType { get { return m_LZGMeasuring.MeasurandViewType; } }

        public ProtectMeasuringBindingType BindingType
        {
            get
            {
                // Type codes 0 and 2 bind to a vector of the protection itself and 1 to a common
                // vector; any other code, such as 3 or -1, means no vector.
                switch (m_LZGMeasuring.MeasuringTypeCode)
                {
                    case 0:
                    case 2:
                        return ProtectMeasuringBindingType.OwnProtectVectorBinding;
                    case 1:
                        return ProtectMeasuringBindingType.CommonVectorBinding;
                    default:
                        return ProtectMeasuringBindingType.NoBinding;
                }
            }
        }

        public int MeasuringTypeCode
        {
            get { return LZGMeasuring.MeasuringTypeCode; }
        }

        public CZGProtectMeasuring(CZGProtectMeasuringList owner, LZGProtectMeasuring lzgMeasuring)
            :base(owner)
        {
            m_LZGMeasuring = lzgMeasuring;

            // LCD and Monitor output start enabled, and Binding starts null.
            LCDUsing_Param = CreateCzgParameter(true);
            MonUsing_Param = CreateCzgParameter(true);
            Binding_Param = CreateCzgParameter<CZGVector>();

            // Name is set through its private setter before AcceptChanges, which comes after every
            // initial assignment.
            Name = lzgMeasuring.Name;
            AcceptChanges();
        }
    }
}
