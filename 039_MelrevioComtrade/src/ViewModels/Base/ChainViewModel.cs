/*
 * Holds the choice for one chain slot as both a CzgChain2 object and its index text, so a view can
 * bind either a picker or a typed number. Setting either property updates both backing fields, and
 * CheckSelectedChain drops a chain that is no longer in DataSourceChains.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Melrevio.Comtrade.ViewModels.Base;
using Melrevio.CZGLib.CZG2.Chains;

namespace Melrevio.Comtrade.ViewModels.Base
{
    public class ChainViewModel : ObservableObject
    {
        public string ChainName { get; set; }
        public IEnumerable<CzgChain2> DataSourceChains { get; set; }

        private CzgChain2 _selectedChain;
        public CzgChain2 SelectedChain
        {
            get { return _selectedChain; }
            set
            {
                _selectedChain = value;
                // Caches the index for SelectedChainIndex; a null chain clears it, which shows as
                // an empty string.
                _selectedChainIndex = value != null ? (int?) value.Index : null;
                RaisePropertyChanged("SelectedChain");
            }
        }

        private int? _selectedChainIndex;

        public string SelectedChainIndex
        {
            get { return _selectedChainIndex.HasValue ? _selectedChainIndex.Value.ToString(CultureInfo.InvariantCulture) : string.Empty; }
            set
            {
                int selectedValue;
                // Text that does not parse clears both fields. A parsed number with no matching
                // chain keeps the index but leaves the chain null.
                if (int.TryParse(value, out selectedValue))
                {
                    _selectedChainIndex = selectedValue;
                    _selectedChain = DataSourceChains.FirstOrDefault(c => c.Index == selectedValue);
                }
                else
                {
                    _selectedChainIndex = null;
                    _selectedChain = null;
                }
                RaisePropertyChanged("SelectedChain");
                RaisePropertyChanged("SelectedChainIndex");
            }
        }

        public void CheckSelectedChain()
        {
            if (!DataSourceChains.Contains(SelectedChain))
            {
                SelectedChain = null;
            }
        }
    }
}
