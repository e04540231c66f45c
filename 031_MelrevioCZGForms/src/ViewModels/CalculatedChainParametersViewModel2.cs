/*
 * Backs the editor for a calculated chain's function: its localized name, an optional description,
 * one editable item per operand, and pick lists of matrix IMOS outputs and of earlier chains that
 * operands may refer to. Setting CurrentChain raises change notifications so bound views re-read
 * every derived property. Operand edits go through ChainFunctionOperandListItem.Value, which
 * builds a new operand list and a new function object and assigns it to the chain instead of
 * changing the operand in place. FunctionOperandList and GetAvailableChainsForOperandValue read
 * CurrentChain without a null check, so a chain must be set before they are used.
 */
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.LZG;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;

namespace Melrevio.CZGForms.ViewModels
{
    public class CalculatedChainParametersViewModel2 : ViewModelBase
    {
        private CzgCalculatedChain2 _currentChain;

		public CzgCalculatedChain2 CurrentChain
		{
		    get { return this._currentChain; }
		    set
		    {
                // The field is stored before notifying so that handlers of the notification read
                // the new chain.
                this._currentChain = value;
                NotifyPropertiesChanged();
            }
		}

        public string FunctionName
        {
            get
            {
                // The resource key is "FunctionName_" plus the function name with every Pattern
                // character turned into "_", e.g. name "A+B (x)" gives key "FunctionName_A_B__x_";
                // when the resources have no such key the raw function name is shown.
                return this._currentChain == null
                    ? string.Empty
                    : _resources.GetString(Regex.Replace(
                        $"FunctionName_{this._currentChain.Function.LzgFunction.Name}", 
                        Pattern, "_")) ?? this._currentChain.Function.LzgFunction.Name;
            }
        }

        public IList<ChainFunctionOperandListItem> FunctionOperandList
        {
            get
            {
                // Items keep the chain and an index rather than a copy of the operand, so they
                // always read the chain's current function.
                return Enumerable.Range(0, this.CurrentChain.Function.Operands.Count)
                    .Select(item => new ChainFunctionOperandListItem(this.CurrentChain, item))
                    .ToList();
            }
        }

        /// <summary>
        /// Matches brackets, parentheses, braces, comma, period, plus, asterisk, minus, slash,
        /// semicolon, space and apostrophe, the characters that cannot appear in a resource key.
        /// </summary>
        private const string Pattern = @"[\[\]\(\){},.+*\-/; ']";

        public IList<ImosItemModel> AvailableImosesForOperandValue
        {
            get
            {
                // Imoses distribudes in matrix
                return
                CzgConfig.Matrix.ImosList.Select(item => new ImosItemModel(item)).ToList();

            }
        }

        public string FunctionDescription
        {
            get
            {
                // The description is only shown for to-nominal functions; a missing chain or any
                // other function gives an empty string.
                if (this._currentChain != null && this._currentChain.Function.IsToNominal)
                {
                    return Properties.Resources.CalculatedChainParametersViewModel2_FunctionDescription___Вторая_цепь_приводится_к_номиналу_первой_;
                }

                return string.Empty;
            }
        }

        public IList<ChainChoiceListItem> GetAvailableChainsForOperandValue(int operandIndex)
        {
            CzgChainsList2 chainList = CzgConfig.ChainList;

            // Only chains with a lower index are offered, e.g. current Index 3 gives chains 0, 1
            // and 2, and Index 0 gives an empty list; for the second operand of a to-nominal
            // function those chains are further limited to the current chain's sensor input type.
            if (this._currentChain.Function.IsToNominal && operandIndex == 1)
            {
                return Enumerable.Range(0, this.CurrentChain.Index)
                        .Select(index => chainList[index])
                        .Where(chain => chain.SensorInputType == this._currentChain.SensorInputType)
                        .Select(chain => new ChainChoiceListItem(chain))
                        .ToList();
            }
            
            return Enumerable.Range(0, this.CurrentChain.Index)
                    .Select(item => new ChainChoiceListItem(chainList[item]))
                    .ToList();

        }

        public CalculatedChainParametersViewModel2()
        {
        }

        /// <summary>
        /// Read by FunctionName to look up localized function names.
        /// </summary>
        private ComponentResourceManager _resources = new ComponentResourceManager(typeof(Properties.Resources));

        public class ChainChoiceListItem
        {
            public string Title
            {
                get { return ChainsViewModel2.GetChainPhaseTitle(this.ChainPhase); }
            }

            public CzgChain2 ChainPhase { get; private set; }

            public ChainChoiceListItem(CzgChain2 chainPhase)
            {
                ChainPhase = chainPhase;
            }
        }

        public class ChainFunctionOperandListItem
        {
            private readonly CzgCalculatedChain2 _chainPhase;
            private readonly int _operandIndex;

            public string Name
            {
                // Shows the operand position 1-based, e.g. index 0 becomes "1:".
                get { return $"{this._operandIndex + 1}:"; }
            }

            public object Value
            {
                get
                {
                    return this._chainPhase.Function.Operands[this._operandIndex].Value;
                }
                set
                {
                    // The operand keeps its type and only the value changes; the chain gets a new
                    // function object built from the same LzgFunction and the edited list.
                    var list = this._chainPhase.Function.Operands.ToList();
                    var operandType = list[this._operandIndex].OperandType;
                    list[this._operandIndex] = new CzgChainFunctionOperand2(operandType, value);

                    var chainFunction = this._chainPhase.Function.LzgFunction;
                    this._chainPhase.Function = new CzgChainFunction2(chainFunction, list);
                }
            }

            public ChainFunctionOperandType OperandType
            {
                get 
                {
                    return this._chainPhase.Function.Operands[this._operandIndex].OperandType;
                }
            }

            public bool ValueChangeable
            {
                get
                {
                    // Editable are number operands unless the function is IMOS, a chain-parameter
                    // operand only when it is the second operand of an FIO function, and every
                    // FreeAsdu operand.
                    return (this.OperandType == ChainFunctionOperandType.Number
                        && this._chainPhase.Function.LzgFunction.Index != (int)ChainFunctionType.IMOS)
                        || (this.OperandType == ChainFunctionOperandType.ChainParameter && this._chainPhase.Function.LzgFunction.Index == (int)ChainFunctionType.FIO && this._operandIndex == 1)
                        || (this.OperandType == ChainFunctionOperandType.FreeAsdu);
                }
            }

            internal ChainFunctionOperandListItem(CzgCalculatedChain2 chainPhase, int operandIndex)
            {
                this._chainPhase = chainPhase;
                this._operandIndex = operandIndex;
            }
        }
        
        public class ImosItemModel
        {
            /// <summary>
            /// Возвращает название импульсного выхода, отображаемое в списке
            /// </summary>
            public string Title
            {
                get { return ChainsViewModel2.GetIMOSTitle(this.Imos); }
            }

            /// <summary>
            /// Возвращает импульсный выход
            /// </summary>
            public CzgImos2 Imos { get; private set; }

            /// <summary>
            /// Произодит инициализацию
            /// </summary>
            public ImosItemModel(CzgImos2 imos)
            {
                this.Imos = imos;
            }
        }
    }
}
