/*
 * Base for view models of one imos setting that can be tied to an equipment. The owner's Index is
 * copied into EquipmentNumber and then tracked through the owner's PropertyChanged event, so
 * renumbering equipment keeps this setting's number, Equipment and tooltip current.
 * ImosPropertyChanged is a separate event that subclasses raise for changes to the imos data
 * itself.
 */
using System.ComponentModel;
using System.Linq;
using Melrevio.Comtrade.ViewModels.Base;
using Melrevio.CZGLib.CZG2.Comtrade;
using Melrevio.CZGLib.CZG2.Matrix;

namespace Melrevio.Comtrade.ViewModels.Base
{
    public abstract class ImosSettingViewModel : ObservableObject, IImosPropertyChanged
    {
        public event PropertyChangedEventHandler ImosPropertyChanged = (a, c) => { };

        public ImosSettingViewModel()
        {

        }

        public CzgImos2 Imos { get; set; }
        public string Name { get; set; }

        private ElectricalEquipmentViewModel _equipmentOwner;
        public ElectricalEquipmentViewModel EquipmentOwner
        {
            get { return _equipmentOwner; }
            set
            {
                if (value != null)
                {
                    EquipmentNumber = value.Index;
                    if (_equipmentOwner != null)
                        _equipmentOwner.PropertyChanged -= EquipmentOwner_PropertyChanged;
                    // Removing the handler before adding it keeps a single subscription even when
                    // the same owner is assigned again.
                    value.PropertyChanged -= EquipmentOwner_PropertyChanged;
                    value.PropertyChanged += EquipmentOwner_PropertyChanged;
                }
                else
                {
                    EquipmentNumber = null;
                    if (_equipmentOwner != null)
                        _equipmentOwner.PropertyChanged -= EquipmentOwner_PropertyChanged;
                }
                _equipmentOwner = value;
            }
        }

        public virtual int? EquipmentNumber { get; set; }
        public Equipment Equipment { get; set; }

        private void EquipmentOwner_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Index")
            {
                EquipmentNumber = EquipmentOwner.Index;
                // EquipmentNumber is one more than the equipment's Index, so number 3 finds the
                // equipment whose Index is 2. A null Imos or a null owner leaves Equipment null.
                Equipment = Imos?.Owner?.Owner?.EquipmentList.FirstOrDefault(eq => eq.Index + 1 == EquipmentNumber);
                RaisePropertyChanged("TooltipText");
            }
        }

        protected void RaiseImosPropertyChanged(string propertyName)
        {
            ImosPropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
