/*
 * Builds and maintains the configuration model of an electronic key-switch block, made from the
 * matching logic-layer block and its grouped sections. The constructor gives the block a console
 * address, based on the other key-switch blocks already in the configuration. It then turns each
 * section group into one of three things: a button-type section list, a relay circuit set, or an
 * ordinary section list. Changing the console address rewrites the matching matrix entries and
 * every button's address prefix in one pass. The button order used when collecting addresses must
 * match the order used when assigning them back.
 */
using System.Diagnostics.CodeAnalysis;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Security.Permissions;
using System.Text.RegularExpressions;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.LZG2.Blocks;

namespace Melrevio.CZGLib.CZG2.Blocks
{
    [Serializable]

    public class CzgESwitchKeysBlock : CzgDigitalBlock
    {
        /// <summary>
        /// Holds only the relay circuits made in the constructor; RetriveCircuits exposes them
        /// read-only.
        /// </summary>
        private readonly CzgChildObjectList<CzgDigitalBlockCircuit> _circuits;

        private readonly int _maxCountBlock = 2;

        private ICzgParameter<int> ConsoleAddress_Param;
        /// <summary>
        /// The block ID that marks the variant which gets console address 0 and is left out when
        /// other blocks' addresses are counted.
        /// </summary>
        private readonly int _eckID = 99;

        /// <summary>
        /// Section lists for sections that are neither Button nor Relay type, in group order.
        /// </summary>
        public CzgChildObjectList<ESwitchSectionList> Section;

        /// <summary>
        /// Section lists for Button-type sections; only the first button of each entry is renamed
        /// by RenameEckImosAddressAll.
        /// </summary>
        public CzgChildObjectList<ESwitchSectionList> SectionButton;

        /// <summary>
        /// Marking the backing field NonSerialized keeps subscribed handlers out of the serialized
        /// block.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler BlockOutputsChanged;

        #region Parameters

        public ICzgParameter<TimeSpan> WorkDt_Param { get; private set; }


        public int ConsoleAddress
        {
            get { return GetCzgParameterValue(ConsoleAddress_Param); }
            set
            {
                // Returning here skips a full rename pass when the address is unchanged.
                if (value.Equals(ConsoleAddress_Param.Value)) return;
                // Runs before the new value is stored, so ChangeConsoleAddress still matches
                // matrix entries by the old address.
                ChangeConsoleAddress(value);
                
                SetCzgParameterValue(ConsoleAddress_Param, value);
                
            }
        }

        

        public TimeSpan WorkDt
        {
            get { return GetCzgParameterValue(WorkDt_Param); }
            set { SetCzgParameterValue(WorkDt_Param, value); }
        }

        #endregion

        #region Свойства
        
        public bool IsY114Or115X
        {
            // Accepts both the Cyrillic and the Latin spelling of the two names.
            get { return LzgName.Equals("У114х")||LzgName.Equals("У115х") || LzgName.Equals("U114x")|| LzgName.Equals("U115x"); }
        }

        
        public int GetMaxCountBlock
        {
            get { return _maxCountBlock;}
        }
        #endregion

        public CzgConfig2 Config2 { get; private set; }

        public int CountAllCircust { get; set; }

        public int GetButtonsNoTypeButtonEnableCount
        {
            get { return ButtonsNoTypeButtonEnabledCount(); }
        }

        public int GetButtonsTypeButtonEnableCount
        {
            get { return ButtonsTypeButtonEnabledCount(); }
        }

        public int GetButtonsTypeButtonCount
        {
            get { return SectionButton.Sum(x => x.ESwitchKeysButton.Count); }
        }

        public int GetSectionNoTypeButtonCount
        {
            get { return Section.Sum(x => x.ESwitchKeysButton.Count); }
        }

        #region Конструкторы

        public CzgESwitchKeysBlock(LzgDigitalBlock lzgBlock,CzgConfig2 czgConfig=null )
            : base(lzgBlock)
        {
            Config2 = czgConfig;
            var esk = (LzgESwitchKeyBlock)lzgBlock;
            if (lzgBlock == null || esk == null) return;

            RegisterChildEntities(
                _circuits = new CzgChildObjectList<CzgDigitalBlockCircuit>(this),
                Section = new CzgChildObjectList<ESwitchSectionList>(this),
                SectionButton = new CzgChildObjectList<ESwitchSectionList>(this));

            // Other key-switch blocks in the configuration, without the ID 99 variant; a null
            // configuration yields an empty list, so the first block gets address 1.
            var eswBlockList = Config2?.BlockList.OfType<CzgESwitchKeysBlock>()
                .Where(x => (x.LzgBlock as LzgESwitchKeyBlock)?.ID != _eckID).ToList();

            if (eswBlockList == null)
                eswBlockList = new List<CzgESwitchKeysBlock>();

            // The proposed address is one more than the number of counted blocks, e.g. two
            // existing blocks give 3.
            var d = eswBlockList.Count(x =>
                    (x.LzgBlock as LzgESwitchKeyBlock)?.ID != _eckID) + 1;

            // If the first listed block's address is above 1 and no block uses 1, address 1 is
            // reused instead: with addresses 2 and 3 present, d becomes 1 rather than 3.
            if (eswBlockList.Count>0&&eswBlockList[0].ConsoleAddress > 1)
            {
                d = eswBlockList.Any(x => x.ConsoleAddress ==1)
                    ?d
                    :1;
            }

            ConsoleAddress_Param = CreateCzgParameter(_eckID== (lzgBlock as LzgESwitchKeyBlock)?.ID ? 0 : d);
            
            
            int count = 0, ind = 0;
            // The block Id minus one selects this block's list of section groups.
            foreach (var sect in esk.Owner.GroupedSections[lzgBlock.Id - 1])
            {
                // E.g. a group of 3 sections with 2 states each adds 6.
                CountAllCircust += (sect.NumberStatesInSection*sect.NumberSectionsInGroup);
                

                // When a section is marked EndToEndTitleIndex, its names are numbered from the
                // start of its name list again rather than continuing from the earlier groups.
                if (sect.EndToEndTitleIndex)
                    ind = 0;
                switch (sect.SectionTypes)
                {
                    case SectionTypes.Button:
                        // The count is incremented for every section kind, Relay included, so that
                        // the index passed here equals the section's position in the group list,
                        // which ESwitchSectionList reads back.
                        SectionButton.Add(new ESwitchSectionList(lzgBlock, count++,ConsoleAddress, ind){Owner =this}); 
                        break;
                    case SectionTypes.Relay:
                        // A Relay section adds CircuitsCount relay circuits with empty names and
                        // no section list.
                        Enumerable.Range(0, sect.CircuitsCount).Each(x=>_circuits.Add(new CzgRelayBlockCircuit(){Owner = this, Name_Param = CreateLangStringParameter(string.Empty, "", "", null)})); 
                        count ++;
                        break;
                    default:
                        Section.Add(new ESwitchSectionList(lzgBlock,count++, ConsoleAddress, ind) {Owner = this});
                        break;
                }

                // The offset grows by the group size: groups of 3 and 2 give offsets 0 and 3
                // unless the second resets to 0.
                ind += sect.NumberSectionsInGroup;
            }
        }

        #endregion

        protected override ReadOnlyCollection<CzgDigitalBlockCircuit> RetriveCircuits()
        {
            return _circuits.AsReadOnly();
        }

        /// <summary>
        /// Swaps the console prefix, the text before the first dot, in both the matrix entries and
        /// the button addresses.
        /// </summary>
        public void ChangeConsoleAddress(int newValue)
        {
            var buttonsList = GetButtons(true);

            // Position of the first dot in the first button's address; the text before it is
            // replaced, so "P2.SE1.1" with prefix P becomes "P5.SE1.1" for a new value of 5.
            var indexPoint = buttonsList.FirstOrDefault()
                ?.ImosAddress.IndexOf('.') ?? -1;

            Config2.Matrix.BegindEndBathchChangingAction(()=>{
                // The first matrix entry whose address carries the current console address
                // followed by an SE or SB segment is the start of the block's run of entries.
                var indexImos = Config2.Matrix.ImosList.FirstOrDefault(x =>
                        Regex.IsMatch(x.FSAddress, $@"{Features.ImosNameConsoleEck}{ConsoleAddress}\.(SE|SB)\d{{1,2}}\.\d{{1,2}}"))?
                    .Index ?? -1;

                if(indexImos==-1)
                    return;

                // Rewrites one consecutive entry per enabled button, starting at the matched
                // index, so the block's entries must lie together in the matrix.
                for (int i = 0; i < buttonsList.Count(x=>x.InpOutPosition); i++)
                {
                    CzgImos2 imos = Config2.Matrix.ImosList[i + indexImos];
                    imos.FSAddress=imos.FSAddress.Remove(0, indexPoint).Insert(0, string.Format(CultureInfo.CurrentCulture,"{0}{1}", Features.ImosNameConsoleEck, newValue));
                }               
            });

            if (indexPoint == -1)
                return;
            // Addresses are built in GetButtons(true) order: Section buttons first, then
            // SectionButton buttons.
            RenameEckImosAddressAll(GetButtons(true).Select(x=>x.ImosAddress.Remove(0, indexPoint)
                .Insert(0, string.Format(CultureInfo.CurrentCulture, "{0}{1}", Features.ImosNameConsoleEck, newValue)))
                .ToList());
        }

        /// <summary>
        /// Assigns addresses in order: every button of every Section entry, then the first button
        /// of each SectionButton entry; the list must have at least that many items.
        /// </summary>
        public void RenameEckImosAddressAll(List<string>list)
        {
            int i = 0;
            foreach (var section in Section)
            {
                foreach (var button in section.ESwitchKeysButton)
                {
                    foreach (var name in button.Buttons)
                    {
                        name.ImosAddress = list[i++];
                    }
                }
            }
            foreach (var section in SectionButton)
            {
                foreach (var button in section.ESwitchKeysButton)
                {
                    button.Buttons[0].ImosAddress = list[i++];
                }
            }
        }

        

        /// <summary>
        /// isAllType adds the SectionButton buttons, and isEnable keeps only buttons whose
        /// InpOutPosition is set.
        /// </summary>
        public List<ESwitchKeyButtonName> GetButtons(bool isAllType=false, bool isEnable=false)
        {
            if (isAllType)
                return isEnable ? GetButtonsAllTypeEnable() : GetButtonsAll();
            return isEnable
                ? 
                Section.SelectMany(x=>x.ESwitchKeysButton.SelectMany(y=>y.Buttons.Where(z=>z.InpOutPosition))).ToList()
                : Section.SelectMany(x => x.ESwitchKeysButton.SelectMany(y => y.Buttons)).ToList();
        }

        /// <summary>
        /// With isAll, the button groups of the button-type sections follow those of Section.
        /// </summary>
        public List<ESwitchKeysButtons> GetSections(bool isAll = false)
        {
            return isAll
                ? Section.SelectMany(x => x.ESwitchKeysButton)
                    .Concat(SectionButton.SelectMany(x => x.ESwitchKeysButton)).ToList()
                : Section.SelectMany(x => x.ESwitchKeysButton).ToList();
        }

        private List<ESwitchKeyButtonName> GetButtonsAll()
        {
            return Section.SelectMany(x => x.ESwitchKeysButton.SelectMany(y=>y.Buttons))
                .Concat(SectionButton.SelectMany(x => x.ESwitchKeysButton.SelectMany(y => y.Buttons))).ToList();
        }

        private List<ESwitchKeyButtonName> GetButtonsAllTypeEnable()
        {
            return
                Section.SelectMany(x => x.ESwitchKeysButton.SelectMany(y => y.Buttons.Where(z => z.InpOutPosition)))
                    .Concat(SectionButton.SelectMany(x => x.ESwitchKeysButton.SelectMany(y => y.Buttons).Where(z=>z.InpOutPosition))).ToList();
        }

        private int ButtonsNoTypeButtonEnabledCount()
        {
            return Section.Sum(x => x.ESwitchKeysButton.Sum(y => y.Buttons.Count(z => z.InpOutPosition)));
        }

        private int ButtonsTypeButtonEnabledCount()
        {
            return SectionButton.Sum(x => x.ESwitchKeysButton.Sum(y => y.Buttons.Count(z => z.InpOutPosition)));
        }
    }

    /// <summary>
    /// Holds the button groups of one section group, built from the logic block's section data at
    /// the given index.
    /// </summary>
    [Serializable]

    public class ESwitchSectionList : CZGObject
    {
        #region Свойства

        public SectionTypes SectionTypes { get; set; }

        public CzgChildObjectList<ESwitchKeysButtons> ESwitchKeysButton;

        public ESwitchKeysDefaultNameList GroupedSectionsNameList;

        public CzgESwitchKeysBlock Owner;

        /// <summary>
        /// Counts button groups with at least one enabled button, whereas GetCountEnableButtons
        /// counts the enabled buttons themselves.
        /// </summary>
        public int ESwitchKeysButtonsEnableCount
        {
            get { return ESwitchKeysButton.Count(x => x.Buttons.Any(z => z.InpOutPosition)); }
        }

        public bool EndToEndTitleIndex;

        #endregion

        #region Конструктор

        public ESwitchSectionList(LzgDigitalBlock lzgBlock, int index, int consoleAddress,int numeric)
        {
            

            var sections = (lzgBlock.Owner as LzgESwitchKeyBlocksList)?.GroupedSections[lzgBlock.Id - 1];
            var block = lzgBlock as LzgESwitchKeyBlock;
            if (sections == null || block==null)
                return;

            RegisterChildEntity(ESwitchKeysButton = new CzgChildObjectList<ESwitchKeysButtons>(this));
                var sectionNames = sections[index].DefaultNameList?.ToList();

                if (sectionNames != null)
                {

                    // The ID 99 variant uses only the plain prefix; other blocks add the console
                    // address and a dot.
                    var s = block.ID == 99
                        ? $@"{Features.ImosNameEck}"
                        : $@"{Features.ImosNameConsoleEck}{consoleAddress}.";
                    // One button group per section in the group, with names taken from the name
                    // list starting at the offset numeric.
                    for (int i = 0; i < sections[index].NumberSectionsInGroup; i++)
                    {
                        // The address is the bare prefix when the console address is 0 and the
                        // block is not IND; otherwise it gets the key name, e.g. prefix, "2.", key
                        // name and a dot for address 2, or prefix, "1." for the first section at
                        // address 0.
                        ESwitchKeysButton.Add(
                       new ESwitchKeysButtons(
                           sections[index],
                           (consoleAddress==0&&!block.IsINDBlock)
                               ? $@"{s}"
                               : $@"{s}{(consoleAddress !=0 
                                   ? sectionNames[numeric].KeyName 
                                      : $@"{i + 1}")}.",
                           i + 1, 0) { Owner = this });
                        ESwitchKeysButton[i].KeyName = sectionNames[numeric].KeyName;
                        // In non-IND blocks, each button's signal name becomes the section's key
                        // name.
                        if (!block.IsINDBlock)
                            ESwitchKeysButton[i].Buttons.Each(x => x.SignalNameFsAddress = sectionNames[numeric].KeyName);
                    numeric++;
                }
                    
                }

                GroupedSectionsNameList = sections[index].DefaultNameList;

                EndToEndTitleIndex = sections[index].EndToEndTitleIndex;

                SectionTypes = sections[index].SectionTypes;
            

        }

        public void Add(ESwitchKeysButtons name)
        {
            ESwitchKeysButton.Add(name);
        }

        public int GetCountEnableButtons()
        {
            return ESwitchKeysButton.SelectMany(x => x.Buttons).Count(x => x.InpOutPosition);
        }

        #endregion

    }
}
