/*
 * Keeps the configuration's ordered list of calculated measurings and keeps their formulas, the
 * matrix IMOS rows and the MMS FCDA addresses in step with it. Formulas exist in three forms.
 * Formula uses 1-based IMOS numbers in ReadIMOS(n), DisplayFormula uses IMOS FS addresses, and
 * SmartFormula refers to signals by quoted names and addresses. ConvertFormulsAfterLoad turns
 * stored formulas into display form and attaches the matrix and chain rename handlers, which
 * rewrite the display and quoted forms; ConvertFormulsBeforeSave maps them back. Add, Remove and
 * MoveTo raise the list's events, which resynchronise the IMOS rows, and a formula grammar is
 * built once under a lock.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2.MnemoScheme.Elements;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG.Units;
using Melrevio.CZGLib.LZG2.CalcMeasuring;
using Melrevio.Common;
using Melrevio.CZGLib.Properties;
using IEC61850TreeModel;
using IEC61850TreeModel.Classes.IEC61850Project;
using Irony;
using Resources = Melrevio.CZGLib.Properties.Resources;
using Irony.Parsing;

namespace Melrevio.CZGLib.CZG2.Measurings
{
    /// <summary>
    /// The list is serialized together with its items, while its events are marked NonSerialized so
    /// subscribers are not carried along.
    /// </summary>
    [Serializable]
    public class CalculatedMeasuringList : CzgElementListComponent2<CalculatedMeasuring>, IDisposable
    {
        private const string Simbol = "\"";
        public const string _ComponentName = "CalcMeasure";
        /// <summary>
        /// Matches only numeric ReadIMOS arguments, as in ReadIMOS(12) with group 1 equal to "12";
        /// the save-side patterns accept any text without parentheses instead.
        /// </summary>
        private readonly Regex regexReadImos = new Regex(@"ReadIMOS\((\d+)\)");

        public override string ComponentName
        {
            get { return _ComponentName; }
        }

        /// <summary>
        /// Non-greedy match of each quoted token, so a formula with "A" and "B" in quotes yields
        /// two matches rather than one spanning both. The rename handlers compare these whole
        /// tokens so that a name is never changed inside a longer one.
        /// </summary>
        private readonly Regex _reg = new Regex(@""".*?""");

        /// <summary>
        /// Guards creation of the grammar so that the background preload and the Grammar getter
        /// build it at most once.
        /// </summary>
        private object lockObj = new object();

        /// <summary>
        /// Turned on by ConvertFormulsBeforeSave just before formulas are expanded for saving and
        /// turned off after the loop.
        /// </summary>
        public bool CanUseAttributesList { get; set; } = false;

        public readonly List<Attribute61850> Iec61850UsedAttributes = new List<Attribute61850>();

        public CalculatedMeasuringList(CzgConfig2 owner)
            : base(owner)
        {
            // No grammar preload thread is started for the Configuration, Diagnostic and OpcServer
            // hosts; there the grammar is only built lazily through Grammar.
            if (Melrevio.Common.Common.HostApplicationType == HostApplicationType.Configuration ||
                Melrevio.Common.Common.HostApplicationType == HostApplicationType.Diagnostic ||
                Melrevio.Common.Common.HostApplicationType == HostApplicationType.OpcServer)
                return;

            new System.Threading.Thread(() =>
            {
                // The unlocked check is only a quick exit; it is repeated inside the lock because
                // Grammar may have built the grammar meanwhile. A null owner counts as preloading
                // enabled here.
                if ((owner?.IsPreloadCalcMeasuring ?? true) == false || grammar != null)
                    return;
                lock (lockObj)
                {
                    if (grammar == null)
                        grammar = CalcMeasServices.GetPreparedGrammar(Owner);
                }
            }).Start();
        }

        ~CalculatedMeasuringList()
        {
        }

        private CalculatedMeasurandFormulaGrammar grammar;
        public CalculatedMeasurandFormulaGrammar Grammar
        {
            get
            {
                // Returns null when there is no owner or preloading is off, so callers must handle
                // a missing grammar. Otherwise it builds the grammar on first use, or waits on the
                // lock while the background thread is building it.
                if (Owner == null || Owner.IsPreloadCalcMeasuring == false)
                    return null;
                lock (lockObj)
                {
                    return grammar ?? (grammar = CalcMeasServices.GetPreparedGrammar(Owner));
                }
            }
        }

        public void Add(CalculatedMeasuring measuring)
        {
            if (measuring == null)
            {
                throw new ArgumentNullException("measuring");
            }

            base.Add(measuring);
            OnCalculatedMeasuringAdded(measuring);

            SyncMmsFcdaIntAddr();
            
            var cfg = CzgConfig?.LZGConfig as LZG2.LzgConfig2;
            if (cfg?.LZGVersion >= (CZGVersion)@"4.1.1.3")
                measuring.OutputFormatChanged += MeasuringOnOutputFormatChanged;
        }

        /// <summary>
        /// The sequence is copied first and each item goes through the single Add with its checks,
        /// sync and events, so a null item throws only after the items before it were added.
        /// </summary>
        public void Add(IEnumerable<CalculatedMeasuring> cmList)
        {
            if (cmList == null)
                throw new ArgumentNullException("cmList");

            cmList.ToList().ForEach(Add);
        }

        /// <summary>
        /// Detaching the handler is harmless when Add never attached it. Removed handlers run after
        /// the item has left the list.
        /// </summary>
        public void Remove(CalculatedMeasuring measuring)
        {
            if (measuring == null)
            {
                throw new ArgumentNullException("measuring");
            }

            base.Remove(measuring);
            measuring.OutputFormatChanged -= MeasuringOnOutputFormatChanged;
            OnCalculatedMeasuringRemoved(measuring);
            SyncMmsFcdaIntAddr();
        }

        /// <summary>
        /// The index must lie within 0..Count-1 of the current list. Both Moved and Changed are
        /// raised, and Changed resynchronises the IMOS rows to the new order.
        /// </summary>
        public void MoveTo(int index, CalculatedMeasuring measuring)
        {
            if (measuring == null)
                throw new ArgumentNullException("measuring");
            if (index < 0 || index >= Count)
                throw new ArgumentOutOfRangeException("index");
            
            base.MoveTo(index, measuring);
            OnCalculatedMeasuringMoved(measuring);
            OnCalculatedMeasuringChanged(measuring);
            SyncMmsFcdaIntAddr();
        }

        #region Convert

        /// <summary>
        /// Call once after the items are loaded. Each Formula is turned into display form and
        /// marked unchanged, and then the rename handlers are attached. Each call attaches them
        /// again, so a second call would make each rename run its handler twice.
        /// </summary>
        public void ConvertFormulsAfterLoad()
        {
            foreach (var item in this)
            {
                item.DisplayFormula = ConvertFormulaToDisplay(item.Formula);
                item.AcceptChanges();//после загрузки быть не должно изменений
            }
            Owner.Matrix.ImosFSAddressChanged += MatrixOnImosFsAddressChanged;
            Owner.ChainList.ChainChangedGroupName += ChainChangedGroupName;
            Owner.ChainList.ChainChangedPhaseName += ChainChangedPhaseName;
        }

        /// <summary>
        /// Конвертация формулы в формат, определенный пользователем.
        /// </summary>
        /// <param name="formula"></param>
        /// <returns></returns>
        public string ConvertFormulaToDisplay(string formula)
        {
            // For example, "ReadIMOS(3)*2" gets the FSAddress of the third IMOS in place of 3, and
            // a number with no matching IMOS is left as written.
            string r = regexReadImos.Replace(formula, ImosName);
            return r;
        }

        #region Изменения названий, адресов

        /// <summary>
        /// Обработка изменения индекса имоса
        /// </summary>
        private void MatrixOnImosFsAddressChanged(object sender, ImosFSAddressChangedEventArgs czgObjectEventArgs)
        {
            // For an address change from A1 to B2, old is "ReadIMOS(A1)" and new is
            // "ReadIMOS(B2)". The closing parenthesis keeps "ReadIMOS(A1)" from matching inside
            // "ReadIMOS(A12)".
            string old = $"ReadIMOS({czgObjectEventArgs.PreviousValue})";
            string @new = $"ReadIMOS({czgObjectEventArgs.Element.FSAddress})";

            string oldparam = "\"" + czgObjectEventArgs.PreviousValue + "\"";
            string param = "\"" + czgObjectEventArgs.Element.FSAddress +
                           "\""; 	//ReadIMOS(1234) - в скобках указывается ТСК Имоса

            if (!oldparam.Equals(param) || !old.Equals(@new))
            {
                foreach (CalculatedMeasuring calctMeas in this)
                {
                    // Tokens are read before the replace. SmartFormula changes only when one whole
                    // quoted token equals the old address, and then every occurrence of the quoted
                    // old address is replaced.
                    var modeP = _reg.Matches(calctMeas.SmartFormula).OfType<Match>().ToList();

                    calctMeas.DisplayFormula = calctMeas.DisplayFormula.Replace(old, @new);

                    if (modeP.Any(a => a.Value.Equals(oldparam)))
                        calctMeas.SmartFormula = calctMeas.SmartFormula.Replace(oldparam, param);
                }
            }
        }

        private void ChainChangedGroupName(object sender, ChainChangedGroupNameEventArgs czgObjectEventArgs)
        {
            // A group without a chain collection leaves all formulas untouched, including
            // references to the group name alone.
            if (czgObjectEventArgs.Element.Chains == null)
                return;
            string previousValue = czgObjectEventArgs.PreviousValue.ToString().Trim();
            string elementName = czgObjectEventArgs.Element.Name.Trim();

            List<CalculatedMeasuring> calctMeasList = this.ToList();
            calctMeasList.ForEach(measuring =>
            {
                foreach (CzgChain2 chainSubElement in czgObjectEventArgs.Element.Chains)
                {
                    string chainName = chainSubElement.Name.Trim();
                    // Example: group Bus1 renamed to Bus2 with chain Ua gives the old token "Bus1
                    // Ua" and the new token "Bus2 Ua", both in quotes.
                    string oldparam = @"""" + string.Format(CultureInfo.InvariantCulture, @"{0} {1}", previousValue, chainName) +
                                  @"""";
                    string param = @"""" + string.Format(CultureInfo.InvariantCulture, @"{0} {1}", elementName, chainName) +
                                   @"""";


                    // Tokens are read again for each chain, so the replacements made for the
                    // previous chain are already seen. The bare group-name replace has effect only
                    // once, because the old token is gone afterwards.
                    var modeP = _reg.Matches(measuring.SmartFormula).OfType<Match>().ToList();
                    if (modeP.Any(a => a.Value.Equals("\"" + previousValue + "\"")))
                        measuring.SmartFormula = measuring.SmartFormula.Replace("\"" + previousValue + "\"", "\"" + elementName + "\"");

                    if (modeP.Any(a => a.Value.Equals(oldparam)))
                        measuring.SmartFormula = measuring.SmartFormula.Replace(oldparam, param);
                }
            });
        }

        private void ChainChangedPhaseName(object sender, ChainChangedPhaseNameEventArgs czgObjectEventArgs)
        {
            // The group part is FullName with the element's own name cut off. Example: FullName
            // "Bus1 Ub", Name "Ub" and previous name "Ua" give the prefix "Bus1" and the old name
            // "Bus1 Ua", which is replaced by "Bus1 Ub".
            string parentGroupName = czgObjectEventArgs.Element.FullName.Trim();
            string parentGroupPhaseName = string.Format(CultureInfo.InvariantCulture, @"{0} {1}",
                parentGroupName.Substring(0, parentGroupName.Length - czgObjectEventArgs.Element.Name.Length).Trim(),
                czgObjectEventArgs.PreviousValue.ToString().Trim());

            string elementPhaseName = czgObjectEventArgs.Element.FullName.Trim();
            if (string.IsNullOrEmpty(elementPhaseName))
                return;
            if (string.IsNullOrEmpty(parentGroupPhaseName))
                parentGroupPhaseName = elementPhaseName;

            foreach (var item in this)
            {
                // Only a quoted reference that equals the old full name is changed.
                item.SmartFormula = item.SmartFormula.Replace("\"" + parentGroupPhaseName + "\"", "\"" + elementPhaseName + "\"");
            }
        }

        #endregion 

        /// <summary>
        /// Конвертация формулы в формат, необходимый при сохранении LZG 
        /// </summary>
        /// <param name="config"></param>
        public void ConvertFormulsBeforeSave(CzgConfig2 config)
        {
            // Accepts any text without parentheses as the argument, so both addresses and plain
            // numbers pass through ImosCode.
            var regexRealImos = new Regex(@"ReadIMOS\(([^()]+)\)");
            // For older formats, Formula is the display formula with its addresses mapped to
            // 1-based IMOS numbers.
            if (config.CzgVersion < (CZGVersion)"4.5.0.3")
            {
                foreach (var item in this)
                {
                    item.Formula = regexRealImos.Replace(item.DisplayFormula, ImosCode);
                }
            }
            else
            {
                // For an empty list the grammar is not fetched at all.
                if (Count > 0)
                {
                    string strResult = "";
                    var grammar = config.CalculatedMeasuringList.Grammar;
                    // The flag is set on the list of the config being saved, not necessarily on
                    // this instance.
                    config.CalculatedMeasuringList.CanUseAttributesList = true;
                    foreach (var item in this)
                    {
                        // Only formulas containing ReadIMOS are expanded. Expansion needs the
                        // SmartFormula to parse and GetDetailedFormula to succeed, and it gets the
                        // item's 1-based number; otherwise the display formula is used. In both
                        // cases the addresses in the result go through ImosCode.
                        if (item.DisplayFormula.IndexOf("ReadIMOS", StringComparison.Ordinal) != -1
                               && grammar != null)
                        {
                            LogMessageList grammarErrors;
                            ParseTree parseTree;
                            List<KeyValuePair<CalcMeasFuncTypes, string>> calcMeasPreparedFormulaList = new List<KeyValuePair<CalcMeasFuncTypes, string>>();
                            bool formulaAnalyzed = grammar.IsFormulaGood(item.SmartFormula, out grammarErrors, out parseTree) &&
                                                   CalcMeasServices.GetDetailedFormula(config, item.SmartFormula, out strResult,
                                                   calcMeasPreparedFormulaList, item.Index+1);
                            item.Formula = regexRealImos.Replace(formulaAnalyzed ? strResult : item.DisplayFormula, ImosCode);
                        }
                        else
                        {
                            // A formula without ReadIMOS, or one with no grammar available, is
                            // saved as displayed with only its addresses mapped.
                            item.Formula = regexRealImos.Replace(item.DisplayFormula, ImosCode);
                        }
                    }

                    config.CalculatedMeasuringList.CanUseAttributesList = false;
                }
            }
        }


        /// <summary>
        /// Returns one message for each formula whose display formula names an address that no IMOS
        /// has, so an empty list means every formula mapped. The replaced text is discarded; only
        /// the exception matters.
        /// </summary>
        public List<string> VerifyFormuls()
        {
            var formulaVerifyErrors = new List<string>();
            var regexRealImos = new Regex(@"ReadIMOS\(([^()]+)\)");
            foreach (var item in this)
            {
                try
                {
                    regexRealImos.Replace(item.DisplayFormula, ImosCodeVerify);
                }
                catch (Exception)
                {
                    // The message uses the 1-based item number and the item name.
                    var err = string.Format(Resources.CalculatedMeasuringList_VerifyFormuls_Error, item.Index + 1, item.Name);
                    formulaVerifyErrors.Add(err);
                }
            }
            return formulaVerifyErrors;
        }


        /// <summary>
        /// Match evaluator for display conversion. ReadIMOS(3) reads ImosList[2] and puts its
        /// FSAddress in place of "3". An index that does not exist throws, is logged when a logger
        /// exists, and the match is returned unchanged.
        /// </summary>
        private string ImosName(Match m)
        {
            string result = m.ToString();
            try
            {
                int index = int.Parse(m.Groups[1].ToString()) - 1;
                String name = Owner.Matrix.ImosList[index].FSAddress;
                result = result.Replace(m.Groups[1].ToString(), name);
            }
            catch (Exception ex)
            {
                if (Owner.Logger != null)
                    Owner.Logger.Error($"Error in readImos {result}", ex);
            }

            return result;
        }

        /// <summary>
        /// Reverse evaluator used for saving. An argument equal to an IMOS FSAddress becomes that
        /// IMOS's Index+1, so Index 4 gives "5". Otherwise a numeric argument i is kept when i is
        /// less than ImosList.Count, and anything else is logged and left as written.
        /// </summary>
        private string ImosCode(Match m)
        {
            string result = m.ToString();

            try
            {
                string name = m.Groups[1].ToString();
                var imos = Owner.Matrix.ImosList.FirstOrDefault(item => item.FSAddress == name);
                string index = imos != null ? (imos.Index + 1).ToString() : (int.TryParse(name, out var i) && Owner.Matrix.ImosList.Count > i ? i.ToString() : "-1");
                if (index == "-1")
                {
                    if (Owner.Logger != null)
                        Owner.Logger.Error($"Error in readImos {result}: wrong index");
                    return result;
                }
                // Only the match text is edited, so "ReadIMOS(A5)" becomes "ReadIMOS(5)".
                result = result.Replace(name, index);
            }
            catch (Exception ex)
            {
                if (Owner.Logger != null)
                    Owner.Logger.Error($"Error in readImos {result}", ex);
            }
            return result;
        }

        /// <summary>
        /// First throws when no IMOS has the address, and VerifyFormuls relies on that exception to
        /// report the formula.
        /// </summary>
        private string ImosCodeVerify(Match m)
        {
            string result = m.ToString();
            string name = m.Groups[1].ToString();
            var imos = Owner.Matrix.ImosList.First(item => item.FSAddress == name);
            if (imos == null)
                return result;
            result = result.Replace(name, (imos.Index + 1).ToString());
            return result;
        }
#endregion

        [field: NonSerialized]
        public event EventHandler CalculatedMeasuringListChanged;

        protected virtual void OnCalculatedMeasuringListChanged()
        {
            if (CalculatedMeasuringListChanged != null)
                CalculatedMeasuringListChanged(this, EventArgs.Empty);
        }

        [field: NonSerialized]
        public event EventHandler<CzgElementEventArgs<CalculatedMeasuring>> CalculatedMeasuringAdded;

        /// <summary>
        /// The IMOS rows are synchronised before the Added handlers run, so the handlers see the
        /// matrix already updated.
        /// </summary>
        private void OnCalculatedMeasuringAdded(CalculatedMeasuring calculatedMeasuring)
        {
            SyncImosList();
            if (CalculatedMeasuringAdded != null)
            {
                CalculatedMeasuringAdded(this, new CzgElementEventArgs<CalculatedMeasuring>(calculatedMeasuring));
            }
            OnCalculatedMeasuringListChanged();
        }

        [field: NonSerialized]
        public event EventHandler<CzgElementEventArgs<CalculatedMeasuring>> CalculatedMeasuringRemoved;

        private void OnCalculatedMeasuringRemoved(CalculatedMeasuring calculatedMeasuring)
        {
            // The handler is copied once so that the null check and the call use the same
            // delegate. The mnemo-scheme cleanup runs only when a Removed handler is attached.
            var exposeHandler = CalculatedMeasuringRemoved;
            if (exposeHandler != null)
            {
                // Elements whose state measuring or edit-enabled measuring is the removed item
                // lose that reference. Each change is logged with a 1-based page number.
                Owner.MnemoSchemeElements.OfType<UserDynamicElement>()
                    .Where(element => element.StateMeasuring == calculatedMeasuring)
                    .Each(elem =>
                    {
                        elem.StateMeasuring = null;
                        Owner.Logger.Info(CultureInfo.CurrentCulture,
                            Resources.CzgDocumentBase_удалена_вычисляемая_величина_из_мнемосхемы, calculatedMeasuring.Name,
                            elem.ElementName, elem.PageIndex + 1);
                    });
                Owner.MnemoSchemeElements.OfType<UserDynamicElement>()
                    .Where(element => element.EditEnabledMeasuring == calculatedMeasuring)
                    .Each(elem =>
                    {
                        elem.EditEnabledMeasuring = null;
                        Owner.Logger.Info(CultureInfo.CurrentCulture,
                            Resources.CzgDocumentBase_удалена_вычисляемая_величина_из_мнемосхемы, calculatedMeasuring.Name,
                            elem.ElementName, elem.PageIndex + 1);
                    });
                exposeHandler(this, new CzgElementEventArgs<CalculatedMeasuring>(calculatedMeasuring));
            }
            SyncImosList();
            OnCalculatedMeasuringListChanged();
        }

        [field: NonSerialized]
        public event EventHandler<CzgElementEventArgs<CalculatedMeasuring>> CalculatedMeasuringMoved;

        private void OnCalculatedMeasuringMoved(CalculatedMeasuring calculatedMeasuring)
        {
            if (CalculatedMeasuringMoved != null)
            {
                CalculatedMeasuringMoved(this, new CzgElementEventArgs<CalculatedMeasuring>(calculatedMeasuring));
            }
            OnCalculatedMeasuringListChanged();
        }

        [field: NonSerialized]
        public event EventHandler<CzgElementEventArgs<CalculatedMeasuring>> CalculatedMeasuringChanged;

        /// <summary>
        /// Public so that callers can report an edited item; the call also resynchronises the IMOS
        /// rows.
        /// </summary>
        public void OnCalculatedMeasuringChanged(CalculatedMeasuring calculatedMeasuring)
        {
            if (CalculatedMeasuringChanged != null)
            {
                CalculatedMeasuringChanged(this, new CzgElementEventArgs<CalculatedMeasuring>(calculatedMeasuring));
            }
            SyncImosList();
            OnCalculatedMeasuringListChanged();
        }

        /// <summary>
        /// Drops the grammar; Grammar builds a new one on its next access if preloading is enabled.
        /// </summary>
        public void Dispose()
        {
            if (grammar != null)
                grammar.Dispose();
            grammar = null;
        }

        /// <summary>
        /// Синхронизация расчетных величин и дискретных сигналов матрицы
        /// </summary>
        public void SyncImosList()
        {
            // Does nothing without a CzgConfig2, while the config is loading, or when
            // Is4511Not5000 is false.
            var config = CzgConfig as CzgConfig2;
            if (config == null ||
                config.ConfigState == CzgConfigState.Loading || config.Is4511Not5000 == false)
                return;
            var list = config.Matrix.ImosList;
            try
            {
                // The batch is closed in finally even if a step throws. OnImosListChanged is
                // raised only after a full run.
                config.Matrix.BeginBatchChanging();
                // The first step removes rows whose calculated-measuring signal points at an item
                // that is no longer in the list.
                var deleteImos = list.Where(x =>
                    x.DiscreteSignal is CzgCalcMeasFloatSignal ds &&
                    !config.CalculatedMeasuringList.Contains(ds.Signal)).ToList();
                deleteImos.ForEach(x => config.Matrix.RemoveRow(x));
                var addedSignals = list
                    .Where(x => x.DiscreteSignal?.SignalType == CzgDiscreteSignalType.CalcMeas_Float)
                    .Select(x => ((CzgCalcMeasFloatSignal)x.DiscreteSignal).Signal).ToList();
                var addSignals = config.CalculatedMeasuringList.Where(x => !addedSignals.Contains(x)).ToList();
                // insertIndex is the Index of the first element GetListStartedByType returns for
                // CalcMeas_Float, or list.Count when it returns none. It is taken after the
                // removals.
                int insertIndex = CzgDiscreteSignal.GetListStartedByType(list, CzgDiscreteSignalType.CalcMeas_Float).FirstOrDefault()?.Index ?? list.Count;
                addSignals.ForEach(x =>
                {
                    // New rows go at insertIndex plus the item's index, so a block starting at 10
                    // and an item with index 2 give row 12.
                    var imos = config.Matrix.InsertRow(insertIndex + x.Index, false).Imos;
                    imos.Name = x.Name;
                    imos.FSAddress = string.Empty;
                    imos.DiscreteSignal = new CzgCalcMeasFloatSignal(x);
                });
                // The final pass moves every such row to insertIndex plus its item's index and
                // copies the item's name. FSAddress stays empty for these rows.
                list.Where(imos => imos.DiscreteSignal?.SignalType == CzgDiscreteSignalType.CalcMeas_Float).ToList().ForEach(
                    imos =>
                    {
                        if (imos.DiscreteSignal is CzgCalcMeasFloatSignal ds)
                        {
                            var calcMeas = config.CalculatedMeasuringList.FirstOrDefault(cm => ds.Signal == cm);
                            if (calcMeas != null)
                            {
                                if (imos.Index != calcMeas.Index + insertIndex)
                                    config.Matrix.MoveRow(imos.Index, calcMeas.Index + insertIndex);
                                imos.Name = calcMeas.Name;
                                imos.FSAddress = string.Empty;
                            }
                        }
                    });
            }
            finally
            {
                config.Matrix.EndBatchChanging();
            }
            
            config.Matrix.OnImosListChanged();
        }

        public void SyncMmsFcdaIntAddr()
        {
            // Skipped while the config is loading or when there is no MMS client.
            var config = CzgConfig as CzgConfig2;
            if (config == null || config.ConfigState == CzgConfigState.Loading ||
                config.MmsClientSettings?.MMSClient == null)
                return;

            var subElements = config.MmsClientSettings.MMSClient.Container?.GetAllSubElements<MMS_Fcda>();
            if (subElements == null)
                return;
            foreach (MMS_Fcda fcda in subElements)
            {
                // Spaces are stripped from the formula before the search. The first item whose
                // formula contains the formatted reference to the FCDA path supplies its
                // ImosGroupNumber, and an FCDA that no formula references gets an empty address.
                var cm = this.FirstOrDefault(x =>
                    x.SmartFormula.Replace(" ", String.Empty)
                        .Contains(String.Format(CultureInfo.InvariantCulture, Resources.SyncMmsFcdaIntAddr_GetMmsClientVar___0___,
                            fcda.Path))
                );

                fcda.intAddr = cm?.ImosGroupNumber ?? string.Empty;
            }
        }

        /// <summary>
        /// Attached in Add; it resynchronises the IEC 104 client group signals of the owning
        /// config.
        /// </summary>
        public void MeasuringOnOutputFormatChanged(object sender, EventArgs e)
        {
            (CzgConfig as CzgConfig2)?.SyncIec104ClientGroupSignals(false);
        }
    }
}
