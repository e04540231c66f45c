namespace Melrevio.CZGLib.LZG2
{
	using System.Collections.Generic;

	using LZG;
	using ETAL;

    /// <summary>
    /// Привязки кнопок к строкам индикации
    /// </summary>
    public class ModuleIndicationBindings : LzgElementListComponent2<ModuleIndicationBinding>
    {
        /// <inheritdoc />
        public ModuleIndicationBindings(LzgConfig2 owner)
            : base(owner)
        {}

        /// <summary>
        /// The section name as written in the configuration file.
        /// </summary>
        public override string ComponentName => _ComponentName;                                                        //Возвращение имени компонента
        public const string _ComponentName = @"Module_Indication_binding";                                           //Имя компонента

        /// <summary>
        /// Привязка кнопок к строкам индикации
        /// </summary>
        public List<ModuleIndicationBinding> ModuleIndicationBinding { get; set; }

        /// <summary>
        /// Чтение секции, в которой содержаться данные о привязки кнопок к строкам индикации
        /// </summary>
        /// <param name="lzgReader"></param>
        public void Load(IETALReader lzgReader)
        {
            ModuleIndicationBinding = new List<ModuleIndicationBinding>();
            //Кол-во строк индикации
            int count = lzgReader.GetElementsCount(this.ComponentName);
            // Elements are numbered from 1, while the list index is i - 1.
            for (int i = 1; i <= count; i++)
            {
                // The settings triples begin at parameter 8, after the fixed fields 0, 1 and 7.
                int j = 8;
                ModuleIndicationBinding.Add(new ModuleIndicationBinding
                {
                    BitMask = (byte)lzgReader.ReadElementParameterAsInt(ComponentName, i, 0, 0),
                    PresenceButton = lzgReader.ReadElementParameterAsBool(ComponentName, i, 1, false),
                    SettingsLCDBindingCount = (short)lzgReader.ReadElementParameterAsInt(ComponentName, i, 7, 0)
                });
                var bin = ModuleIndicationBinding[i - 1];
                bin.ModuleIndicationBindingSettings = new List<ModuleIndicationBindingSettings>();
                // Each setting takes three parameters in the order start index, element type, LCD
                // count; for example, with 2 settings it reads parameters 8 to 13.
                for (int k = 0; k < bin.SettingsLCDBindingCount; k++)
                {
                    bin.ModuleIndicationBindingSettings.Add(new ModuleIndicationBindingSettings
                    {
                        StartIndexBindingLCD = lzgReader.ReadElementParameterAsInt(ComponentName, i, j++, 0),
                        TypeElementWhichBindingLCD = (short)lzgReader.ReadElementParameterAsInt(ComponentName, i, j++, 0),
                        LCDCount = lzgReader.ReadElementParameterAsInt(ComponentName, i, j++, 0)
                    });
                }
            }
        }
    }
    /// <summary>
    /// Элемент привязки кнопок к индикации
    /// </summary>
    public class ModuleIndicationBinding : LzgElement<ModuleIndicationBindings>
    {
        /// <summary>
        /// Битовая маска кнопок, которые привязываются к LCD
        /// </summary>
        public byte BitMask { get; set; }
        /// <summary>
        /// Присутствие кнопки
        /// </summary>
        public bool PresenceButton { get; set; }
        /// <summary>
        /// Кол-во настроек по привязке кнопок к строкам LCD
        /// </summary>
        public short SettingsLCDBindingCount { get; set; }
        /// <summary>
        /// Список настроек привязок
        /// </summary>
        public List<ModuleIndicationBindingSettings> ModuleIndicationBindingSettings = new List<ModuleIndicationBindingSettings>();
    }

    /// <summary>
    /// Конфиг привязок
    /// </summary>
    public class ModuleIndicationBindingSettings
    {
        /// <summary>
        /// Needed for the object initializer used by the loader.
        /// </summary>
        public ModuleIndicationBindingSettings() { }

        /// <summary>
        /// Конфиг привязок
        /// </summary>
        /// <param name="typeElementWhichBindingLcd">Привязка к элементу(ТУ, ТС)</param>
        /// <param name="startIndexBindingLcd">Привязка к индексу элемента</param>
        /// <param name="lcdCount">Кол-во строк, к которым привязывается элемент</param>
        public ModuleIndicationBindingSettings(short typeElementWhichBindingLcd, int startIndexBindingLcd, int lcdCount)
        {
            TypeElementWhichBindingLCD = typeElementWhichBindingLcd;
            StartIndexBindingLCD = startIndexBindingLcd;
            LCDCount = lcdCount;
        }
        /// <summary>
        /// Привязка к элементу(ТУ, ТС)
        /// </summary>
        public short TypeElementWhichBindingLCD { get; set; }
        /// <summary>
        /// Привязка к индексу элемента
        /// </summary>
        public int StartIndexBindingLCD { get; set; }
        /// <summary>
        /// Кол-во строк, к которым привязывается элемент
        /// </summary>
        public int LCDCount { get; set; }
    }
}
