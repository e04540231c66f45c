/*
 * Publishes ADC calibration coefficients and zero offsets, held by two view models, as terminal
 * tags, and applies tag edits back to those view models. The constructor builds the view models
 * first, then the tag sets that are derived from their channels, and gathers every tag in AllTags.
 * UpdateTags copies view-model values into the tags. WriteTags reads the mode tag and the command
 * tags and drives the view models. Both run on a background task through Execute and report the
 * outcome through AdcManagerStatusChanged. While IsAdcMode is true, a one-shot timer re-arms
 * itself every second and advances the coefficient view model's TimerCounter.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Melrevio.ARMLib.ADCParamCalc;
using Melrevio.ARM;
using NLog;

namespace Melrevio.ARMLib.Terminals.TerminalE3
{
    /// <summary>
    /// Holds one mode tag and three groups of lists that pair view-model objects with their tags.
    /// Those pairs are what lets UpdateTags and WriteTags copy values in either direction without
    /// looking tags up by name.
    /// </summary>
    public class CalibrationAdcManager
    {
        /// <summary>
        /// Both view models are created with isAutotest set to true in the constructor. They are
        /// read-only afterwards, so the tags built from their channel lists stay valid for the life
        /// of the manager.
        /// </summary>
        public readonly CoeffsViewModel CoeffsViewModel;
        public readonly ZeroOffsetsViewModel ZeroOffsetsViewModel;

        /// <summary>
        /// Logs under the shared "Melrevio.ARM" logger name, not this class's name.
        /// </summary>
        private readonly Logger _log = LogManager.GetLogger("Melrevio.ARM");
        /// <summary>
        /// Created lazily the first time IsAdcMode becomes true. It is always scheduled as one-shot
        /// (period Timeout.Infinite) and is re-armed by OnTimer, so ticks never overlap.
        /// </summary>
        private Timer timerResetCalibration;

        #region Tags
        private TermTagInfo<Object> ZeroOffsetsCmdTag;
        private TermTagInfo<Object> CoeffsSelectedBlockTag;
        private TermTagInfo<Object> CoeffsSelectedDiapasonTag;
        private TermTagInfo<Object> CoeffsViewModeTag;
        private TermTagInfo<Object> CoeffsAutoModeTag;
        private TermTagInfo<Object> CoeffsCalibrateTag;
        private TermTagInfo<Object> CoeffsCmdTag;
        private TermTagInfo<Object> ADCModeTag;

        /// <summary>
        /// Filled by CreateZeroOffsetsTags, with one entry per zero-offset channel.
        /// </summary>
        private List<ZeroOFfsetsChannelSelectTag> ZeroOffsetsChannelSelectTags = new List<ZeroOFfsetsChannelSelectTag>();
        /// <summary>
        /// Has one entry per enabled rough or precise diapason of each zero-offset channel. It is
        /// filled in channel order, then in diapason order from 0 to 5.
        /// </summary>
        private List<ZeroOFfsetsDiapasonOffsetTag> ZeroOffsetsDiapasonOffsetTags = new List<ZeroOFfsetsDiapasonOffsetTag>();
        /// <summary>
        /// Filled by CreateCalibrationCoefficientsTags, grouped by diapason and then by channel,
        /// with a rough entry placed before the precise entry of the same channel.
        /// </summary>
        private List<CoefficientDiapasonValueAndFixingTag> CoeffsValuesAndFixings = new List<CoefficientDiapasonValueAndFixingTag>();
        /// <summary>
        /// Holds the tags in a fixed order: the mode tag, the five coefficient control tags, and
        /// the coefficient command. Then come the Set, Fix and Coeff tags of each coefficient
        /// entry, the zero-offset command, every channel select tag, and every offset tag.
        /// </summary>
        public readonly List<TermTagInfo<Object>> AllTags = new List<TermTagInfo<Object>>();
        #endregion Tags

        /// <summary>
        /// A public delegate field that may be null. It is invoked from the thread-pool task
        /// started by Execute, not from the caller's thread.
        /// </summary>
        public AdcManagerStatusChanged AdcManagerStatusChanged;

        /// <summary>
        /// Setting the property only starts or stops the reset timer. It does not acquire or
        /// release the view-model buffer, so callers pair it with ReadBuffer or ReleaseBuffer
        /// themselves.
        /// </summary>
        public bool IsAdcMode
        {
            get
            {
                return _adcMode;
            }
            set
            {
                _adcMode = value;
                try
                {
                    // Entering ADC mode schedules the first tick 1000 ms ahead. Setting true again
                    // while already true pushes that tick back by another second.
                    if (_adcMode)
                    {
                        if (timerResetCalibration == null)
                            timerResetCalibration = new Timer(OnTimer, null, 1 * 1000, Timeout.Infinite);
                        else
                            timerResetCalibration.Change(1 * 1000, Timeout.Infinite);
                    }
                    else
                    {
                        // Leaving ADC mode parks the timer without disposing it, so a later switch
                        // back on reuses the same instance through Change.
                        if (timerResetCalibration != null)
                            timerResetCalibration.Change(Timeout.Infinite, Timeout.Infinite);
                    }
                }
                catch (Exception ex)
                {
                    // Timer.Change throws ObjectDisposedException once Dispose has run. That
                    // exception, and any other one, is only logged at Info level, so setting the
                    // property never throws.
                    _log.Info(ex.Message);
                }
            }
        }

        private bool _adcMode = false;

        /// <summary>
        /// The view models must exist before the Create methods run, because those methods read
        /// SensorBlocks, Channels, WeHaveRough and the diapason arrays. AllTags is filled only
        /// after both Create methods have populated the pairing lists.
        /// </summary>
        public CalibrationAdcManager(Terminal terminal)
        {

            // Tag name "ADCParameters.[ADCMod]". It is declared Int16 but holds a boxed int. Its
            // bounds come from AdcMode: None means off, CoeffsAdc selects coefficient editing, and
            // ZeroOffsets selects zero-offset editing. WriteTags branches on this value.
            ADCModeTag = new TermTagInfo<object>(string.Format("{0}.[{1}]", "ADCParameters", "ADCMod"), 0, (int)0)
            {
                Category = 0, Date = DateTime.Now, MeasureUnit = string.Empty, Range = string.Format("Режим снятия параметров АЦП: {0} - выключен., {1} - Коэффициенты АЦП, {2} - Смещения нуля", (int)AdcMode.None, (int)AdcMode.CoeffsAdc, (int)AdcMode.ZeroOffsets), TagType = (int)CZGLib.LZG.Tags.LZGTagTypeEnum.Int16, IsReadOnly = false, Minimum = (int)AdcMode.None, Maximum = (int)AdcMode.ZeroOffsets
            };

            CoeffsViewModel = new CoeffsViewModel(terminal, isAutotest: true);
            CreateCalibrationCoefficientsTags();

            ZeroOffsetsViewModel = new ZeroOffsetsViewModel(terminal, isAutotest: true);
            CreateZeroOffsetsTags();

            AllTags.Clear();
            AllTags.Add(ADCModeTag);

            AllTags.Add(CoeffsCalibrateTag);
            AllTags.Add(CoeffsSelectedBlockTag);
            AllTags.Add(CoeffsSelectedDiapasonTag);
            AllTags.Add(CoeffsViewModeTag);
            AllTags.Add(CoeffsAutoModeTag);
            AllTags.Add(CoeffsCmdTag);

            foreach (CoefficientDiapasonValueAndFixingTag coefficientDiapasonValueAndFixingTag in CoeffsValuesAndFixings)
            {
                AllTags.Add(coefficientDiapasonValueAndFixingTag.SetDescriptionTag);
                AllTags.Add(coefficientDiapasonValueAndFixingTag.FixingTag);
                AllTags.Add(coefficientDiapasonValueAndFixingTag.CoeffTag);
            }



            AllTags.Add(ZeroOffsetsCmdTag);

            foreach (ZeroOFfsetsChannelSelectTag zeroOFfsetsChannelSelectTag in ZeroOffsetsChannelSelectTags)
                AllTags.Add(zeroOFfsetsChannelSelectTag.SelectTag);
            foreach (ZeroOFfsetsDiapasonOffsetTag zeroOFfsetsDiapasonOffsetTag in ZeroOffsetsDiapasonOffsetTags)
                AllTags.Add(zeroOFfsetsDiapasonOffsetTag.OffsetTag);
        }

        /// <summary>
        /// Runs on a thread-pool thread. The post-increment compares the old value, so if the
        /// counter starts at 0, the first ResetTimer call happens on the 32nd tick, when the old
        /// value is 31.
        /// </summary>
        private void OnTimer(object state)
        {
            if (CoeffsViewModel.TimerCounter++ > 30)
                CoeffsViewModel.ResetTimer();
            try
            {
                // Re-arming here instead of using a periodic timer means the next tick is
                // scheduled only after this one finishes.
                timerResetCalibration.Change(1 * 1000, Timeout.Infinite);
            }
            catch (Exception ex) { _log.Info(ex.Message); }
        }

        private void OnAdcManagerStatusChanged(AdcManagerStatusCode state)
        {
            if (AdcManagerStatusChanged != null)
                AdcManagerStatusChanged(state);
        }

        /// <summary>
        /// Fire-and-forget: the method returns at once, and two calls can run concurrently with no
        /// ordering between them. Only ApplicationException reaches actionOnError. Any other
        /// exception faults the task, which nothing observes, so no status is reported for it.
        /// </summary>
        public static void Execute(Action action, Action actionOnError = null)
        {
            Task.Factory.StartNew(() =>
                {
                    try
                    {
                        action();
                    }
                    catch (ApplicationException)
                    {
                        if (actionOnError != null)
                            actionOnError();
                    }
                });
        }

        /// <summary>
        /// Both buffers are read before any tag is written, so a read failure
        /// (ApplicationException) leaves every tag unchanged and reports TagsReadError.
        /// </summary>
        public void UpdateTags()
        {
            Execute(() =>
                {
                    CoeffsViewModel.ReadBuffer();
                    ZeroOffsetsViewModel.ReadBuffer();

                    UpdateCoefficientsTag();
                    UpdateZeroOffsetsTags();
                    OnAdcManagerStatusChanged(AdcManagerStatusCode.TagsReaded);
                }, () =>
                {
                    OnAdcManagerStatusChanged(AdcManagerStatusCode.TagsReadError);
                });
        }

        /// <summary>
        /// Each tag is saved right after its value is set. An exception partway through leaves the
        /// earlier tags already saved.
        /// </summary>
        private void UpdateZeroOffsetsTags()
        {
            foreach (ZeroOFfsetsChannelSelectTag zeroOFfsetsChannelSelectTag in ZeroOffsetsChannelSelectTags)
            {
                zeroOFfsetsChannelSelectTag.SelectTag.Value = zeroOFfsetsChannelSelectTag.Channel.IsSelected;
                zeroOFfsetsChannelSelectTag.SelectTag.Save();
            }

            foreach (ZeroOFfsetsDiapasonOffsetTag zeroOFfsetsDiapasonOffsetTag in ZeroOffsetsDiapasonOffsetTags)
            {
                zeroOFfsetsDiapasonOffsetTag.OffsetTag.Value = zeroOFfsetsDiapasonOffsetTag.Diapason.OffsetInt;
                zeroOFfsetsDiapasonOffsetTag.OffsetTag.Save();
            }
        }

        /// <summary>
        /// SetDescriptionTag is not touched here. It keeps the GetCurrent value it was given when
        /// it was created.
        /// </summary>
        private void UpdateCoefficientsTag()
        {
            CoeffsCalibrateTag.Value = CoeffsViewModel.Calibration;
            CoeffsCalibrateTag.Save();

            CoeffsSelectedBlockTag.Value = CoeffsViewModel.SelectedBlock;
            CoeffsSelectedBlockTag.Save();

            CoeffsSelectedDiapasonTag.Value = CoeffsViewModel.SelectedDiapason;
            CoeffsSelectedDiapasonTag.Save();

            CoeffsViewModeTag.Value = CoeffsViewModel.View;
            CoeffsViewModeTag.Save();

            CoeffsAutoModeTag.Value = CoeffsViewModel.Auto;
            CoeffsAutoModeTag.Save();

            foreach (CoefficientDiapasonValueAndFixingTag coefficientDiapasonValueAndFixingTag in CoeffsValuesAndFixings)
            {
                // CoeffTag receives the numeric CoeffDouble. WriteCoefficientCoeffsAndFixings
                // instead writes back through the string Coeff property.
                coefficientDiapasonValueAndFixingTag.CoeffTag.Value = coefficientDiapasonValueAndFixingTag.Diapason.CoeffDouble;
                coefficientDiapasonValueAndFixingTag.CoeffTag.Save();

                coefficientDiapasonValueAndFixingTag.FixingTag.Value = coefficientDiapasonValueAndFixingTag.Diapason.Fix;
                coefficientDiapasonValueAndFixingTag.FixingTag.Save();
            }
        }

        /// <summary>
        /// Flow: mode None leaves ADC mode, and any other mode first enters ADC mode if needed,
        /// then applies the tags for that mode. Entering ADC mode needs a successful ReadBuffer
        /// with IsAccess true; otherwise AdcServiceBusy is reported and no tag is applied.
        /// </summary>
        public void WriteTags()
        {
            Execute(() =>
                {
                    // Unboxing Value to AdcMode needs a boxed value of the enum's underlying type.
                    // A value of another type throws InvalidCastException, which Execute does not
                    // route to the error callback.
                    if ((AdcMode)ADCModeTag.Value == AdcMode.None)
                    {
                        // The buffer is released only if ADC mode was actually entered, so
                        // repeated None writes do not release it twice.
                        if (IsAdcMode)
                            CoeffsViewModel.ReleaseBuffer();
                        IsAdcMode = false;

                        OnAdcManagerStatusChanged(AdcManagerStatusCode.TagsWrited);
                        return;
                    }


                    if (!IsAdcMode)
                    {
                        // This inner catch handles a failed ReadBuffer locally. It releases the
                        // buffer and reports TagsWriteError itself, so the outer error callback is
                        // not called as well.
                        try
                        {
                            CoeffsViewModel.ReadBuffer();
                            if (CoeffsViewModel.IsAccess)
                                IsAdcMode = true;
                            else
                            {
                                OnAdcManagerStatusChanged(AdcManagerStatusCode.AdcServiceBusy);
                                return;
                            }
                        }
                        catch (ApplicationException)
                        {
                            CoeffsViewModel.ReleaseBuffer();
                            OnAdcManagerStatusChanged(AdcManagerStatusCode.TagsWriteError);
                            return;
                        }
                    }

                    if ((AdcMode)ADCModeTag.Value == AdcMode.CoeffsAdc)
                    {
                        // These casts unbox, so each control tag's Value must hold exactly a bool
                        // or an int, as they were created in CreateCalibrationCoefficientsTags.
                        if ((bool)CoeffsCalibrateTag.Value)
                        {
                            // Each view-model setter runs only when the tag differs from the
                            // current value. Writing the same tags again therefore leaves the view
                            // model untouched.
                            if (!CoeffsViewModel.Calibration)
                                CoeffsViewModel.StartCalibration();
                            if (CoeffsViewModel.SelectedBlock != (int)CoeffsSelectedBlockTag.Value)
                                CoeffsViewModel.SelectedBlock = (int)CoeffsSelectedBlockTag.Value;
                            if (CoeffsViewModel.SelectedDiapason != (int)CoeffsSelectedDiapasonTag.Value)
                                CoeffsViewModel.SelectedDiapason = (int)CoeffsSelectedDiapasonTag.Value;
                            if ((bool)CoeffsViewModeTag.Value != CoeffsViewModel.View)
                                CoeffsViewModel.View = (bool)CoeffsViewModeTag.Value;
                            if ((bool)CoeffsAutoModeTag.Value != CoeffsViewModel.Auto)
                                CoeffsViewModel.Auto = (bool)CoeffsAutoModeTag.Value;
                        }
                        else if (CoeffsViewModel.Calibration)
                        {
                            CoeffsViewModel.StopCalibration();
                        }

                        // The command tag is never reset here, so the command it holds is carried
                        // out again on every WriteTags call in CoeffsAdc mode. None matches no
                        // branch and only reports TagsWrited.
                        if ((CoefficientsAdcCmd)CoeffsCmdTag.Value == CoefficientsAdcCmd.Undo)
                        {
                            CoeffsViewModel.Undo();
                        }
                        else if ((CoefficientsAdcCmd)CoeffsCmdTag.Value == CoefficientsAdcCmd.WriteTobuffer)
                        {
                            WriteCoefficientCoeffsAndFixings();
                        }
                        else if ((CoefficientsAdcCmd)CoeffsCmdTag.Value == CoefficientsAdcCmd.Write)
                        {
                            // Write first copies the tag values into the diapasons, exactly as
                            // WriteTobuffer does, and then calls CoeffsViewModel.Write.
                            WriteCoefficientCoeffsAndFixings();
                            CoeffsViewModel.Write();
                        }
                        OnAdcManagerStatusChanged(AdcManagerStatusCode.TagsWrited);
                    }
                    else if ((AdcMode)ADCModeTag.Value == AdcMode.ZeroOffsets)
                    {
                        // Any coefficient calibration in progress is stopped before offsets are
                        // handled. WriteZeroOffsetsParameters raises TagsWrited itself.
                        if (CoeffsViewModel.Calibration)
                            CoeffsViewModel.StopCalibration();
                        WriteZeroOffsetsParameters();
                    }
                },
                () => OnAdcManagerStatusChanged(AdcManagerStatusCode.TagsWriteError));
        }

        /// <summary>
        /// Pushes each coefficient entry's Fix and Coeff tag values into its diapason. Each
        /// assignment happens only when the value differs.
        /// </summary>
        private void WriteCoefficientCoeffsAndFixings()
        {
            foreach (CoefficientDiapasonValueAndFixingTag coefficientDiapasonValueAndFixingTag in CoeffsValuesAndFixings)
            {
                if (coefficientDiapasonValueAndFixingTag.Diapason.Fix != (bool)coefficientDiapasonValueAndFixingTag.FixingTag.Value)
                    coefficientDiapasonValueAndFixingTag.Diapason.Fix = (bool)coefficientDiapasonValueAndFixingTag.FixingTag.Value;
                // The comparison uses the tag formatted with F4, but the stored value uses plain
                // ToString. For example, a tag value of 1.5 is compared as "1.5000". A stored
                // "1.5000" is left alone, while a stored "1.5" differs and is overwritten with
                // "1.5". Both formats follow the current culture's decimal separator.
                if (coefficientDiapasonValueAndFixingTag.Diapason.Coeff != ((double)coefficientDiapasonValueAndFixingTag.CoeffTag.Value).ToString("F4"))
                    coefficientDiapasonValueAndFixingTag.Diapason.Coeff = ((double)coefficientDiapasonValueAndFixingTag.CoeffTag.Value).ToString();
            }
        }

        /// <summary>
        /// Runs at most one zero-offset command and then always reports TagsWrited, even for None.
        /// </summary>
        private void WriteZeroOffsetsParameters()
        {
            if ((ZeroOffsetCmd)ZeroOffsetsCmdTag.Value == ZeroOffsetCmd.Calculate)
            {
                // Channel selection is copied from the tags only for Calculate, just before Calc
                // runs. The other commands leave IsSelected unchanged.
                foreach (ZeroOFfsetsChannelSelectTag zeroOFfsetsChannelSelectTag in ZeroOffsetsChannelSelectTags)
                    zeroOFfsetsChannelSelectTag.Channel.IsSelected = (bool)zeroOFfsetsChannelSelectTag.SelectTag.Value;
                ZeroOffsetsViewModel.Calc();
            }
            else if ((ZeroOffsetCmd)ZeroOffsetsCmdTag.Value == ZeroOffsetCmd.Undo)
            {
                ZeroOffsetsViewModel.Undo();
            }
            else if ((ZeroOffsetCmd)ZeroOffsetsCmdTag.Value == ZeroOffsetCmd.WriteTobuffer)
            {
                // WriteTobuffer and Write both copy every offset tag into its diapason first. They
                // differ only in the view-model call that follows.
                WriteZeroOffsetstCoefficients();
                ZeroOffsetsViewModel.WriteCoefficients();
            }
            else if ((ZeroOffsetCmd)ZeroOffsetsCmdTag.Value == ZeroOffsetCmd.Write)
            {
                WriteZeroOffsetstCoefficients();
                ZeroOffsetsViewModel.Write();
            }

            OnAdcManagerStatusChanged(AdcManagerStatusCode.TagsWrited);
        }

        private void WriteZeroOffsetstCoefficients()
        {
            // The (int) unbox matches the int value the offset tags are created with. Each
            // diapason's OffsetInt is overwritten whether or not it changed.
            foreach (ZeroOFfsetsDiapasonOffsetTag zeroOFfsetsDiapasonOffsetTag in ZeroOffsetsDiapasonOffsetTags)
                zeroOFfsetsDiapasonOffsetTag.Diapason.OffsetInt = (int)zeroOFfsetsDiapasonOffsetTag.OffsetTag.Value;
        }

        /// <summary>
        /// Builds the control tags and the per-diapason coefficient tags. It clears
        /// CoeffsValuesAndFixings first, so a second call does not duplicate entries. It does not
        /// clear AllTags, which only the constructor fills.
        /// </summary>
        private void CreateCalibrationCoefficientsTags()
        {
            CoeffsValuesAndFixings.Clear();
            // The range is 0 to SensorBlocks.Count - 1. With three sensor blocks that gives "0 -
            // 2" and a Maximum of 2.
            CoeffsSelectedBlockTag = new TermTagInfo<object>(string.Format("{0}.{1}.{2}.[{3}]", "ADCParameters", "ADCCoefficients", "CalibrationModeParameters", "SelectedBlock"), 0, (int)0)
            {
                Category = 0,
                Date = DateTime.Now,
                MeasureUnit = string.Empty,
                Range = string.Format("0 - {0}", CoeffsViewModel.SensorBlocks.Count - 1),
                TagType = (int)CZGLib.LZG.Tags.LZGTagTypeEnum.Int16,
                IsReadOnly = false,
                Minimum = 0,
                Maximum = CoeffsViewModel.SensorBlocks.Count - 1
            };

            // The upper bound of 5 matches the six diapasons (0 to 5) walked by the loop below.
            CoeffsSelectedDiapasonTag = new TermTagInfo<object>(string.Format("{0}.{1}.{2}.[{3}]", "ADCParameters", "ADCCoefficients", "CalibrationModeParameters", "SelectedDiapason"), 0, (int)0)
            {
                Category = 0,
                Date = DateTime.Now,
                MeasureUnit = string.Empty,
                Range = string.Format("0 - {0}", 5),
                TagType = (int)CZGLib.LZG.Tags.LZGTagTypeEnum.Int16,
                IsReadOnly = false,
                Minimum = 0,
                Maximum = 5
            };

            CoeffsViewModeTag = new TermTagInfo<object>(string.Format("{0}.{1}.{2}.[{3}]", "ADCParameters", "ADCCoefficients", "CalibrationModeParameters", "ViewMode"), 0, (bool)false)
            {
                Category = 0,
                Date = DateTime.Now,
                MeasureUnit = string.Empty,
                Range = "True or False",
                TagType = (int)CZGLib.LZG.Tags.LZGTagTypeEnum.Bool,
                IsReadOnly = false
            };

            CoeffsAutoModeTag = new TermTagInfo<object>(string.Format("{0}.{1}.{2}.[{3}]", "ADCParameters", "ADCCoefficients", "CalibrationModeParameters", "AutoMode"), 0, (bool)false)
            {
                Category = 0,
                Date = DateTime.Now,
                MeasureUnit = string.Empty,
                Range = "True or False",
                TagType = (int)CZGLib.LZG.Tags.LZGTagTypeEnum.Bool,
                IsReadOnly = false
            };

            CoeffsCalibrateTag = new TermTagInfo<object>(string.Format("{0}.{1}.[{2}]", "ADCParameters", "ADCCoefficients", "CalibrationMode"), 0, (bool)false)
            {
                Category = 0,
                Date = DateTime.Now,
                MeasureUnit = string.Empty,
                Range = "True or False",
                TagType = (int)CZGLib.LZG.Tags.LZGTagTypeEnum.Bool,
                IsReadOnly = false
            };

            // Its bounds span CoefficientsAdcCmd from None to Write. The Range text lists the four
            // commands in enum order.
            CoeffsCmdTag = new TermTagInfo<object>(string.Format("{0}.{1}.[{2}]", "ADCParameters", "ADCCoefficients", "Command"), 0, (int)0)
            {
                Category = 0,
                Date = DateTime.Now,
                MeasureUnit = string.Empty,
                Range = string.Format("{0} - нет, {1} - Вернуть предыдущие значения, {2} - Записать значения, {3} - Применить значения", (int)CoefficientsAdcCmd.None, (int)CoefficientsAdcCmd.Undo, (int)CoefficientsAdcCmd.WriteTobuffer, (int)CoefficientsAdcCmd.Write),
                TagType = (int)CZGLib.LZG.Tags.LZGTagTypeEnum.Int16,
                IsReadOnly = false,
                Minimum = (int)CoefficientsAdcCmd.None,
                Maximum = (int)CoefficientsAdcCmd.Write
            };

            // The diapason index is the outer loop, so entries are grouped by diapason. DiapasonsR
            // and DiapasonsP are indexed from 0 to 5, so each channel needs at least six of each.
            for (int diapason = 0; diapason < 6; diapason++)
            {
                foreach (ADCCoeffChannelViewModel adcCoeffChannelViewModel in CoeffsViewModel.Channels)
                {
                    // A rough tag set is built only when the view model reports rough diapasons
                    // and this rough diapason is enabled. Precise sets depend only on their own
                    // Enabled flag.
                    if (CoeffsViewModel.WeHaveRough)
                    {

                        if (adcCoeffChannelViewModel.DiapasonsR[diapason].Enabled)
                        {
                            // Dots in Block and Name are replaced with underscores so they do not
                            // add levels to the dotted tag path. For example, block "B.1", channel
                            // "U.a" and diapason 2 give
                            // "ADCParameters.ADCCoefficients.B_1.[Diapason_2].[U_a].Rough".
                            TermTagInfo<object> coeffTag = new TermTagInfo<object>(
                                string.Format("{0}.{1}.{2}.[{3}].[{4}].{5}",
                                    "ADCParameters", "ADCCoefficients",
                                    adcCoeffChannelViewModel.Block.Replace(".", "_"),
                                    string.Format("Diapason_{0}", diapason),
                                    adcCoeffChannelViewModel.Name.Replace(".", "_"),
                                    "Rough"),
                                    0, (double)0)
                                {
                                    Category = 0,
                                    Date = DateTime.Now,
                                    MeasureUnit = string.Empty,
                                    Range = string.Format("{0}..{1}", adcCoeffChannelViewModel.DiapasonsR[diapason].MinADCCoeff, adcCoeffChannelViewModel.DiapasonsR[diapason].MaxADCCoeff),
                                    TagType = (int)CZGLib.LZG.Tags.LZGTagTypeEnum.Double,
                                    IsReadOnly = false,
                                    Minimum = adcCoeffChannelViewModel.DiapasonsR[diapason].MinADCCoeff,
                                    Maximum = adcCoeffChannelViewModel.DiapasonsR[diapason].MaxADCCoeff,
                                };

                            TermTagInfo<object> fixTag = new TermTagInfo<object>(
                                string.Format("{0}.{1}.{2}.[{3}].[{4}].{5}",
                                    "ADCParameters", "ADCCoefficients",
                                    adcCoeffChannelViewModel.Block.Replace(".", "_"),
                                    string.Format("Diapason_{0}", diapason),
                                    adcCoeffChannelViewModel.Name.Replace(".", "_"),
                                    "RoughFix"),
                                    0, (bool)false)
                                {
                                    Category = 0,
                                    Date = DateTime.Now,
                                    MeasureUnit = string.Empty,
                                    Range = "True or False",
                                    TagType = (int)CZGLib.LZG.Tags.LZGTagTypeEnum.Bool,
                                    IsReadOnly = false,
                                };

                            // A read-only string tag whose value is taken once from
                            // GetCurrent(diapason) when the tag is created.
                            TermTagInfo<object> setDescriptionTag = new TermTagInfo<object>(
                                string.Format("{0}.{1}.{2}.[{3}].[{4}].{5}",
                                    "ADCParameters", "ADCCoefficients",
                                    adcCoeffChannelViewModel.Block.Replace(".", "_"),
                                    string.Format("Diapason_{0}", diapason),
                                    adcCoeffChannelViewModel.Name.Replace(".", "_"),
                                    "Set"),
                                    0, adcCoeffChannelViewModel.GetCurrent(diapason))
                                {
                                    Category = 0,
                                    Date = DateTime.Now,
                                    MeasureUnit = string.Empty,
                                    Range = "",
                                    TagType = (int)CZGLib.LZG.Tags.LZGTagTypeEnum.Str,
                                    IsReadOnly = true
                                };
                            // Each pair keeps a reference to the diapason object, which
                            // UpdateCoefficientsTag and WriteCoefficientCoeffsAndFixings read and
                            // write directly.
                            CoeffsValuesAndFixings.Add(new CoefficientDiapasonValueAndFixingTag(adcCoeffChannelViewModel.DiapasonsR[diapason], coeffTag, fixTag, setDescriptionTag));
                        }
                    }
                    // Precise entries are added after the rough entry of the same channel and
                    // diapason, if one exists.
                    if (adcCoeffChannelViewModel.DiapasonsP[diapason].Enabled)
                    {
                        TermTagInfo<object> coeffTag = new TermTagInfo<object>(
                            string.Format("{0}.{1}.{2}.[{3}].[{4}].{5}",
                                "ADCParameters", "ADCCoefficients",
                                adcCoeffChannelViewModel.Block.Replace(".", "_"),
                                string.Format("Diapason_{0}", diapason),
                                    adcCoeffChannelViewModel.Name.Replace(".", "_"),
                                    "Precise"),
                                    0, (double)0)
                            {
                                Category = 0,
                                Date = DateTime.Now,
                                MeasureUnit = string.Empty,
                                Range = string.Format("{0}..{1}", adcCoeffChannelViewModel.DiapasonsP[diapason].MinADCCoeff, adcCoeffChannelViewModel.DiapasonsP[diapason].MaxADCCoeff),
                                TagType = (int)CZGLib.LZG.Tags.LZGTagTypeEnum.Double,
                                IsReadOnly = false,
                                Minimum = adcCoeffChannelViewModel.DiapasonsP[diapason].MinADCCoeff,
                                Maximum = adcCoeffChannelViewModel.DiapasonsP[diapason].MaxADCCoeff,
                            };

                        TermTagInfo<object> fixTag = new TermTagInfo<object>(
                            string.Format("{0}.{1}.{2}.[{3}].[{4}].{5}",
                                "ADCParameters", "ADCCoefficients",
                                adcCoeffChannelViewModel.Block.Replace(".", "_"),
                                string.Format("Diapason_{0}", diapason),
                                adcCoeffChannelViewModel.Name.Replace(".", "_"),
                                    "PreciseFix"),
                                    0, (bool)false)
                            {
                                Category = 0,
                                Date = DateTime.Now,
                                MeasureUnit = string.Empty,
                                Range = "True or False",
                                TagType = (int)CZGLib.LZG.Tags.LZGTagTypeEnum.Bool,
                                IsReadOnly = false,
                            };

                        TermTagInfo<object> setDescriptionTag = new TermTagInfo<object>(
                            string.Format("{0}.{1}.{2}.[{3}].[{4}].{5}",
                                "ADCParameters", "ADCCoefficients",
                                adcCoeffChannelViewModel.Block.Replace(".", "_"),
                                string.Format("Diapason_{0}", diapason),
                                adcCoeffChannelViewModel.Name.Replace(".", "_"),
                                    "Set"),
                                    0, adcCoeffChannelViewModel.GetCurrent(diapason))
                            {
                                Category = 0,
                                Date = DateTime.Now,
                                MeasureUnit = string.Empty,
                                Range = "",
                                TagType = (int)CZGLib.LZG.Tags.LZGTagTypeEnum.Str,
                                IsReadOnly = true
                            };
                        CoeffsValuesAndFixings.Add(new CoefficientDiapasonValueAndFixingTag(adcCoeffChannelViewModel.DiapasonsP[diapason], coeffTag, fixTag, setDescriptionTag));
                    }
                }
            }
        }

        /// <summary>
        /// Builds the zero-offset command tag, one select tag per channel, and one offset tag per
        /// enabled diapason. Both lists are cleared first, so a repeated call does not duplicate
        /// entries.
        /// </summary>
        private void CreateZeroOffsetsTags()
        {
            ZeroOffsetsChannelSelectTags.Clear();
            ZeroOffsetsDiapasonOffsetTags.Clear();

            // Its bounds span ZeroOffsetCmd from None to Write: None, Calculate, Undo,
            // WriteTobuffer and Write, in the order shown in the Range text.
            ZeroOffsetsCmdTag = new TermTagInfo<object>(string.Format("{0}.{1}.[{2}]", "ADCParameters", "ZeroOffsets", "Command"), 0, (int)0)
            {
                Category = 0,
                Date = DateTime.Now,
                MeasureUnit = string.Empty,
                Range = string.Format("{0} - нет, {1} - Вычислить смещения нуля, {2} - Вернуть предыдущие значения, {3} - Записать значения, {4} - Применить значения", (int)ZeroOffsetCmd.None, (int)ZeroOffsetCmd.Calculate, (int)ZeroOffsetCmd.Undo, (int)ZeroOffsetCmd.WriteTobuffer, (int)ZeroOffsetCmd.Write),
                TagType = (int)CZGLib.LZG.Tags.LZGTagTypeEnum.Int16,
                IsReadOnly = false,
                Minimum = (int)ZeroOffsetCmd.None,
                Maximum = (int)ZeroOffsetCmd.Write
            };

            foreach (ADCZeroOffsetChannelViewModel adcZeroOffsetChannelViewModel in ZeroOffsetsViewModel.Channels)
            {
                // The select tag starts as true. UpdateZeroOffsetsTags later overwrites it with
                // the channel's IsSelected.
                TermTagInfo<object> zeroOffsetSelectTag = new TermTagInfo<object>(string.Format("{0}.{1}.{2}.[{3}].[{4}]", "ADCParameters", "ZeroOffsets",
                                                                                adcZeroOffsetChannelViewModel.Block.Replace(".", "_"),
                                                                                adcZeroOffsetChannelViewModel.Name.Replace(".", "_"),
                                                                                "Select"),
                                                                                0, (bool)true)
                {
                    Category = 0,
                    Date = DateTime.Now,
                    MeasureUnit = string.Empty,
                    Range = "True of False",
                    TagType = (int)CZGLib.LZG.Tags.LZGTagTypeEnum.Bool,
                    IsReadOnly = false,
                };
                ZeroOffsetsChannelSelectTags.Add(new ZeroOFfsetsChannelSelectTag(adcZeroOffsetChannelViewModel, zeroOffsetSelectTag));

                for (int diapason = 0; diapason < 6; diapason++)
                {
                    // As with the coefficients, rough offsets exist only when WeHaveRough is true
                    // and the rough diapason is enabled.
                    if (ZeroOffsetsViewModel.WeHaveRough && adcZeroOffsetChannelViewModel.OffsetR[diapason].Enabled)
                    {
                        TermTagInfo<object> zeroOffsetTag = new TermTagInfo<object>(string.Format("{0}.{1}.{2}.[{3}].[{4}]", "ADCParameters", "ZeroOffsets",
                                adcZeroOffsetChannelViewModel.Block.Replace(".", "_"),
                                adcZeroOffsetChannelViewModel.Name.Replace(".", "_"),
                                string.Format("D{0}_Rough", diapason)),
                                    0, (int)0)
                            {
                                Category = 0,
                                Date = DateTime.Now,
                                MeasureUnit = string.Empty,
                                Range = string.Format("-{0}..{0}", Math.Abs(adcZeroOffsetChannelViewModel.MaxOffset)),
                                TagType = (int)CZGLib.LZG.Tags.LZGTagTypeEnum.Int16,
                                IsReadOnly = false,
                                Minimum = -Math.Abs(adcZeroOffsetChannelViewModel.MaxOffset),
                                Maximum = Math.Abs(adcZeroOffsetChannelViewModel.MaxOffset)
                            };
                        ZeroOffsetsDiapasonOffsetTags.Add(new ZeroOFfsetsDiapasonOffsetTag(adcZeroOffsetChannelViewModel.OffsetR[diapason], zeroOffsetTag));
                    }
                    if (adcZeroOffsetChannelViewModel.OffsetP[diapason].Enabled)
                    {
                        // Precise names depend on whether rough offsets exist. For diapason 3 the
                        // last segment is "D3 Precise" when WeHaveRough is true and plain "D3"
                        // when it is false.
                        TermTagInfo<object> zeroOffsetTag = new TermTagInfo<object>(string.Format("{0}.{1}.{2}.[{3}].[{4}]", "ADCParameters", "ZeroOffsets",
                            adcZeroOffsetChannelViewModel.Block.Replace(".", "_"),
                            adcZeroOffsetChannelViewModel.Name.Replace(".", "_"),
                            ZeroOffsetsViewModel.WeHaveRough ? string.Format("D{0} Precise", diapason) : string.Format("D{0}", diapason)),
                                0, (int)0)
                        {
                            Category = 0,
                            Date = DateTime.Now,
                            MeasureUnit = string.Empty,
                            Range = string.Format("-{0}..{0}", Math.Abs(adcZeroOffsetChannelViewModel.MaxOffset)),
                            TagType = (int)CZGLib.LZG.Tags.LZGTagTypeEnum.Int16,
                            IsReadOnly = false,
                            Minimum = -Math.Abs(adcZeroOffsetChannelViewModel.MaxOffset),
                            Maximum = Math.Abs(adcZeroOffsetChannelViewModel.MaxOffset)
                        };
                        ZeroOffsetsDiapasonOffsetTags.Add(new ZeroOFfsetsDiapasonOffsetTag(adcZeroOffsetChannelViewModel.OffsetP[diapason], zeroOffsetTag));
                    }
                }

            }
        }

        /// <summary>
        /// Runs on the background task like WriteTags. It releases the buffer only if ADC mode was
        /// entered, then stops the timer. It reports no status.
        /// </summary>
        public void ExitAdcMode()
        {
            Execute(() =>
                {
                    if (IsAdcMode)
                        CoeffsViewModel.ReleaseBuffer();
                    IsAdcMode = false;
                });
        }

        /// <summary>
        /// Runs synchronously. IsAdcMode is cleared before the timer is disposed, so the timer is
        /// parked first. The view models are then exited, zero offsets before coefficients.
        /// </summary>
        public void Dispose()
        {
            IsAdcMode = false;
            if (timerResetCalibration != null)
                timerResetCalibration.Dispose();
            if (ZeroOffsetsViewModel != null)
                ZeroOffsetsViewModel.Exit();
            if (CoeffsViewModel != null)
                CoeffsViewModel.Exit();
        }
    }

    /// <summary>
    /// Links one rough or precise coefficient diapason to its value, fix and Set tags. All four
    /// references are fixed at construction.
    /// </summary>
    public class CoefficientDiapasonValueAndFixingTag
    {
        public ADCCoeffChannelDiapason Diapason { get; private set; }
        public TermTagInfo<object> SetDescriptionTag { get; private set; }
        public TermTagInfo<object> CoeffTag { get; private set; }
        public TermTagInfo<object> FixingTag { get; private set; }

        public CoefficientDiapasonValueAndFixingTag(ADCCoeffChannelDiapason diapason, TermTagInfo<object> coeffTag, TermTagInfo<object> fixingTag, TermTagInfo<object> setDescriptionTag)
        {
            CoeffTag = coeffTag;
            FixingTag = fixingTag;
            Diapason = diapason;
            SetDescriptionTag = setDescriptionTag;
        }
    }

    /// <summary>
    /// Links a zero-offset channel to the tag that mirrors its IsSelected flag.
    /// </summary>
    public class ZeroOFfsetsChannelSelectTag
    {
        public ADCZeroOffsetChannelViewModel Channel { get; private set; }
        public TermTagInfo<object> SelectTag { get; private set; }

        public ZeroOFfsetsChannelSelectTag(ADCZeroOffsetChannelViewModel channel, TermTagInfo<object> selectTag)
        {
            Channel = channel;
            SelectTag = selectTag;
        }
    }

    /// <summary>
    /// Links one rough or precise zero-offset diapason to the tag that mirrors its OffsetInt.
    /// </summary>
    public class ZeroOFfsetsDiapasonOffsetTag
    {
        public ADCZeroOffsetChannelDiapason Diapason { get; private set; }
        public TermTagInfo<object> OffsetTag { get; private set; }

        public ZeroOFfsetsDiapasonOffsetTag(ADCZeroOffsetChannelDiapason diapason, TermTagInfo<object> offsetTag)
        {
            Diapason = diapason;
            OffsetTag = offsetTag;
        }
    }
}
