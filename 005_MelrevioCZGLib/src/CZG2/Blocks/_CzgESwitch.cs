using System;
using System.Globalization;
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.ElectronicKeys;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.LZG2.Blocks;
using Syrotec.AltFXtension;

namespace Melrevio.CZGLib.CZG2.Blocks
{
    /// <summary>
    /// One section of an electronic key switch block, holding one button entry per switch position
    /// and the section's multilingual name.
    /// </summary>
    [Serializable]
    public class ESwitchKeysButtons : CZGObject
    {
        public CzgChildObjectList<ESwitchKeyButtonName> Buttons;
        public LangStringParameter SectionButtonKeyName_Param;    //Наименоввание секции СКП электронного ключа
        public CZGParameter<bool> changeState_Param;    //Разрешение смены позиции ключа
        public ESwitchSectionList Owner;    //Хозяин
        private int _positionRadioButton;

        public string SectionButtonKeyName
        {
            get { return GetCzgParameterValue(SectionButtonKeyName_Param); }
            set { SetCzgParameterValue(SectionButtonKeyName_Param, value); }
        }

        public int PositionRadioButton
        {
            get { return _positionRadioButton; }
            set
            {
                //Чтобы предотвратить изменение значения переменной, если было установлено равносильное значение, выходим из метода. Чтобы исключить перезапись параметра в xml.
                if (value == _positionRadioButton || value > this.Buttons.Count) return;
                //Для всех указываем, что не включен. Пометка стрелки false
                Buttons.Each(x => x.StateFirstTurned = false);
                // The stored index can be out of range (for example negative) while the marked
                // button is position 0, so readers should use StateFirstTurned rather than trust
                // this index.
                _positionRadioButton = value;
                //Указываем, что у позиции включен приоритет изначального положения true
                if (value >= 0 && value < this.Buttons.Count)
                    Buttons[value].StateFirstTurned = true;
                else
                    Buttons[0].StateFirstTurned = true;
            }
        }

        public int CountButtonsEnable
        {
            get
            {
                // Counts only positions that physically exist, so a section with three states of
                // which two are fitted gives 2.
                return Buttons.Count(x => (x.InpOutPosition));
            }
        }


        public bool IsSectionEnabled
        {
            get
            {
                return Buttons.Any(x => x.InpOutPosition);
            }
        }

        public string KeyName { get; set; }
        public int SectionID { get; set; }    // Порядковый номер секции блока СКП электронного ключа
        public bool ChangeState
        {
            get { return this.GetCzgParameterValue(changeState_Param); }
            set { this.SetCzgParameterValue(changeState_Param, value); }
        }
        public bool IsExistsIndividualPass { get; set; } // Индивидуальный пароль

        public ESwitchKeysButtons(GroupedSection section,string imosAddr, int sectionId, int defaultPosRadioButton = 0)
        {
            RegisterChildEntity(Buttons = new CzgChildObjectList<ESwitchKeyButtonName>(this));
            var nameSection = new LangStringParameter(string.Empty, string.Empty, string.Empty);
            // Signal addresses become the prefix plus the state number, e.g. "AB1", "AB2"; for
            // prefix "PP" every state instead shares the prefix plus the section id, e.g. "PP3".
            for (int i = 0; i < section.NumberStatesInSection; ++i)
                Buttons.Add(new ESwitchKeyButtonName(true, nameSection, 1, string.Format(CultureInfo.CurrentCulture, "{0}{1}", imosAddr, imosAddr.Equals("PP") ? sectionId : (i + 1)), false, i + 1, nameSection) {Owner = this});
            SectionID = sectionId;
            if (Buttons.Any())
                Buttons[0].StateFirstTurned = Buttons.Count > 1;
            // Assigned to the field directly, so the setter's marking logic does not run and
            // Buttons[0] keeps the marker set just above.
            _positionRadioButton = defaultPosRadioButton;
            // The parameters are created after the buttons, so any code called during the loop
            // above must not read these two parameters.
            SectionButtonKeyName_Param = this.CreateLangStringParameter(string.Empty);
            changeState_Param = this.CreateCzgParameter(false);
        }
        public void ChangeSectionButtonKeyName(string newValue)
        {
            // Buttons[0] is read below, so an empty section is skipped; an unchanged name also
            // skips so the matrix signal is not rewritten.
            if (SectionButtonKeyName == newValue || Buttons.IsEmpty()) return;
            SectionButtonKeyName = newValue;
            var getConfig2 = Owner.Owner.Config2;
            // The matrix signal for the whole section is the one whose address matches the first
            // position's address; if none matches, only the section name changes.
            var nameSaveSignal = getConfig2.Matrix.ImosList.FirstOrDefault(x => x.FSAddress.Equals(Buttons[0].ImosAddress));
            if (nameSaveSignal != null)
                nameSaveSignal.Name = SectionButtonKeyName;
        }
    }
    /// <summary>
    /// Структура состояний кнопки секции.
    /// </summary>
    public class ESwitchKeyButtonName : CZGObject
    {
        private ICzgParameter<bool> _inpOutPosition_Param;   //Есть переключатель? Если есть то true, иначе false.
        private ICzgParameter<int> _colorLedIndex_Param;   //Цветовой мод светодиода
        private ICzgParameter<string> _imosAddress; // ИМОС
        private ICzgParameter<string> _signalNameFsAddress_Param; //Адрес сигнала
        private ICzgParameter<bool> _stateFirstTurned_Param; //Приоритет на первое положение
        private int _id; // порядковый номер секции
        public LangStringParameter NamePositionKey_Param; //Наименоввание
        public LangStringParameter FullName_Param; //Полное наименоввание для ИМОСов
        public bool IndicationMatrixValue { get; set; } = true; //Используеться для выделения поля матрицы ленточками.

        public ESwitchKeysButtons Owner; //Хозяин


        public bool GetStateFirstTurned { get { return this.GetCzgParameterValue(_stateFirstTurned_Param); } }
      
        public bool InpOutPosition
        {
            get { return this.GetCzgParameterValue(_inpOutPosition_Param); }
            set { this.SetCzgParameterValue(_inpOutPosition_Param, value); }
        }

        public string NamePositionKey
        {
            get { return GetCzgParameterValue(NamePositionKey_Param); }
            set { SetCzgParameterValue(NamePositionKey_Param, value);}
        }

        public string FullName
        {
            // Always joins with an underscore, so an empty stored name still yields a leading "_".
            get { return GetCzgParameterValue(FullName_Param) + "_" + GetCzgParameterValue(NamePositionKey_Param); }
            set { SetCzgParameterValue(FullName_Param, value); }
        }
    
        public bool StateFirstTurned
        {
            // A position that does not exist never reports itself as the initial one, even if its
            // stored flag is true.
            get { return InpOutPosition && this.GetCzgParameterValue(_stateFirstTurned_Param); }
            set
            {
                //Чтобы предотвратить изменение значения переменной, если было установлено равносильное значение, выходим из метода. Чтобы исключить перезапись параметра в xml.
                if (value == GetStateFirstTurned)
                    return;
                this.SetCzgParameterValue(_stateFirstTurned_Param, value);
            }
        }
        public int ColorLEDIndex
        {
            get { return this.GetCzgParameterValue(_colorLedIndex_Param); }
            set { this.SetCzgParameterValue(_colorLedIndex_Param, value); }
        }
        public string ImosAddress
        {
            get { return this.GetCzgParameterValue(_imosAddress); }
            set { this.SetCzgParameterValue(_imosAddress, value); }
        }
        public string SignalNameFsAddress
        {
            get { return this.GetCzgParameterValue(_signalNameFsAddress_Param); }
            set { this.SetCzgParameterValue(_signalNameFsAddress_Param, value); }
        }
        public int ID
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// Структура состояний кнопки секции.
        /// </summary>
        /// <param name="inpOutPos">При true положение кнопки существует иначе нет</param>
        /// <param name="namePosKey">Наименоввание состояния кнопки</param>
        /// <param name="colorIndex">Цветовой Мод</param>
        /// <param name="signalNameAddress">Адрес сигнала в изосе</param>
        /// <param name="stateFirstTurned">При true у позиции включен приоритет изначального положения</param>
        /// <param name="id">порядковый номер секции</param>
        /// <param name="nameSection">Наименование секции ключа</param>
        public ESwitchKeyButtonName(bool inpOutPos, LangStringParameter namePosKey, int colorIndex, string signalNameAddress, bool stateFirstTurned, int id, LangStringParameter nameSection)
        {
            _inpOutPosition_Param = this.CreateCzgParameter(inpOutPos);
            NamePositionKey_Param = CreateLangStringParameter(namePosKey.Ru, namePosKey.En, namePosKey.Es);
            FullName_Param = CreateLangStringParameter(nameSection.Ru, nameSection.En, nameSection.Es);
            _colorLedIndex_Param = this.CreateCzgParameter(colorIndex);
            _signalNameFsAddress_Param = this.CreateCzgParameter(string.Empty);
            _imosAddress = this.CreateCzgParameter(signalNameAddress);
            _stateFirstTurned_Param = this.CreateCzgParameter(stateFirstTurned);
            _id = id;
        }

        /// <summary>
        /// Изменение имени кнопки выхода и имени сигнала в ИМОСах
        /// </summary>
        /// <param name="newValue">Новое имя</param>
        /// <param name="sectionButtonKeyName">Имя кнопки вход</param>
        public void ChangeNamePositionKey(string newValue, string sectionButtonKeyName)
        {
            if (NamePositionKey == newValue)
                return;
            // Walks three owner levels: section, section list, block, to reach the configuration;
            // all three must be set before this is called.
            var c2 = Owner.Owner.Owner.Config2;
            // The signal is looked up and renamed inside one batch so that block-list listeners
            // see a single change.
            c2.BlockList.BegindEndBathchChangingAction(() =>
                                                       {
                                                           var nameSaveSignal = c2.Matrix.ImosList.FirstOrDefault(x => x.FSAddress.Equals(this.ImosAddress));
                                                           // Set before building the signal name, because the
                                                           // name below reads the new NamePositionKey.
                                                           NamePositionKey = newValue;
                                                           //Меняем имя ИМОСа
                                                           if (nameSaveSignal != null)
                                                               //Если имя секции и имя состояния не пустые, имя сигнала строится через двоеточие, иначе они просто склеиваются.
                                                               nameSaveSignal.Name = !(!string.IsNullOrWhiteSpace(this.NamePositionKey) && !string.IsNullOrWhiteSpace(Owner.SectionButtonKeyName))
                                                                   ? string.Format(CultureInfo.CurrentCulture, "{0}{1}", Owner.SectionButtonKeyName, this.NamePositionKey)
                                                                   : string.Format(CultureInfo.CurrentCulture, "{0}: {1}", Owner.SectionButtonKeyName, this.NamePositionKey);
                                                       });
        }
    }


    [Serializable]
    public class ESwitchChangedEventArgs:CzgObjectEventArgs<CzgESwitchKeysBlock>
    {
        public ESwitchChangedEventArgs(CzgESwitchKeysBlock element) : base(element) { }
    }
}
