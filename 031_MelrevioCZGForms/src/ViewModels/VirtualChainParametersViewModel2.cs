using System.Globalization;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG2.Chains;

namespace Melrevio.CZGForms.ViewModels
{
    /// <summary>
    /// модель представления параметров виртуальных цепей 2 стиля
    /// </summary>
    public class VirtualChainParametersViewModel2 : ViewModelBase
    {
        /// <summary>
        /// свойство текущей цепи
        /// </summary>
        private CzgVirtualChain2 _currentChain;
        /// <summary>
        /// свойство доступа к текущей цепи
        /// </summary>
        public CzgVirtualChain2 CurrentChain
        {
            get { return _currentChain; }
            set
            {
                // Every public property is re-announced, because the derived SourceChainName
                // depends on the chain.
                _currentChain = value;
                NotifyPropertiesChanged();
            }
        }

        /// <summary>
        /// свойство доступа к названию исходной цепи для производной цепи
        /// </summary>
        public string SourceChainName
        {
            get
            {
                // Empty string when there is no current chain or no source chain. The cast throws
                // if the current chain is not a CzgDerivedChain2. The shown index is one-based:
                // Index 0 with name "A" gives "1: A".
                return _currentChain
                    .Maybe(x => ((CzgDerivedChain2) x).SourceChain)
                    .Maybe(sourceChain => string.Format(CultureInfo.CurrentCulture, "{0}: {1}", sourceChain.Index + 1, sourceChain.FullName)) ?? string.Empty;
            }
        }
    }
}
