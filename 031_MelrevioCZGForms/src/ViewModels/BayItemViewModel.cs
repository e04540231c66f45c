/*
 * Wraps one CzgBay for binding and exposes its fields as properties. The LdName, LdInst and
 * Description setters ignore unchanged values. Otherwise they pass the assignment to
 * ExecuteCommand inside a CzgCommand labelled with a resource string, then raise a change notice
 * for that property. LockeyType and Lockey write to the bay directly and notify LockeyName, the
 * display text built from both of them.
 */
using System;
using Melrevio.CZGForms.Properties;
using Melrevio.CZGLib.CZG2;

namespace Melrevio.CZGForms.ViewModels
{
    public class BayItemViewModel : ViewModelBase
    {
        public CzgBay Bay { get; private set; }
        
        public BayItemViewModel(CzgBay bay)
        {
            this.Bay = bay;
        }

        /// <summary>
        /// One-based position used for display and for the move checks in BayViewModel: a bay with
        /// Index 0 shows as 1.
        /// </summary>
        public int Number { get { return Bay.Index + 1; } }

        public string LdName
        {
            get { return Bay.LdName; }
            set
            {
                // Returning on an equal value keeps a no-op edit from issuing a command and a
                // change notice.
                if (Bay.LdName == value) return;
                ExecuteCommand(new CzgServices.TransactionService.CzgCommand(Resources.BayItemViewModel_LdName_Changing_the_name_of_a_logical_device, () => Bay.LdName = value)); 
                NotifyPropertyChanged("LdName");
            }
        }

        public string LdInst
        {
            get { return Bay.LdInst; }
            set
            {
                if (Bay.LdInst == value) return;
                ExecuteCommand(new CzgServices.TransactionService.CzgCommand(Resources.BayItemViewModel_LdInst_Changing_a_logical_device_instance, () => Bay.LdInst = value));
                NotifyPropertyChanged("LdInst");
            }
        }

        public string Description
        {
            get { return Bay.Description; }
            set
            {
                if (Bay.Description == value) return;
                ExecuteCommand(new CzgServices.TransactionService.CzgCommand(Resources.BayItemViewModel_Description_Change_of_the_name_of_the_bay, () => Bay.Description = value));
                NotifyPropertyChanged("Description");
            }
        }

        public string LockeyName
        {
            // Gives the signal type description, followed by ':' and the Lockey text when Lockey
            // is set; with no Lockey only the description is returned.
            get { return String.Format("{0}{1}", IEC61850.CidEnums.GetSignalTypeDescription(LockeyType), Lockey != null ? String.Format(":{0}", Lockey) : String.Empty); }
        }

        public IEC61850.CidEnums.ObjectTypesEnum LockeyType
        {
            get { return Bay.LockeyType; }
            set 
            {
                if (Bay.LockeyType == value) return;
                Bay.LockeyType = value;
                NotifyPropertyChanged("LockeyName");
            }
        }

        public Object Lockey
        {
            get { return Bay.Lockey; }
            set
            {
                // The cast to object makes this a reference comparison between the stored object
                // and the new one.
                if ((object)Bay.Lockey == value) return;
                Bay.Lockey = value; 
                NotifyPropertyChanged("LockeyName");
            }
        }
    }
}
