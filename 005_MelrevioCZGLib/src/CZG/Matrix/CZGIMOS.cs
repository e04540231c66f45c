using System;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG.Registrator;
using Melrevio.CZGLib.CZGConceptModel.Matrix;
using Melrevio.CZGLib.CZGConceptModel.Blocks;

namespace Melrevio.CZGLib.CZG.Matrix
{
    /// <summary>
    /// Представляет вход МР.
    /// </summary>
    [Serializable]
    public class CZGIMOS : CZGElement<CZGMatrix>, ICZGRegistratorEvent, ICzgImos
    {
        #region Свойства

        #region Объекты параметров и перенаправленные параметры

        /// <summary>
        /// Получает объект параметра с разрешением о включении осциллографирования для входа МР.
        /// </summary>
        public ICzgParameter<bool> OscillographyEnable_Param { get; private set; }

        /// <summary>
        /// Получает объект параметра с пуском осциллографа.
        /// </summary>
        public ICzgParameter<bool> OscillographyStart_Param { get; private set; }

        /// <summary>
        /// Получает объект параметра "Работает при включённом АСУ".
        /// </summary>
        public ICzgParameter<bool> ASUEnable_Param { get; private set; }

        /// <summary>
        /// Получает объект параметра "Работает при фиксации на АСУ".
        /// </summary>
        public ICzgParameter<bool> ASUFixing_Param { get; private set; }
        
        /// <summary>
        /// Получает объект параметра "Используется смещенной матрицей"
        /// </summary>
        public ICzgParameter<bool> UsedByOffMatrix_Param { get; private set; }
        #endregion

        /// <summary>
        /// Получает ссылку на строку матрицы, которой принадлежит данный вход МР.
        /// </summary>
        public CZGMatrixRow MatrixRow
        {
            get
            {
                // Resolves the row through the owning matrix on every read, so the result follows
                // the current index of this input after inserts and removals; there is no cached
                // row.
                return Owner.GetRow(this);
            }
        }

        /// <summary>
        /// Возвращает True, если в настоящее время данному входу МР разрешено осциллографирование, иначе - False.
        /// </summary>
        public bool OscillographyEnable
        {
            get
            {
                return GetCzgParameterValue(OscillographyEnable_Param);
            }
            set
            {
                // Only a real change writes the parameter and raises OscillographyEnableChanged;
                // assigning the current value raises nothing.
                if (value != OscillographyEnable_Param.Value)
                {
                    SetCzgParameterValue(OscillographyEnable_Param, value);
                    OnOscillographyEnableChanged();
                }
            }
        }

        /// <summary>
        /// Возвращает True, если этот вход должен запускать осциллограф, иначе - False.
        /// </summary>
        public bool OscillographyStart
        {
            get
            {
                return GetCzgParameterValue(OscillographyStart_Param);
            }
            set
            {
                SetCzgParameterValue(OscillographyStart_Param, value);
            }
        }

        /// <summary>
        /// Получает или задает значение, показывающее, работает ли данный вход при включенном АСУ.
        /// </summary>
        public bool ASUEnable
        {
            get
            {
                return GetCzgParameterValue(ASUEnable_Param);
            }
            set
            {
                SetCzgParameterValue(ASUEnable_Param, value);
            }
        }

        /// <summary>
        /// Получает или задает значение, показывающее, работает ли данный вход при фиксации на АСУ.
        /// </summary>
        public bool ASUFixing
        {
            get
            {
                return GetCzgParameterValue(ASUFixing_Param);
            }
            set
            {
                SetCzgParameterValue(ASUFixing_Param, value);
            }
        }

        /// <summary>
        /// Значение, показывающее, используется ли данный вход МР смещенной матрицей.
        /// </summary>
        public bool UsedByOffMatrix
        {
            get
            {
                return GetCzgParameterValue(UsedByOffMatrix_Param);
            }
            set
            {
                SetCzgParameterValue(UsedByOffMatrix_Param, value);
            }
        }

        #region Реализация ICZGRegistratorEvent

        /// <summary>
        /// Возвращает или задает значение, показывающие, разрешено ли регистрировать данный вход МР.
        /// Это свойство не входит в программируемую область.
        /// </summary>
        public bool RegistrationEnable
        {
            get
            {
                if (Owner.Owner.CzgVersion >= "4.0.1.2")
                {
                    return RegistrationState.GetRegistrationEnableForInterfaces(Owner.Owner.InterfaceList.EnableInterfacesMask) != 0;
                }
                else
                    return RegistrationState.GetRegistrationEnable();
            }
            set
            {
                if (Owner.Owner.CzgVersion >= "4.0.1.2")
                {
                    RegistrationState.SetRegistrationEnableForInterfaces(Owner.Owner.InterfaceList.EnableInterfacesMask, value); 
                }
                else
                {
                    RegistrationState.SetRegistrationEnable(value);
                }
            }
        }

        /// <summary>
        /// Возвращает или задает значение, показывающее, разрешена ли регистрация данного входа МР в данный момет.
        /// Это свойство является сугубо пользовательским.
        /// </summary>
        public bool Registration
        {
            get
            {
                if (Owner.Owner.Versions[CZGVersionType.CZG] >= "4.0.1.2")
                {
                    return RegistrationState.GetRegistrationForInterfaces(Owner.Owner.InterfaceList.EnableInterfacesMask) != 0;
                }
                else
                    return RegistrationState.GetRegistration();
            }
            set
            {
                if (Owner.Owner.Versions[CZGVersionType.CZG] >= "4.0.1.2")
                {
                    RegistrationState.SetRegistrationForInterfaces(Owner.Owner.InterfaceList.EnableInterfacesMask, value);
                }
                else
                {
                    RegistrationState.SetRegistration(value);
                }
            }
        }

        /// <summary>
        /// Возвращает объект состояния регистрации для событий данного входа.
        /// </summary>
        public CZGRegistratorEventRegistrationState RegistrationState { get; private set; }
        
        #endregion

        #region Реализация ICZGRegistratorBit

        /// <summary>
        /// Возвращает индекс данного входа МР.
        /// </summary>
        public int BitIndex
        {
            get
            {
                return Index;
            }
        }
        #endregion

        #region Реализация интерфейса ICzgConcepIMOSElement
        
        public bool ShowInARM
        {
            get { return true; }
        }
        
        public bool Registerable
        {
            get { return true; }
        }

        public bool EditingAllowed
        {
            get { return true; }
        }

        #endregion

        #region Реализация ICZGRegistratorEvent
        public CZGInterfaceList InterfacesList
        {
            // Null-conditional access gives null when this input has no matrix or the matrix has
            // no configuration.
            get { return Owner?.Owner?.InterfaceList; }
        }
        #endregion

        #region Реализация ICZGRegistratorBit

        public bool Enabled
        {
            get { return true; }
        }

        #endregion

        #region Реализация ICZGRegistratorBit

        public string FSAddress
        {
            get;
            set;
        }

        #endregion
        #endregion

        #region Конструкторы
        public CZGIMOS(string name, CZGMatrix owner)
        {
            Owner = owner;
            // Defaults for a new input: oscillography allowed and started, works with the control
            // system enabled, not fixing and not used by the offset matrix.
            OscillographyEnable_Param = CreateCzgParameter(true);
            OscillographyStart_Param = CreateCzgParameter(true);
            ASUEnable_Param = CreateCzgParameter(true);
            ASUFixing_Param = CreateCzgParameter(false);
            UsedByOffMatrix_Param = CreateCzgParameter(false);
            // The registration state is created before Name is set and is registered as a child,
            // so AcceptChanges below also commits it.
            RegisterChildEntities(RegistrationState = new CZGRegistratorEventRegistrationState(this, true, false, Owner));
            Name = name;
            // Commits the defaults as the baseline, so a fresh input does not start out as
            // changed.
            AcceptChanges();
        }
        #endregion

        #region События

        /// <summary>
        /// Вызывает событие NameChanged.
        /// </summary>
        protected override void OnNameChanged()
        {
            base.OnNameChanged();

            // The owner is checked because the base constructor may raise a rename before Owner is
            // set.
            if (Owner != null)
                Owner.OnImosNameChanged(this);
        }

        /// <summary>
        /// Вызывает событие OscillographyEnableChanged.
        /// </summary>
        protected virtual void OnOscillographyEnableChanged()
        {
            if (Owner != null)
                Owner.OnImosOscillographyEnableChanged(this);
        }

        #endregion

        #region Реализация ICZGRegistratorEvent

        public bool RegistrationAllowed
        {
            get { return true; }
        }

        #endregion

        bool ICzgImos.Oscillography
        {
            get { return OscillographyEnable; }
        }
    }
}
