/*
 * Holds the registrator's journal settings: a journal count parameter and one item per journal,
 * each with a localized name and an enabled flag. The constructor takes the count and the default
 * names from the LZG configuration, enables the first journal and accepts the result as the
 * baseline. GetLzgMemoryBlock maps a fixed ModBus map entry to its code-library memory block.
 */
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.LZG.Memory;

namespace Melrevio.CZGLib.CZG.Registrator
{
    /// <summary>
    /// Настройки конфигурации регистратора.
    /// </summary>
    [System.Serializable]
    public class CzgRegistratorParameters : CzgComponent2
    {
        /// <summary>
        /// Name of the user-data section, also returned as ComponentName.
        /// </summary>
        public const string UserDataSectionName = "RegMaskParams";

        public override string ComponentName
        {
            get { return UserDataSectionName; }
        }

        public ICzgParameter<int> CountJournal_Param { get; private set; }


        /// <summary>
        /// Journal items indexed from 0, while each item's Index is 1-based.
        /// </summary>
        public CzgChildObjectList<CzgRegistratorParametersItem> JournalItems { get; private set; }

        /// <summary>
        /// Количество журналов.
        /// </summary>
        public int CountJournal
        {
            // Reads go through the parameter, so the count can differ from the number of items
            // after a later set.
            get { return GetCzgParameterValue(CountJournal_Param); }
            set { SetCzgParameterValue(CountJournal_Param, value); }
        }

        public CzgRegistratorParameters(CzgConfig2 owner) : base(owner)
        {
            RegisterChildEntities(
                JournalItems = new CzgChildObjectList<CzgRegistratorParametersItem>(this));
            // The count parameter must exist before the loop below reads CountJournal.
            CountJournal_Param = CreateCzgParameter(owner.LZGConfig.RegistratorDefaultNamesJournals.CountJournals);

            // Default names are read by position, so LzgRegParam needs at least CountJournal
            // entries.
            for (var i = 0; i < CountJournal; i++)
            {
                JournalItems.Add(new CzgRegistratorParametersItem(
                    this,
                    owner.LZGConfig.RegistratorDefaultNamesJournals.LzgRegParam[i].Name_param,
                    i + 1
                    ));
            }

            // Only the first journal starts enabled; with a count of 0 no item exists and none is
            // enabled.
            if(CountJournal > 0)
                JournalItems[0].EnabledJournal = true;

            // Accepting changes makes the defaults the unchanged baseline.
            JournalItems.AcceptChanges();
        }

        public LZGMemoryBlock GetLzgMemoryBlock()
        {
            var lzgConfig2 = Owner.LZGConfig;
            var modbusBlock = lzgConfig2.ModBusCodeLibMap[129];
            // CodeLibMapIndex is 1-based, so index 3 reads element 2; returns null when the ModBus
            // entry is null.
            return modbusBlock == null ? null : lzgConfig2.CodeLibMap[modbusBlock.CodeLibMapIndex - 1];
        }

    }

    /// <summary>
    /// One journal's settings: its localized name and whether it is enabled.
    /// </summary>
    [System.Serializable]
    public class CzgRegistratorParametersItem : CZGObject<CzgRegistratorParameters>
    {
        public override string Name
        {
            // The name is stored in the language-string parameter rather than the base object.
            get { return GetCzgParameterValue(JournamName_Param); }
            set { SetCzgParameterValue(JournamName_Param, value); }
        }
        
        public ICzgParameter<bool> EnabledJournal_Param { get; private set; }

        public LangStringParameter JournamName_Param { get; private set; }

        public bool EnabledJournal
        {
            get { return GetCzgParameterValue(EnabledJournal_Param); }
            set { SetCzgParameterValue(EnabledJournal_Param, value); }
        }

        public int Index { get; private set; }

        public CzgRegistratorParametersItem(
            CzgRegistratorParameters owner,
            LZG2.LZGLangStringParameter name,
            int index)
            : base(owner)
        {
            // Name is built from the Russian, English and Spanish texts of the LZG default.
            JournamName_Param = CreateLangStringParameter(name.Ru, name.En, name.Es);
            // Every journal starts disabled; the owning parameters enable the first one.
            EnabledJournal_Param = CreateCzgParameter(false);
            // 1-based journal number: the first item gets 1.
            Index = index;
        }
    }
}
