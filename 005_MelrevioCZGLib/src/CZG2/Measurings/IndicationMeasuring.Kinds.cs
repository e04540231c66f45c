using System;
using System.Collections.Generic;
using System.Linq;

using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.Measurings
{
    [Serializable]
    public class IndicationProtectVector : IndicationProtectMeasuring
    {
        /// <summary>
        /// Защита
        /// </summary>
        public CzgProtectVector ProtectVector
        {
            get;
            private set;
        }

        /// <summary>
        /// Параметр настройки вида измерения
        /// </summary>
        /// <remarks>Параметр принимает значение из <see cref="AnalogMeasuringComponent"/></remarks>
        public ICzgParameter<AnalogMeasuringComponent> AnalogMeasuringComponent_Param
        {
            get;
            private set;
        }

        /// <summary>
        /// Параметр настройки вида измерения
        /// </summary>
        public AnalogMeasuringComponent AnalogMeasuringComponent
        {
            get
            {
                return GetCzgParameterValue(AnalogMeasuringComponent_Param);
            }
            set
            {
                SetCzgParameterValue(AnalogMeasuringComponent_Param, value);
            }
        }

        /// <summary>
        /// Защита
        /// </summary>
        public override CzgProtect2 Protect
        {
            get
            {
                // Protect comes from the vector, so a null vector throws here rather than yielding
                // null.
                return ProtectVector.Protect;
            }
        }

        /// <summary>
        /// Имя ссылки на измерение
        /// </summary>
        public override string Name
        {
            get
            {
                // A reference with no protection gets an empty name, and its path then ends in a
                // bare separator.
                if (Protect == null) return string.Empty;
                // Parts are joined with single spaces, and Trim only removes outer spaces, so an
                // empty phase name leaves no trailing space. Example: "ДЗ" "Z" "" gives "ДЗ Z".
                return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0} {1} {2}", Protect.Name, ProtectVector.Name, ProtectVector.PhaseName).Trim();
            }
        }

        /// <summary>
        /// Английское имя ссылки на измерение
        /// </summary>
        public override string EnglishName
        {
            get
            {
                if (Protect == null) return string.Empty;
                // Produces the same text as Name; no separate English text is used.
                return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0} {1} {2}", Protect.Name, ProtectVector.Name, ProtectVector.PhaseName).Trim();
            }
        }

        /// <summary>
        /// Создаёт экземпляр <see cref="IndicationProtectVector"/>
        /// </summary>
        /// <param name="protectVector">Вход защиты</param>
        /// <param name="source">Источник ссылки</param>
        public IndicationProtectVector(CzgProtectVector protectVector, object source)
            : base(MeasuringType.ProtectVector, source)
        {
            ProtectVector = protectVector;
            // New references start with magnitude in nominal units.
            AnalogMeasuringComponent_Param = CreateCzgParameter(CZG2.Measurings.AnalogMeasuringComponent.MagnitudeInNominals);
            // Subscribing after the parameter is created means the initial default does not raise
            // the handler.
            AnalogMeasuringComponent_Param.ChangedCZGParameterEvent += GetAnalogMeasuringComponent;
        }

        /// <summary>
        /// Путь до измерения в дереве индикации
        /// </summary>
        public override string GetPath()
        {
            // Language selects the Russian name when true and the English name otherwise. Path
            // example: owner path, separator, the protections section title, separator, name.
            return this.Owner.GetPath() + Features.PathSeparationSymbol + Resources.IndicationMeasuring_Protections + Features.PathSeparationSymbol + (Language ? Name : EnglishName);
        }
    }

    [Serializable]
    public class IndicationProtectCalculatedMeasurand : IndicationProtectMeasuring
    {
        /// <summary>
        /// Защита
        /// </summary>
        public CzgProtectCalculatedMeasurand CalculatedMeasurand
        {
            get;
            private set;
        }

        /// <summary>
        /// Параметр настройки вида измерения
        /// </summary>
        /// <remarks>Параметр принимает значение из <see cref="AnalogMeasuringComponent"/></remarks>
        public ICzgParameter<AnalogMeasuringComponent> AnalogMeasuringComponent_Param
        {
            get;
            private set;
        }

        /// <summary>
        /// Параметр настройки вида измерения
        /// </summary>
        public AnalogMeasuringComponent AnalogMeasuringComponent
        {
            get
            {
                return GetCzgParameterValue(AnalogMeasuringComponent_Param);
            }
            set
            {
                SetCzgParameterValue(AnalogMeasuringComponent_Param, value);
            }
        }

        /// <summary>
        /// Защита
        /// </summary>
        public override CzgProtect2 Protect
        {
            get
            {
                // Protect comes from the calculated measurand, so a null measurand throws here.
                return CalculatedMeasurand.Protect;
            }
        }

        /// <summary>
        /// Имя ссылки на измерение
        /// </summary>
        public override string Name
        {
            get
            {
                if (Protect == null) return string.Empty;
                // Example: protection "МТЗ" and value "I2" give "МТЗ I2".
                return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0} {1}", Protect.Name, CalculatedMeasurand.Name).Trim();
            }
        }

        /// <summary>
        /// Английское имя ссылки на измерение
        /// </summary>
        public override string EnglishName
        {
            get
            {
                if (Protect == null) return string.Empty;
                // Produces the same text as Name.
                return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0} {1}", Protect.Name, CalculatedMeasurand.Name).Trim();
            }
        }

        /// <summary>
        /// Создаёт экземпляр <see cref="IndicationProtectCalculatedMeasurand"/>
        /// </summary>
        /// <param name="calculatedMeasurand">Расчетная величина защиты</param>
        /// <param name="source">Источник ссылки</param>
        public IndicationProtectCalculatedMeasurand(CzgProtectCalculatedMeasurand calculatedMeasurand, object source)
            : base(MeasuringType.ProtectCalculatedMeasurand, source)
        {
            CalculatedMeasurand = calculatedMeasurand;
            // New references start with magnitude in nominal units; the handler is attached only
            // after creation.
            AnalogMeasuringComponent_Param = CreateCzgParameter(CZG2.Measurings.AnalogMeasuringComponent.MagnitudeInNominals);
            AnalogMeasuringComponent_Param.ChangedCZGParameterEvent += GetAnalogMeasuringComponent;
        }

        /// <summary>
        /// Путь до измерения в дереве индикации
        /// </summary>
        public override string GetPath()
        {
            // Placed under the same protections section as vectors.
            return this.Owner.GetPath() + Features.PathSeparationSymbol + Resources.IndicationMeasuring_Protections + Features.PathSeparationSymbol + (Language ? Name : EnglishName);
        }
    }

    [Serializable]
    public class IndicationCalculatedMeasuring : IndicationMeasuring
    {
        /// <summary>
        /// Ссылаемое измерение
        /// </summary>
        public CalculatedMeasuring CalculatedMeasuring
        {
            get;
            private set;
        }

        /// <summary>
        /// Имя ссылки на измерение на русском языке
        /// </summary>
        public override string Name
        {
            get
            {
                // The Russian name is passed as a format argument, so braces in it are kept as
                // text.
                return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}", CalculatedMeasuring.Name_Param.Ru).Trim();
            }
        }

        /// <summary>
        /// Имя ссылки на измерение на английском языке
        /// </summary>
        public override string EnglishName
        {
            get
            {
                // The English name is passed as a format argument, so braces in it are kept as
                // text.
                return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}", CalculatedMeasuring.Name_Param.En).Trim();
            }
        }

        /// <summary>
        /// Создаёт экземпляр <see cref="IndicationCalculatedMeasuring"/>
        /// </summary>
        /// <param name="calculatedMeasuring">Ссылаемое измерение</param>
        /// <param name="source">Источник ссылки</param>
        public IndicationCalculatedMeasuring(CalculatedMeasuring calculatedMeasuring, object source)
            : base(MeasuringType.CalculatedMeasuring, source)
        {
            CalculatedMeasuring = calculatedMeasuring;
        }

        /// <summary>
        /// Путь до измерения в дереве индикации
        /// </summary>
        public override string GetPath()
        {
            // Calculated values get their own section of the indication tree.
            return this.Owner.GetPath() + Features.PathSeparationSymbol + Resources.IndicationMeasuring_CalculatedValues + Features.PathSeparationSymbol + (Language ? Name : EnglishName);
        }
    }

    [Serializable]
    public class IndicationMnemoScheme : IndicationMeasuring
    {
        /// <summary>
        /// Страница мнемосхемы
        /// </summary>
        public int Page
        {
            get;
            set;
        }

        /// <summary>
        /// Имя ссылки на измерение
        /// </summary>
        public override string Name
        {
            get
            {
                // Pages are zero-based; page 0 is shown as "Мнемосхема1". A negative page drops
                // the number.
                return Page >= 0 ? string.Format("Мнемосхема{0}", Page + 1) : "Мнемосхема";
            }
        }

        /// <summary>
        /// Английское имя ссылки на измерение на
        /// </summary>
        public override string EnglishName
        {
            get
            {
                // A UI culture starting with "es" selects the Spanish word; page 2 then gives
                // "Mnemónico3".
                var name = System.Threading.Thread.CurrentThread.CurrentUICulture.Name.StartsWith("es") ? "Mnemónico" : "Mnemoscheme";
                return Page >= 0 ? string.Format(name + "{0}", Page + 1) : name;
            }
        }

        /// <summary>
        /// Создает экземпляр <see cref="IndicationMnemoScheme"/>
        /// </summary>
        /// <param name="page">Страница мнемосхемы</param>
        /// <param name="source">Источник</param>
        public IndicationMnemoScheme(int page, object source)
            : base(MeasuringType.MnemoScheme, source)
        {
            Page = page;
        }

        /// <summary>
        /// Путь до измерения в дереве индикации
        /// </summary>
        public override string GetPath()
        {
            // Mimic pages are listed under their own section.
            return this.Owner.GetPath() + Features.PathSeparationSymbol + Resources.IndicationMeasuring_MimicPanel + Features.PathSeparationSymbol + (Language ? Name : EnglishName);
        }
    }

    [Serializable]
    public class IndicationECKMenuItemMeasuring : IndicationMeasuring
    {
        /// <summary>
        /// Ссылаемое измерение
        /// </summary>
        public LzgECKMenuItem MenuItemMeasuring
        {
            get;
            private set;
        }

        /// <summary>
        /// Индекс элемента МТЗ в группе
        /// </summary>
        public int IndexInGroup
        {
            get;
            set;
        }

        /// <summary>
        /// Fixed at construction, so the displayed number does not follow later changes to
        /// IndexInGroup.
        /// </summary>
        private readonly int _index;

        /// <summary>
        /// Имя ссылки на измерение
        /// </summary>
        public override string Name
        {
            get
            {
                // Example: _index 2 with Russian name "Ток" gives "3: Ток".
                return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}: {1}", _index + 1, MenuItemMeasuring.Name_Param.Ru).Trim();
            }
        }

        /// <summary>
        /// Английское имя ссылки на измерение
        /// </summary>
        public override string EnglishName
        {
            get
            {
                // A UI culture whose name starts with "es" uses the Spanish name; every other
                // culture uses the English one.
                var name = System.Threading.Thread.CurrentThread.CurrentUICulture.Name.StartsWith("es") ? MenuItemMeasuring.Name_Param.Es : MenuItemMeasuring.Name_Param.En;
                return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}: {1}", _index + 1, name).Trim();
            }
        }

        /// <summary>
        /// Создаёт экземпляр <see cref="IndicationECKMenuItemMeasuring"/>
        /// </summary>
        /// <param name="ECKMenuItem">Ссылаемое измерение</param>
        /// <param name="source">Источник ссылки</param>
        /// <param name="activeItemIndex">Индекс элемента МТЗ в группах (указывается, если команда активного элемента группы</param>
        /// <param name="index">Индекс элемента МТЗ в группе</param>
        public IndicationECKMenuItemMeasuring(LzgECKMenuItem ECKMenuItem, object source, int? activeItemIndex=null, int index=0)
            : base(MeasuringType.ECKMenuItem, source)
        {
            MenuItemMeasuring = ECKMenuItem;
            // An explicit active item index overrides the item's own Index. The stored value is
            // zero-based; Name shows it plus one, so index 0 is displayed as "1: ...".
            _index = activeItemIndex ?? ECKMenuItem.Index;
            IndexInGroup = index;
        }

        /// <summary>
        /// Путь до измерения в дереве индикации
        /// </summary>
        public override string GetPath()
        {
            // Menu items go under their own section; the displayed number keeps names in one group
            // distinct.
            return this.Owner.GetPath() + Features.PathSeparationSymbol + Resources.IndicationMeasuring_MenuItems + Features.PathSeparationSymbol + (Language ? Name : EnglishName);
        }
    }

    [Serializable]
    public class IndicationECKCommandMeasuring : IndicationMeasuring
    {
        /// <summary>
        /// Ссылаемое измерение
        /// </summary>
        public LzgECKCommand CommandMeasuring
        {
            get;
            private set;
        }

        /// <summary>
        /// Имя ссылки на измерение
        /// </summary>
        public override string Name
        {
            get
            {
                return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}: {1}", CommandMeasuring.Index + 1, CommandMeasuring.Name_Param.Ru).Trim();
            }
        }

        /// <summary>
        /// Английское имя ссылки на измерение
        /// </summary>
        public override string EnglishName
        {
            get
            {
                // A UI culture whose name starts with "es" uses the Spanish name; every other
                // culture uses the English one. The number shown is the command's own Index plus
                // one.
                string name = System.Threading.Thread.CurrentThread.CurrentUICulture.Name.StartsWith("es") ? CommandMeasuring.Name_Param.Es : CommandMeasuring.Name_Param.En;

                return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}: {1}", CommandMeasuring.Index + 1, name).Trim();
            }
        }

        /// <summary>
        /// Создаёт экземпляр <see cref="IndicationECKCommandMeasuring"/>
        /// </summary>
        /// <param name="ECKCommand">Ссылаемое измерение</param>
        /// <param name="source">Источник ссылки</param>
        public IndicationECKCommandMeasuring(LzgECKCommand ECKCommand, object source)
            : base(MeasuringType.ECKCommand, source)
        {
            CommandMeasuring = ECKCommand;
        }

        /// <summary>
        /// Путь до измерения в дереве индикации
        /// </summary>
        public override string GetPath()
        {
            // Commands go under their own section.
            return this.Owner.GetPath() + Features.PathSeparationSymbol + Resources.IndicationMeasuring_Commands + Features.PathSeparationSymbol + (Language ? Name : EnglishName);
        }
    }

    /// <summary>
    /// Список измерений
    /// </summary>
    [Serializable]
    public class IndicationMeasuringList : CzgElementListComponent2<IndicationMeasuring>
    {
        /// <summary>
        /// Наименование вложенных элементов
        /// </summary>
        public override string ComponentName
        {
            get { return _ComponentName; }
        }

        /// <summary>
        /// Components held in this list use this name.
        /// </summary>
        public string _ComponentName = "CallIzm";

        /// <summary>
        /// Создает экземпляр <see cref="IndicationMeasuringList"/>
        /// </summary>
        /// <param name="owner">владелец</param>
        public IndicationMeasuringList(CzgConfig2 owner)
            : base(owner)
        {
            // Subscribes to removals in the owning configuration so that references are removed
            // along with their sources.
            AssignIntegrityRules(owner);
        }

        /// <summary>
        /// Метод создаёт ссылку на входной аналоговый сигнал <see cref="CzgAnalogInput2"/>
        /// и добавляет её в список измерений
        /// </summary>
        /// <param name="analogInput">Входной аналоговый сигнал <see cref="CzgAnalogInput2"/>, для индикации которого добавляется ссылка</param>
        /// <param name="source">Источник ссылки<see cref="IndicationAnalogInput.Source"/></param>
        /// <returns>Созданная ссылка</returns>
        public IndicationAnalogInput AddMeasuring(CzgChain2 analogInput, object source)
        {
            return AddMeasuring(new IndicationAnalogInput(analogInput, source));
        }

        /// <summary>
        /// Метод добавляет ссылку на входной аналоговый сигнал <see cref="CzgAnalogInput2"/>
        /// в список измерений
        /// </summary>
        /// <param name="measuring">Добавляемые ссылка</param>
        public void Add(IndicationMeasuring measuring)
        {
            base.Add(measuring);
        }

        /// <summary>
        /// Метод создаёт ссылку на дискретный выход <see cref="CzgProtectOutput2"/>
        /// и добавляет её в список измерений
        /// </summary>
        /// <param name="protectOutput">Дискретный выход защиты <see cref="CzgProtectOutput2"/>, для индикации которого добавляется ссылка</param>
        /// <param name="source">Источник ссылки<see cref="IndicationProtectOutput.Source"/></param>
        /// <returns>Созданная ссылка</returns>
        public IndicationProtectOutput AddMeasuring(CzgProtectOutput2 protectOutput, object source)
        {
            return AddMeasuring(new IndicationProtectOutput(protectOutput, source));
        }

        /// <summary>
        /// Метод создаёт ссылку на входной аналоговый сигнал <see cref="AddMeasuring"/>
        /// и добавляет её в список измерений
        /// </summary>
        /// <param name="protectInput">Входной аналоговый сигнал защиты <see cref="CzgAnalogInput2"/>, для индикации которого добавляется ссылка</param>
        /// <param name="source">Источник ссылки<see cref="IndicationProtectAnalogInput.Source"/></param>
        /// <returns>Созданная ссылка</returns>
        public IndicationProtectAnalogInput AddMeasuring(CzgProtectInput2 protectInput, object source)
        {
            return AddMeasuring(new IndicationProtectAnalogInput(protectInput, source));
        }

        public IndicationProtectVector AddMeasuring(CzgProtectVector protectVector, object source)
        {
            return AddMeasuring(new IndicationProtectVector(protectVector, source));
        }

        public IndicationProtectCalculatedMeasurand AddMeasuring(CzgProtectCalculatedMeasurand protectM, object source)
        {
            return AddMeasuring(new IndicationProtectCalculatedMeasurand(protectM, source));
        }

        /// <summary>
        /// Метод создаёт ссылку на расчётное измерение и добавляет её в список измерений
        /// </summary>
        /// <param name="calculatedMeasuring">Расчётное измерение, для индикации которого добавляется ссылка</param>
        /// <param name="source">Источник ссылки<see cref="IndicationCalculatedMeasuring.Source"/></param>
        /// <returns>Созданная ссылка</returns>
        public IndicationCalculatedMeasuring AddMeasuring(CalculatedMeasuring calculatedMeasuring, object source)
        {
            return AddMeasuring(new IndicationCalculatedMeasuring(calculatedMeasuring, source));
        }

        /// <summary>
        /// Метод создаёт ссылку на мнемосхему и добавляет её в список измерений
        /// </summary>
        /// <param name="page">Страница мнемосхемы, для которой добавляется ссылка </param>
        /// <param name="source">Источник ссылки<see cref="IndicationMnemoScheme.Source"/></param>
        /// <returns>Созданная ссылка</returns>
        public IndicationMnemoScheme AddMnemoSchemeMeasuring(int page, object source)
        {
            return AddMeasuring(new IndicationMnemoScheme(page, source));
        }

        /// <summary>
        /// Метод создаёт ссылку на элемент МТЗ и добавляет её в список измерений
        /// </summary>
        /// <param name="indicationEckMenuItem">Ссылка на элемент МТЗ, по которой добавляется новая ссылка</param>
        /// <param name="source">Источник ссылки<see cref="IndicationECKMenuItemMeasuring.Source"/></param>
        /// <returns>Созданная ссылка</returns>
        public IndicationECKMenuItemMeasuring AddECKMenuItemMeasuring(IndicationECKMenuItemMeasuring indicationEckMenuItem, object source)
        {
            // The new reference keeps the display number of the given reference by passing its
            // IndexInGroup as the active index, while the group index is taken from the menu item.
            return AddMeasuring(new IndicationECKMenuItemMeasuring(indicationEckMenuItem.MenuItemMeasuring, source, indicationEckMenuItem.IndexInGroup,
                                                                   indicationEckMenuItem.MenuItemMeasuring.IndexInECKMenuItemGroup));
        }

        public IndicationECKMenuItemMeasuring AddECKMenuItemMeasuring(LzgECKMenuItem ECKMenuItem, object source)
        {
            return AddMeasuring(new IndicationECKMenuItemMeasuring(ECKMenuItem, source));
        }

        /// <summary>
        /// Метод создаёт ссылку на команду МТЗ и добавляет её в список измерений
        /// </summary>
        /// <param name="ECKCommand">Команда МТЗ, для которой добавляется ссылка </param>
        /// <param name="source">Источник ссылки<see cref="IndicationECKCommandMeasuring.Source"/></param>
        /// <returns>Созданная ссылка</returns>
        public IndicationECKCommandMeasuring AddECKCommandMeasuring(LzgECKCommand ECKCommand, object source)
        {
            return AddMeasuring(new IndicationECKCommandMeasuring(ECKCommand, source));
        }

        /// <summary>
        /// Удаляет набор ссылок из списка измерений
        /// </summary>
        /// <param name="removingItems">Удаляемые ссылки</param>
        public void RemoveRange<TIndicationMeasuring>(IEnumerable<TIndicationMeasuring> removingItems) where TIndicationMeasuring : IndicationMeasuring
        {
            // The items are copied into a list first, so the predicate does not re-enumerate a
            // lazy source once per element. Items not in this list are left in place; an empty
            // source removes nothing.
            RemoveAll(removingItems.Cast<IndicationMeasuring>().ToList().Contains);
        }

        /// <summary>
        /// Удаляет ссылку из списка измерений
        /// </summary>
        /// <param name="removingMeasuring">Удаляемая ссылка</param>
        public void Remove(IndicationMeasuring removingMeasuring)
        {
            base.Remove(removingMeasuring);
        }

        /// <summary>
        /// Метод добавляет ссылку в список измерений
        /// </summary>
        /// <param name="indicationMeasuring">Добавляемая ссылка</param>
        /// <returns>Добавляемая ссылка</returns>
        private TIndicationMeasuring AddMeasuring<TIndicationMeasuring>(TIndicationMeasuring indicationMeasuring) where TIndicationMeasuring : IndicationMeasuring
        {
            // The cast routes the call to the public Add overload, which goes through the base
            // list. The typed instance is returned so callers can keep configuring it.
            Add((IndicationMeasuring)indicationMeasuring);
            return indicationMeasuring;
        }

        /// <summary>
        /// Метод для изменения порядка следования ссылок в соответствии с типом <see cref="MeasuringType"/>
        /// </summary>
        private void SortIndicationMeasurings()
        {
            // Rebuilds the required order: analog inputs by input index, then references grouped
            // per protection in protection index order, then calculated values by index, then
            // mimic pages by page. Inside each protection group the order is protection analog
            // inputs, outputs, vectors, calculated measurands, each sorted by its own element
            // index.
            var orderedAnalogInputs = this.OfType<IndicationAnalogInput>().OrderBy(item => item.AnalogInput.Index).ToList();
            // Grouping is by the Protect instance, and ordering reads Key.Index, so a reference
            // whose Protect is null would throw here.
            var orderedProtects = this.OfType<IndicationProtectMeasuring>().GroupBy(item => item.Protect).OrderBy(item => item.Key.Index);
            var orderedCalculatedMeasurings = this.OfType<IndicationCalculatedMeasuring>().OrderBy(item => item.CalculatedMeasuring.Index);
            var orderedMnemoSchemes = this.OfType<IndicationMnemoScheme>().OrderBy(item => item.Page);
            // Union drops duplicates by reference equality, so each reference appears once. Types
            // not listed here, such as menu items and commands, are absent from this sequence.
            var orderd = orderedAnalogInputs
                            .Union(orderedProtects
                                                    .SelectMany(item =>
                                                    Enumerable.Empty<IndicationMeasuring>()
                                                    .Union(item.OfType<IndicationProtectAnalogInput>().OrderBy(indicAnalogInput => indicAnalogInput.ProtectAnalogInput.Index))
                                                    .Union(item.OfType<IndicationProtectOutput>().OrderBy(indicProtectOutput => indicProtectOutput.ProtectOutput.Index))
                                                    .Union(item.OfType<IndicationProtectVector>().OrderBy(indicProtectVector => indicProtectVector.ProtectVector.Index))
                                                    .Union(item.OfType<IndicationProtectCalculatedMeasurand>().OrderBy(indicProtectVector => indicProtectVector.CalculatedMeasurand.Index))))
                            .Union(orderedCalculatedMeasurings)
                            .Union(orderedMnemoSchemes)
                            .ToList();

            // Sorting runs only when the current order differs, so an already ordered list is left
            // untouched.
            if (!this.SequenceEqual(orderd))
            {
                // The comparer ranks items by their position in the target order. An item missing
                // from that order gets IndexOf of -1 and sorts before every listed item; List.Sort
                // is not stable, so such items may change places among themselves.
                Sort((item1, item2) => orderd.IndexOf(item1) - orderd.IndexOf(item2));
            }
        }

        internal static void SuspendSorting()
        { }

        internal void ResumeSorting()
        {
            // Sorting happens only on resume, so additions made in between keep insertion order
            // until then.
            SortIndicationMeasurings();
        }

        /// <summary>
        /// Назначает ссылки на правила целостности
        /// </summary>
        /// <param name="config">Конфигурация</param>
        private void AssignIntegrityRules(CzgConfig2 config)
        {
            // Each removal in the source lists cascades here, so no reference outlives its source
            // element. The handlers are attached to the config given at construction and are never
            // detached in this class.
            config.ChainList.ElementRemovedTrigger += ChainList_ElementRemovedTrigger;
            config.ProtectList.ElementRemovedTrigger += ProtectList_ElementRemovedTrigger;
            config.CalculatedMeasuringList.ElementRemovedTrigger += CalculatedMeasuringList_ElementRemovedTrigger;
            config.Matrix.ElementRemovedTrigger += MatrixOnElementRemovedTrigger;
        }

        private void MatrixOnElementRemovedTrigger(object sender, CzgElementEventArgs<CzgMatrixRow2> e)
        {
            // A null Imos on either side never matches, so references without Imos stay. The
            // object casts force reference comparison rather than any overloaded equality.
            RemoveAll(item => item.Imos != null && (object)item.Imos == (object)e.Element.Imos);
        }

        private void ChainList_ElementRemovedTrigger(object sender, CzgElementEventArgs<CzgChain2> e)
        {
            // Removes only analog input references to the deleted chain; the object cast makes
            // this a reference comparison.
            RemoveAll(item => item is IndicationAnalogInput && ((IndicationAnalogInput)item).AnalogInput == (object)e.Element);
        }

        private void ProtectList_ElementRemovedTrigger(object sender, CzgElementEventArgs<CzgProtect2> e)
        {
            // Every protection-based reference (input, output, vector, calculated measurand) of
            // the deleted protection is removed together.
            RemoveAll(item => item is IndicationProtectMeasuring && ((IndicationProtectMeasuring)item).Protect == (object)e.Element);
        }

        private void CalculatedMeasuringList_ElementRemovedTrigger(object sender, CzgElementEventArgs<CalculatedMeasuring> e)
        {
            // Removes references to the deleted calculated value by reference identity.
            RemoveAll(item => item is IndicationCalculatedMeasuring && ((IndicationCalculatedMeasuring)item).CalculatedMeasuring == (object)e.Element);
        }

        /// <summary>
        /// Путь до списка измерений в дереве индикации
        /// </summary>
        public override string GetPath()
        {
            // This is the root of the indication tree; every reference path starts from this text.
            return Resources.IndicationMeasuringList_MeasurementIndication;
        }
    }
}
