/*
 * View model for one position of a selector key, shown as a radio button; in each section only one
 * position is on. Setting StateFirstTurned to true checks the service port and asks for
 * confirmation. It then has the owner write the position to the terminal, and on success it turns
 * off the other positions of the same section. Setting it to false only clears the local flag. The
 * owner's Update fills the model's fields, and OnUpdate refreshes the enabled state.
 */
using Arm4.Model;
using Arm4.Model.ESwitchKeys;
using Arm4.View;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using System.Linq;
using Telerik.Windows.Controls;
using Cfg.Properties;
using Melrevio.CZGLib.CZG2.Blocks;
using System;

namespace Arm4.ViewModel
{
    internal class ESwitchKeyTypeNoButtonViewModel : ViewModelBase
    {
        public ESwitchKeyTypeNoButtonModel Model { get; private set; }

        public ESwitchKeyViewModel Owner;

        public bool StateFirstTurned
        {
            get
            {
                return Model.StateFirstTurned;
            }
            set
            {
                // When service interfaces are enabled, a change is refused unless the terminal's
                // interface index is one of them. With no service interface enabled, the check is
                // skipped.
                var arrayConnect = MainViewModel.Instance.T200.Config.InterfaceList.EnabledInterfaces.Where(x => x.IsService)
                    .ToArray();
                if (!arrayConnect.IsEmpty())
                {
                    var index = arrayConnect.Select(x => x.Index);
                    var position = MainViewModel.Instance.T200.TermDescription.InterfaceIndex;
                    if (!index.Contains(position))
                    {
                        Message.Error(Resources.NeedConnectServicePortError);
                        return;
                    }
                }
                // False writes nothing to the terminal. This path is taken for the siblings
                // cleared below and when a radio button is unchecked.
                if (!value)
                {
                    this.Model.StateFirstTurned = false;
                    OnPropertyChanged(nameof(StateFirstTurned));
                    return;
                }
                // Siblings are the entries with the same NumberSection, including this one.
                var currentSwitch = Owner.ESwitchKeyTypeNoButtonList.Where(x => x.NumberSection != null && x.NumberSection.Equals(this.NumberSection)).ToList();
                // The question shows the position that is on now (empty if none) and the new one.
                // ChangeState only runs after the user agrees.
                if (Message.Question(string.Format(Resources.ChangeStateFromEck, NameSectionAndNameKey,
                    currentSwitch.FirstOrDefault(x => x.StateFirstTurned)?.PositionEck, PositionEck)) && Owner.ChangeState(this.Model.OffsetWord, this.PositionEck))
                {
                    // Each sibling goes through this setter with false. The service-port check
                    // doesn't depend on the item, so it passes again for each one.
                    currentSwitch.Each(x => x.StateFirstTurned = false);
                    this.Model.StateFirstTurned = true;
                }
                // Raised even when declined or when the write fails, so the radio button re-reads
                // the unchanged model and reverts.
                OnPropertyChanged(nameof(StateFirstTurned));
            }
        }

        public int PositionEck
        {
            get
            {
                return this.Model.PositionEck;
            }
        }

        public string NumberSection
        {
            get
            {
                return this.Model.NameSection;
            }
        }

        public string NamePositionKey
        {
            get
            {
                return this.Model.NamePositionKey;
            }
        }

        public string NameSectionAndNameKey
        {
            get
            {
                // For example, section "S1" and key "K2" give "S1 - K2".
                return this.Model.NameSection + " - " + this.Model.KeyName;
            }
        }

        public bool IsEnabledRadioButton
        {
            get
            {
                // Radio buttons are enabled only while the owner has control enabled.
                return Owner.StateEnabled;
            }
        }

        public ESwitchKeyTypeNoButtonViewModel(string nameSection, string nameKey, string namePosition,
            bool posStateFirstTurned, int keyId, int offsetWord, ESwitchKeyViewModel owner)
        {
            Model = new ESwitchKeyTypeNoButtonModel(nameSection, nameKey, namePosition, posStateFirstTurned, keyId, offsetWord);
            Owner = owner;
        }
        
        public ESwitchKeyTypeNoButtonViewModel(ESwitchKeyViewModel owner)
        {
            // Starts with an empty model; the owner's Update fills it in by list position.
            Model = new ESwitchKeyTypeNoButtonModel();
            Owner = owner;
        }

        public void OnUpdate()
        {
            OnPropertyChanged(nameof(IsEnabledRadioButton));
            Model.UpdateOnProperty();
        }

        public void UpdateStateFirstTurned()
        {
            OnPropertyChanged(nameof(StateFirstTurned));
        }
    }

}
