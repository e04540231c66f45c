/*
 * Wraps one MMS_Fcda for editing and exposes its fields as properties whose setters check the
 * input and write it back to the wrapped object. The Path, Desc and UseInCalcMeas setters apply
 * their change as a named command through the CzgCommandManager and then refresh DSEditor's view.
 * The other setters write the field directly and then call DSEditor.Snapshot when an editor is
 * attached. Most string setters show an error and leave the field unchanged when a non-empty value
 * fails its Verify check, and they store an empty string for null. DSEditor must be assigned
 * before UseInCalcMeas, Path or Desc is set, because those setters use it directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.LogicOutputs;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CzgServices.TransactionService;
using Melrevio.CZGForms.Properties;
using static IEC61850.Types.Veryfyers;
using IEC61850TreeModel.Classes.IEC61850Project;

namespace Melrevio.CZGForms.Controls
{
    public class MMSFcdaViewModel
    {
        /// <summary>
        /// Receives the commands built by the UseInCalcMeas, Path and Desc setters so that each of
        /// those edits runs as one named CzgCommand.
        /// </summary>
        private CzgCommandManager _czgCommandManager;

        /// <summary>
        /// Owning editor, assigned after construction: it supplies the config and FCDA list, takes
        /// snapshots, and redraws after command-based edits.
        /// </summary>
        public MMSDataSetEditor DSEditor { get; set; }
        public MMS_Fcda Fcda { get; private set; }

        /// <summary>
        /// Only fcda is checked for null here; czgCommandManager is stored as given.
        /// </summary>
        public MMSFcdaViewModel(MMS_Fcda fcda, CzgCommandManager czgCommandManager)
        {
            if (fcda == null) 
                throw new ArgumentNullException("FCDA", "FCDA null reference");

            Fcda = fcda;
            _czgCommandManager = czgCommandManager;
        }

        public bool UseInCalcMeas
        {
            get { return Fcda.UseInCalcMeas; }
            set
            {
                // The lookup runs before the command is built. It finds the slow logic input whose
                // discrete signal is a CzgMmsFcdaSignal for this exact FCDA, and the object cast
                // makes that a reference comparison.
                var input = DSEditor.Config?.SlowLogicInputs?.FirstOrDefault(x =>
                    x?.Imos?.DiscreteSignal is CzgMmsFcdaSignal signal && (object)signal.MmsFcdaElement == Fcda
                );

                // The flag change and the clearing of the matched input's Imos run in one command.
                // The input is unlinked whenever one is found, for true and for false.
                _czgCommandManager.Execute(new CzgCommand(Resources.MMSClientSettingsForm_Snapshot, () =>
                {
                    Fcda.UseInCalcMeas = value;
                    if (input != null) input.Imos = null;
                }));

                DSEditor.UpdateView();
            }
        }

        /// <summary>
        /// Does nothing until DSEditor is set, so field edits made earlier change the FCDA without
        /// a snapshot.
        /// </summary>
        private void Snapshot()
        {
            if (DSEditor == null) return;
            DSEditor.Snapshot();
        }

        /// <summary>
        /// Plain stored number, not backed by the FCDA.
        /// </summary>
        public int Num { get; set; }

        public string Path
        {
            get { return Fcda.Path; }
            set
            {
                // An unchanged value returns early, so no command, warning or redraw happens. The
                // comparison uses the untrimmed value.
                if (Fcda.Path == value) return;
                // Null becomes Features.EmptyPathMmsClient; any other value is trimmed before the
                // duplicate check.
                var pathStr = value?.Trim() ?? Features.EmptyPathMmsClient;

                // проверим, что у остальных FCDA такого пути нет
                var fcdaList = DSEditor.MmsClient.GetAllMMSFcda();
                // This FCDA is removed from the list so that its own current path never counts as
                // a clash.
                fcdaList.Remove(Fcda);
                if (fcdaList.Any(x => x.Path == pathStr))
                {
                    // On a clash the user is warned, and the path is still accepted after being
                    // made unique.
                    var others = fcdaList.Select(x => x.Path).ToArray();
                    Common.Common.ShowWarning(string.Format(Melrevio.CZGLib.Properties.Resources.MmsFcdaPathError, pathStr));
                    // The suffix is appended until no other FCDA has the path. If "A" and "A" plus
                    // one suffix are both taken, the result is "A" with the suffix twice.
                    while (others.Contains(pathStr))
                        pathStr += Features.AddPrefixPathMmsClient;
                }

                _czgCommandManager.Execute(new CzgCommand(Resources.MMSClientSettingsForm_Snapshot, () =>
                {
                    // Only the final, de-duplicated path is written, inside the command.
                    Fcda.Path = pathStr;
                }));

                DSEditor.UpdateView();
            }
        }

        public string Desc
        {
            get { return Fcda.Desc; }
            set
            {
                if (Fcda.Desc == value) return;
                string ErrorMessage;
                // Null or empty skips validation. A non-empty value must pass
                // normalizedString.Verify, otherwise the error text is shown and Desc stays
                // unchanged.
                if (!string.IsNullOrEmpty(value) && !normalizedString.Verify(value, out ErrorMessage))
                    Common.Common.ShowError(ErrorMessage);
                else
                {
                    _czgCommandManager.Execute(new CzgCommand(Resources.MMSClientSettingsForm_Snapshot, () =>
                    {
                        // Null is stored as an empty string.
                        Fcda.Desc = value ?? string.Empty;
                    }));
                    DSEditor.UpdateView();
                }
            }
        }

        /// <summary>
        /// Read-only: ExtRefPath of the first MMS_FcdaExtRef sub-element, or an empty string when
        /// there is none or its path is null.
        /// </summary>
        public string ExtRef => Fcda.SubElements.OfType<MMS_FcdaExtRef>().FirstOrDefault()?.ExtRefPath ?? "";

        public string IedName
        {
            get { return Fcda.IedName; }
            set
            {
                // From here on, the setters write the field directly, without the command manager
                // and without a view refresh. Snapshot is called only after a value is accepted.
                if (Fcda.IedName == value) return;
                string ErrorMessage;
                // IED names are checked against the tIEDName rule; empty input clears the field
                // without a check.
                if (!string.IsNullOrEmpty(value) && !tIEDName.Verify(value, out ErrorMessage))
                    Common.Common.ShowError(ErrorMessage);
                else
                {
                    Fcda.IedName = value ?? string.Empty;
                    Snapshot();
                }
            }
        }

        public string ldInst
        {
            get { return Fcda.ldInst; }
            set
            {
                if (Fcda.ldInst == value) return;
                string ErrorMessage;
                // Checked with tLDInst, the same rule that srcLDinst uses further down.
                if (!string.IsNullOrEmpty(value) && !tLDInst.Verify(value, out ErrorMessage))
                    Common.Common.ShowError(ErrorMessage);
                else
                {
                    Fcda.ldInst = value ?? string.Empty;
                    Snapshot();
                }
            }
        }
        public string prefix
        {
            get { return Fcda.prefix; }
            set
            {
                if (Fcda.prefix == value) return;
                string ErrorMessage;
                if (!string.IsNullOrEmpty(value) && !tPrefix.Verify(value, out ErrorMessage))
                    Common.Common.ShowError(ErrorMessage);
                else
                {
                    Fcda.prefix = value ?? string.Empty;
                    Snapshot();
                }
            }
        }
        public string lnClass
        {
            get { return Fcda.lnClass; }
            set
            {
                if (Fcda.lnClass == value) return;
                string ErrorMessage;
                // Checked with tLNClassEnum; srcLNClass and pLN reuse the same rule.
                if (!string.IsNullOrEmpty(value) && !tLNClassEnum.Verify(value, out ErrorMessage))
                    Common.Common.ShowError(ErrorMessage);
                else
                {
                    Fcda.lnClass = value ?? string.Empty;
                    Snapshot();
                }
            }
        }
        public string lnInst
        {
            get { return Fcda.lnInst; }
            set
            {
                if (Fcda.lnInst == value) return;
                string ErrorMessage;
                if (!string.IsNullOrEmpty(value) && !tLNInst.Verify(value, out ErrorMessage))
                    Common.Common.ShowError(ErrorMessage);
                else
                {
                    Fcda.lnInst = value ?? string.Empty;
                    Snapshot();
                }
            }
        }
        public string doName
        {
            get { return Fcda.doName; }
            set
            {
                if (Fcda.doName == value) return;
                string ErrorMessage;
                if (!string.IsNullOrEmpty(value) && !tFullDOName.Verify(value, out ErrorMessage))
                    Common.Common.ShowError(ErrorMessage);
                else
                {
                    Fcda.doName = value ?? string.Empty;
                    Snapshot();
                }
            }
        }
        public string daName
        {
            get { return Fcda.daName; }
            set
            {
                if (Fcda.daName == value) return;
                string ErrorMessage;
                // Checked with tFullAttributeName, the same rule as pDA.
                if (!string.IsNullOrEmpty(value) && !tFullAttributeName.Verify(value, out ErrorMessage))
                    Common.Common.ShowError(ErrorMessage);
                else
                {
                    Fcda.daName = value ?? string.Empty;
                    Snapshot();
                }
            }
        }
        public string intAddr
        {
            get { return Fcda.intAddr; }
            set
            {
                if (Fcda.intAddr == value) return;
                string ErrorMessage;
                // Internal address accepts any value that passes normalizedString, the same check
                // as Desc and descFcda.
                if (!string.IsNullOrEmpty(value) && !normalizedString.Verify(value, out ErrorMessage))
                    Common.Common.ShowError(ErrorMessage);
                else
                {
                    Fcda.intAddr = value ?? string.Empty;
                    Snapshot();
                }
            }
        }
        public string descFcda
        {
            get { return Fcda.descFcda; }
            set
            {
                if (Fcda.descFcda == value) return;
                string ErrorMessage;
                if (!string.IsNullOrEmpty(value) && !normalizedString.Verify(value, out ErrorMessage))
                    Common.Common.ShowError(ErrorMessage);
                else
                {
                    Fcda.descFcda = value ?? string.Empty;
                    Snapshot();
                }
            }
        }
        public string serviceType
        {
            get { return Fcda.serviceType; }
            set
            {
                // serviceType has no Verify step: any value is written, with null stored as empty.
                if (Fcda.serviceType == value) return;
                Fcda.serviceType = value ?? string.Empty;
                Snapshot();
            }
        }
        public string srcLDinst
        {
            get { return Fcda.srcLDinst; }
            set
            {
                if (Fcda.srcLDinst == value) return;
                string ErrorMessage;
                // Source LD instance uses the same tLDInst check as ldInst.
                if (!string.IsNullOrEmpty(value) && !tLDInst.Verify(value, out ErrorMessage))
                    Common.Common.ShowError(ErrorMessage);
                else
                {
                    Fcda.srcLDinst = value ?? string.Empty;
                    Snapshot();
                }
            }
        }
        public string srcPrefix
        {
            get { return Fcda.srcPrefix; }
            set
            {
                if (Fcda.srcPrefix == value) return;
                string ErrorMessage;
                if (!string.IsNullOrEmpty(value) && !tPrefix.Verify(value, out ErrorMessage))
                    Common.Common.ShowError(ErrorMessage);
                else
                {
                    Fcda.srcPrefix = value ?? string.Empty;
                    Snapshot();
                }
            }
        }
        public string srcLNClass
        {
            get { return Fcda.srcLNClass; }
            set
            {
                if (Fcda.srcLNClass == value) return;
                string ErrorMessage;
                if (!string.IsNullOrEmpty(value) && !tLNClassEnum.Verify(value, out ErrorMessage))
                    Common.Common.ShowError(ErrorMessage);
                else
                {
                    Fcda.srcLNClass = value ?? string.Empty;
                    Snapshot();
                }
            }
        }
        public string srcLNinst
        {
            get { return Fcda.srcLNinst; }
            set
            {
                if (Fcda.srcLNinst == value) return;
                string ErrorMessage;
                if (!string.IsNullOrEmpty(value) && !tLNInst.Verify(value, out ErrorMessage))
                    Common.Common.ShowError(ErrorMessage);
                else
                {
                    Fcda.srcLNinst = value ?? string.Empty;
                    Snapshot();
                }
            }
        }
        public string srcCBName
        {
            get { return Fcda.srcCBName; }
            set
            {
                if (Fcda.srcCBName == value) return;
                string ErrorMessage;
                // Control block name is checked with tCBName, a rule that no other property here
                // uses.
                if (!string.IsNullOrEmpty(value) && !tCBName.Verify(value, out ErrorMessage))
                    Common.Common.ShowError(ErrorMessage);
                else
                {
                    Fcda.srcCBName = value ?? string.Empty;
                    Snapshot();
                }
            }
        }
        public string pLN
        {
            get { return Fcda.pLN; }
            set
            {
                if (Fcda.pLN == value) return;
                string ErrorMessage;
                // pLN is validated as an LN class with tLNClassEnum, like lnClass and srcLNClass.
                if (!string.IsNullOrEmpty(value) && !tLNClassEnum.Verify(value, out ErrorMessage))
                    Common.Common.ShowError(ErrorMessage);
                else
                {
                    Fcda.pLN = value ?? string.Empty;
                    Snapshot();
                }
            }
        }
        public string pDO
        {
            get { return Fcda.pDO; }
            set
            {
                if (Fcda.pDO == value) return;
                string ErrorMessage;
                // pDO is checked with tFullDOName, like doName.
                if (!string.IsNullOrEmpty(value) && !tFullDOName.Verify(value, out ErrorMessage))
                    Common.Common.ShowError(ErrorMessage);
                else
                {
                    Fcda.pDO = value ?? string.Empty;
                    Snapshot();
                }
            }
        }
        public string pDA
        {
            get { return Fcda.pDA; }
            set
            {
                if (Fcda.pDA == value) return;
                string ErrorMessage;
                if (!string.IsNullOrEmpty(value) && !tFullAttributeName.Verify(value, out ErrorMessage))
                    Common.Common.ShowError(ErrorMessage);
                else
                {
                    Fcda.pDA = value ?? string.Empty;
                    Snapshot();
                }
            }
        }
        public string pServT
        {
            get { return Fcda.pServT; }
            set
            {
                // Like serviceType, pServT skips validation and stores null as an empty string.
                if (Fcda.pServT == value) return;
                Fcda.pServT = value ?? string.Empty;
                Snapshot();
            }
        }
    }
}
