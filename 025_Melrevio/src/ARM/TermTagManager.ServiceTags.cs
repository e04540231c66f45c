/*
 * Builds the tag descriptors that a terminal exposes. These cover functional block settings,
 * system information, off-matrix rows, device control flags, oscillography commands, protection
 * on/off states, setpoints, outputs and inputs, and LED and relay test bits. Each builder reads
 * the terminal's configuration (Config91, or Config cast to CZGConfig for protections) and creates
 * TermTagInfo objects with a bracketed name path, an index, an initial value, a category, range
 * text and a tag type. Several builders clear and refill list fields of the class or assign
 * single-tag fields, so a repeated call rebuilds that shared state. The matrix, protection, LED
 * and relay builders catch and log exceptions, returning whatever tags were added before the
 * failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.ARMLib.MemoryMap;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.FuncBlocks;
using Melrevio.CZGLib.CZGConceptModel.Matrix;
using Melrevio.CZGLib.CZG.Matrix;
using Melrevio.ARMLib.Debug;
using Melrevio.CZGLib.CZG.Protects;
using Melrevio.CZGLib.CZG.Chains;
using Melrevio.CZGLib.LZG;
using LZGProtect = Melrevio.CZGLib.LZG.Protects;
using Melrevio.CZGLib.LZG.Protects;
using Melrevio.ARM.Classes;
using Melrevio.Common.Properties;
using Melrevio.ARMLib.Properties;
using Melrevio.ARMLib.Terminals.TerminalE3;

namespace Melrevio.ARM
{
    public partial class TermTagManager: ISubscriber, ISubscriberWrite, IAnMeasuresSubscriber, IDisposable
    {
        /// <summary>
        /// Создание тегов функциональных блоков
        /// </summary>
        private List<TermTagInfo<object>> CreateFuncBlockSettingTags()
        {
            // The shared list is cleared first so that a repeated call rebuilds it instead of
            // appending duplicates. The method returns this same list object, so a caller holding
            // it will see it emptied and refilled by the next call.
            FunctionalBlockSettingTags.Clear();
            var cfg = m_Terminal.Config91;
            // When there is no Config91 or no functional blocks, the emptied list is returned.
            if (cfg != null && cfg.FunctionalBlocks != null)
            {
                foreach (var fb in cfg.FunctionalBlocks)
                {
                    foreach (var logElem in fb.LogicElements)
                    {
                        // The name is FunctionalBlocksTagName, then the block name in brackets,
                        // then the logic element name. For example, block "FB1" and element "T1"
                        // give "<FunctionalBlocksTagName>.[FB1].T1". Every tag gets index 0 and
                        // initial value 0. The range text and Minimum/Maximum come from the
                        // element's setting bounds, and the tag is read-only when the element's
                        // setting is not changeable.
                        var tag = new TermTagInfo<object>(string.Format("{0}.[{1}].{2}"
                            , FunctionalBlocksTagName
                            , fb.Name
                            , logElem.LogicElement.Name)
                            , 0, 0)
                            {
                                Category = 130,
                                Date = DateTime.Now,
                                MeasureUnit = string.Empty,
                                Range = string.Format("{0}..{1}"
                                    , logElem.LogicElement.MinSettingValue
                                    , logElem.LogicElement.MaxSettingValue),
                                TagType = (int)SubsTagType.FloatSubsTagType,
                                Minimum = logElem.LogicElement.MinSettingValue,
                                Maximum = logElem.LogicElement.MaxSettingValue,
                                IsReadOnly = !logElem.LogicElement.SettingChangeable
                            };
                        FunctionalBlockSettingTags.Add(tag);
                    }
                }
            }
            return FunctionalBlockSettingTags;
        }

        /// <summary>
        /// Unlike the functional block builder, this returns a new list on each call, but it also
        /// stores each created tag in its own field.
        /// </summary>
        private List<TermTagInfo<object>> CreateSystemInfoTags()
        {
            var tags = new List<TermTagInfo<object>>();
            var cfg = m_Terminal.Config91;
            // Without Config91, an empty list is returned and none of the tag fields below are
            // assigned.
            if (cfg == null)
                return tags;
            // One timestamp is shared by every tag created in this call.
            var dt = DateTime.Now;
            
            // The temperature tags exist only for the sensors the configuration reports. When a
            // sensor is absent, its field is not assigned here and the list omits it.
            if (cfg.HasCPUTempSensor)
            {
                PROCTEMPTag = new TermTagInfo<object>(string.Format("{0}.[{1}]", SysInfoFolder, ProcTemperatureName), 0, 0)
                      { Category = 128, Date = dt, IsReadOnly = true, MeasureUnit = string.Empty, TagType = (int)SubsTagType.FloatSubsTagType };
                tags.Add(PROCTEMPTag);
            }
            if (cfg.HasBoardTempSensor)
            {
                BOARDTEMPTag = new TermTagInfo<object>(string.Format("{0}.[{1}]", SysInfoFolder, BoardTemperatureName), 0, 0)
                      { Category = 128, Date = dt, IsReadOnly = true, MeasureUnit = string.Empty, TagType = (int)SubsTagType.FloatSubsTagType };
                tags.Add(BOARDTEMPTag);
            }
            // The free flash space tag (integer) and the assembly version tag (string) are created
            // whenever a configuration exists.
            FREESPACETag = new TermTagInfo<object>(string.Format("{0}.[{1}]", SysInfoFolder, FreeFlashSpaceName), 0, 0)
                      { Category = 128, Date = dt, IsReadOnly = true, MeasureUnit = string.Empty, TagType = (int)SubsTagType.IntegerSubsTagType };
            tags.Add(FREESPACETag);
            ProgramAssemblyVersionTag = new TermTagInfo<object>(string.Format("{0}.[{1}]", SysInfoFolder, ProgramAssemblyVersionName), 0, 0)
                      { Category = 128, Date = dt, IsReadOnly = true, MeasureUnit = string.Empty, TagType = (int)SubsTagType.StringSubsTagType };
            tags.Add(ProgramAssemblyVersionTag);
            return tags;
        }

        /// <summary>
        /// Создание тегов матрицы обрыва
        /// </summary>
        private List<TermTagInfo<object>> CreateMatrixBreakTags2()
        {
            // An exception anywhere below is logged, and the partly filled MatrixBreakTags is
            // returned.
            try
            {
                MatrixBreakTags.Clear();

                int cnt = 0;                

                // Rows are built only for ADSP2191 terminals that have a Config; otherwise the
                // emptied list is returned.
                if (m_Terminal != null && m_Terminal.Config != null && m_Terminal.IsADSP2191)
                {
                    CzgConfig2 cfg = m_Terminal.Config91;
                    DateTime dt = DateTime.Now;
                    // One tag is produced per IMOS that the off-matrix uses, in the order
                    // GetImosUsedByOffMatrix yields them.
                    List<ICzgImos> ImosUsedByMatrix = cfg.Matrix.GetImosUsedByOffMatrix().ToList();
                    foreach (ICzgImos imos in ImosUsedByMatrix)
                    {                        
                        // strValues collects the 1-based positions of the outputs whose off-matrix
                        // cell is True under the active settings index. For example, if only
                        // outputs 1 and 3 are set, the result is "1;3;" with its trailing
                        // semicolon kept. The result is an empty string when no output is set.
                        string strValues = string.Empty;
                        int i = 1;
                        foreach (var output in cfg.OffMatrix)
                        {
                            if (cfg.OffMatrix.GetValue(imos, output, cfg.SettingSuiteList.ActiveSettingsIndex) == CZGOffMatrixValue.True)
                            {                                
                                strValues += i.ToString() + ";";                                
                            }
                            // i advances for every output, not only the set ones, so each number
                            // is the output's position in the OffMatrix enumeration.
                            i++;
                        }
                        // cnt++ is evaluated after cnt + 1, so the first row is named "Line1" and
                        // has index 0, the second is "Line2" with index 1, and so on.
                        TermTagInfo<object> tag = new TermTagInfo<object>(String.Format("{0}.[Line{1}]", MatrixBreakGroupName, cnt + 1), cnt++, strValues)
                        {
                            Category = 128,
                            Date = dt,
                            MeasureUnit = string.Empty,
                            TagType = (int)SubsTagType.StringSubsTagType
                        };
                        MatrixBreakTags.Add(tag);
                    }                    
                }
            }
            catch (Exception ex)
            {
                DebugManager.AppendDebugMessageWithLevel(String.Format(Melrevio.Common.Properties.Resources.Melrevio_ARM_Error, ex.Message + Environment.NewLine + ex.StackTrace), DebugLevel.TagDeviceDriverMessage);
            }
            
            return MatrixBreakTags;
        }

        /// <summary>
        /// Создание служебных тегов управления устройством
        /// </summary>
        private void CreateControlTags()
        {
            //Создаем служебные теги устройства
            TermTagInfo<object> cpOutputBufferTag = new TermTagInfo<object>(string.Format("{0}", "OUTPUTBUFFER"), 0, 1)
                                                              { Category = 130, Date = DateTime.Now, MeasureUnit = string.Empty, Range = "Output buffer", TagType = (int)SubsTagType.IntegerSubsTagType };
            // OUTPUTBUFFER is the only tag in this group created with initial value 1; the others
            // start at 0.
            CPOUTPUTBUFFERTag = cpOutputBufferTag;

            TermTagInfo<object> cpOutputOffsetTag = new TermTagInfo<object>(string.Format("{0}", "OUTPUTOFFSET"), 0, 0)
                                                              { Category = 130, Date = DateTime.Now, MeasureUnit = string.Empty, Range = "Output offset", TagType = (int)SubsTagType.IntegerSubsTagType };
            CPOUTPUTOFFSETTag = cpOutputOffsetTag;

            // SWFLAG starts at 1 and is limited to 0..9. Its range text lists the meaning of each
            // value from 1 to 9. In this group only SWFLAG has Save called after construction.
            TermTagInfo<object> swFlagTag = new TermTagInfo<object>(string.Format("{0}", "SWFLAG"), 0, 0)
                                                              { Category = 130, Date = DateTime.Now, MeasureUnit = string.Empty, Value = 1, Range = @"1 - запись конфигурации, 2 - флаг сброса интегральных органов карте памяти,3 - признак переключения в режим чтения значений приемных цепей, 4 - Уставки матрицы, 5 - буфер тестирования блоков, 6 - буфера тестирования логики, 7 - данные осциллографирования, 8 - эмуляция и буфера эмуляции логики, 9 - параметры АЦП", TagType = (int)SubsTagType.IntegerSubsTagType, Minimum = 0, Maximum = 9 };
            swFlagTag.Save();
            SWFLAGTag = swFlagTag;

            TermTagInfo<object> igResetValueTag = new TermTagInfo<object>(string.Format("{0}", "IGRESETVALUE"), 0, 0)
                                                              { Category = 130, Date = DateTime.Now, MeasureUnit = string.Empty, Range = @"Integrals reseting flag", TagType = (int)SubsTagType.IntegerSubsTagType };
            IGRESETValueTag = igResetValueTag;

            // The three digital input tags are integers bounded to 0..1.
            TermTagInfo<object> digInputsReadValuesTag = new TermTagInfo<object>(string.Format("{0}", "DIGINPUTSREADValue"), 0, 0)
                                                              { Category = 130, Date = DateTime.Now, MeasureUnit = string.Empty, Range = @"0 or 1", TagType = (int)SubsTagType.IntegerSubsTagType, Minimum = 0, Maximum = 1 };
            DIGINPUTSREADValueTag = digInputsReadValuesTag;

            TermTagInfo<object> digInputsWorkedTag = new TermTagInfo<object>(string.Format("{0}", "DIGINPUTWORKED"), 0, 0)
                                                              { Category = 130, Date = DateTime.Now, MeasureUnit = string.Empty, Range = @"0 or 1", TagType = (int)SubsTagType.IntegerSubsTagType, Minimum = 0, Maximum = 1 };
            DIGINPUTWORKEDTag = digInputsWorkedTag;

            DIGINPUTALLWORKEDTag = new TermTagInfo<object>(string.Format("{0}", "DIGINPUTALLWORKED"), 0, 0)
                                                              { Category = 130, Date = DateTime.Now, MeasureUnit = string.Empty, Range = @"0 or 1", TagType = (int)SubsTagType.IntegerSubsTagType, Minimum = 0, Maximum = 1 };
        }

        /// <summary>
        /// Returns a new list of the oscillography tags and also stores each tag in its own field.
        /// </summary>
        private List<TermTagInfo<object>> CreateOscillTags()
        {
            var tags = new List<TermTagInfo<object>>();

            // The start, load and clear tags are boolean commands that begin as false and are
            // saved right after construction.
            StartOscillRecordTag = new TermTagInfo<object>(string.Format("{0}.[{1}]", OscillographyName, "Start"), 0, default(bool))
                                  { Category = (uint)SubsTagCategory.Oscillography, Date = DateTime.Now, MeasureUnit = string.Empty, Range = "Флаг пуска осциллографа", TagType = (int)SubsTagType.BoolSubsTagType, Value = false };
            StartOscillRecordTag.Save();
            tags.Add(StartOscillRecordTag);

            LoadLastOscillTag = new TermTagInfo<object>(string.Format("{0}.[{1}]", OscillographyName, "Load"), 0, default(bool))
                      { Category = (uint)SubsTagCategory.Oscillography, Date = DateTime.Now, MeasureUnit = string.Empty, Range = "Флаг загрузки файла осциллограммы", TagType = (int)SubsTagType.BoolSubsTagType, Value = false };
            LoadLastOscillTag.Save();
            tags.Add(LoadLastOscillTag);

            ClearOscillTag = new TermTagInfo<object>(string.Format("{0}.[{1}]", OscillographyName, "Clear"), 0, default(bool))
                      { Category = (uint)SubsTagCategory.Oscillography, Date = DateTime.Now, MeasureUnit = string.Empty, Range = "Флаг очистки осциллографа", TagType = (int)SubsTagType.BoolSubsTagType, Value = false };
            ClearOscillTag.Save();
            tags.Add(ClearOscillTag);

            // The oscillogram folder path starts as the first entry of m_Terminal.HDD, so HDD must
            // contain at least one element. This tag is writable, uses the ManufacturerData
            // category, and is saved.
            OscillFolderPathTag = new TermTagInfo<object>(string.Format("{0}.[{1}]", OscillographyName, "OscillPath"), 0, 0)
                      { Category = (uint)SubsTagCategory.ManufacturerData, Date = DateTime.Now, MeasureUnit = string.Empty, Range = "Путь к каталогу осциллограмм", IsReadOnly = false, TagType = (int)SubsTagType.UnicodeStringSubsTagType, Value = m_Terminal.HDD[0] };
            OscillFolderPathTag.Save();
            tags.Add(OscillFolderPathTag);

            // The last oscillogram file name is read-only, starts empty and, unlike the other tags
            // here, is not saved.
            LastOscillFileNameTag = new TermTagInfo<object>(string.Format("{0}.[{1}]", OscillographyName, "LastOscillName"), 0, string.Empty)
                      { Category = (uint)SubsTagCategory.ManufacturerData, Date = DateTime.Now, MeasureUnit = string.Empty, IsReadOnly = true, Range = "Файл последней записанной осциллограммы", TagType = (int)SubsTagType.UnicodeStringSubsTagType, Value = string.Empty };
            tags.Add(LastOscillFileNameTag);

            return tags;
        }

        /// <summary>
        /// Produces four tags for one protection input chain, in this order: Count, PhaseFlag, the
        /// nominal tag and Names, each with chainIndex appended to its name. index is passed by ref
        /// and advanced once per tag (by 4 in total), so the caller's counter keeps running.
        /// czgProtect.LZGProtect must be non-null because its Name is read for every tag.
        /// </summary>
        private List<TermTagInfo<object>> CreateVectors(int phaseCount, CZGProtect czgProtect, CZGVector vector, ref int index
            , DateTime dt, int chainIndex, CZGVector bindVector)
        {
            // A vector with a NominalGroup above 0 always yields three phases, whatever the caller
            // passed.
            if (vector.NominalGroup > 0) phaseCount = 3;
            var tagCollection = new List<TermTagInfo<object>>();
            TermTagInfo<object> tag;

            tag = new TermTagInfo<object>(string.Format("{0}.[{1}].[{2}]", ProtectGroupName, czgProtect.LZGProtect.Name
                , "Count" + chainIndex), index++, phaseCount)
                 {
                     Category = (uint)(SubsTagCategory.OneView | SubsTagCategory.Archiver
                        | SubsTagCategory.Keyboard),
                     Date = dt,
                     MeasureUnit = string.Empty,
                     Range = string.Format("Any integer value"),
                     TagType = (int)SubsTagType.IntegerSubsTagType
                 };
            tagCollection.Add(tag);

            // The phase flag and the nominal below come from bindVector, the vector the input is
            // bound to, while the unit and names come from vector.
            tag = new TermTagInfo<object>(string.Format("{0}.[{1}].[{2}]", ProtectGroupName, czgProtect.LZGProtect.Name
                , "PhaseFlag" + chainIndex), index++, bindVector.IsPhaseVector())
            {
                Category = (uint)(SubsTagCategory.OneView | SubsTagCategory.Archiver
                    | SubsTagCategory.Keyboard),
                Date = dt,
                MeasureUnit = string.Empty,
                Range = string.Format(TrueOrFalseCaption),
                TagType = (int)SubsTagType.BoolSubsTagType
            };
            tagCollection.Add(tag);

            // For example, a bound vector with Nominal 5 gives a float tag whose initial value is
            // 5, with the unit taken from vector's MeasurandUnit.
            var nominal = bindVector.Nominal;
            tag = new TermTagInfo<object>(string.Format("{0}.[{1}].[{2}]", ProtectGroupName, czgProtect.LZGProtect.Name
                , AnalogueNominalTagName + chainIndex), index++, nominal)
                 {
                     Category = (uint)(SubsTagCategory.OneView | SubsTagCategory.Archiver
                        | SubsTagCategory.Keyboard),
                     Date = dt,
                     MeasureUnit = vector.MeasurandUnit.Name,
                     Range = string.Format("Any double"),
                     TagType = (int)SubsTagType.FloatSubsTagType
                 };
            tagCollection.Add(tag);

            // The loop walks phaseCount consecutive vectors in the owner collection, starting at
            // vector. For example, vector "Ia" at index 0 of [Ia, Ib, Ic] with phaseCount 3 gives
            // "Ia;Ib;Ic;". At the end of the collection vector stops advancing, so "Ic" at index 2
            // with phaseCount 3 gives "Ic;Ic;Ic;". Reassigning vector affects only this local
            // parameter.
            var phasesBuilder = new StringBuilder();
            for (var ind = 0; ind < phaseCount; ind++)
            {
                phasesBuilder.Append(vector.Name + ";");
                if (vector.Owner.Count > vector.Index + 1) vector = vector.Owner[vector.Index + 1];
            }
            
            var phases = phasesBuilder.ToString();
            // This removes the trailing semicolon, which requires at least one appended name. With
            // phaseCount 0 and no NominalGroup, Remove(-1) would throw
            // ArgumentOutOfRangeException. The callers in this file pass 1 or 3.
            phases = phases.Remove(phases.Length - 1);
                
            tag = new TermTagInfo<object>(string.Format("{0}.[{1}].[{2}]", ProtectGroupName, czgProtect.LZGProtect.Name
                , "Names" + chainIndex), index++, phases)
                 {
                     Category = (uint)(SubsTagCategory.OneView | SubsTagCategory.Archiver
                        | SubsTagCategory.Keyboard),
                     Date = dt,
                     MeasureUnit = string.Empty,
                     Range = string.Format("vector's names"),
                     TagType = (int)SubsTagType.StringSubsTagType
                 };
            tagCollection.Add(tag);

            return tagCollection;
        }

        /// <summary>
        /// Создание тегов защит, сигнализации и опроса внутренних органов
        /// </summary>
        private List<TermTagInfo<object>> CreateProtectTags()
        {
            try
            {
                ProtectTags.Clear();
                ProtectOutputTags.Clear();
                ProtectInputTags.Clear();

                int cnt = 0;
                // This is null when there is no terminal or when Config is not a CZGConfig. In
                // either case the three lists stay empty.
                var baseConfig = m_Terminal?.Config as CZGConfig;
                if (baseConfig != null && !m_Terminal.IsADSP2191)
                {
                    DateTime dt = DateTime.Now;
                    foreach (var protect in baseConfig.ProtectList)
                    {
                        // Each protection gets an on/off tag, true when WorkState is On. The tag
                        // is named after LZGProtect when present and after the protection's own
                        // Name otherwise.
                        TermTagInfo<object> tag = new TermTagInfo<object>(string.Format("{0}.[{1}].[{2}]", ProtectGroupName
                            , protect.LZGProtect != null ? protect.LZGProtect.Name : protect.Name, ProtectOnOffName), cnt++
                            , protect.WorkState == CZGProtectWorkState.On)
                                                            { Category = (uint)SubsTagCategory.OneView | (uint)SubsTagCategory.ManufacturerData | (uint)SubsTagCategory.Archiver,
                                                                Date = dt,
                                                                MeasureUnit = string.Empty,
                                                                Range = "False or True",
                                                                TagType = (int)SubsTagType.BoolSubsTagType };
                        ProtectTags.Add(tag);

                        // Full protections get setpoint, output and input tags. Reacting bodies
                        // get only setpoint tags, and other protection types get just the on/off
                        // tag.
                        if (protect.ProtectType == CZGProtectType.Protect)
                        {
                            foreach (var ustavka in protect.UstavkaList)
                            {
                                double val = ustavka.Value;
                                // The name uses LZGProtect?.Name; a null name formats as empty,
                                // giving "<group>.[].[setpoint]". The range text uses five
                                // decimals, so Min 0.5 and Max 10 give "0.50000..10.00000" in the
                                // current culture's number format.
                                TermTagInfo<object> tag2 = new TermTagInfo<object>(string.Format("{0}.[{1}].[{2}]", ProtectGroupName
                                    , protect.LZGProtect?.Name, ustavka.Name), cnt++, val)
                                                              {
                                                                  Category = (uint)SubsTagCategory.OneView | (uint)SubsTagCategory.ManufacturerData | (uint)SubsTagCategory.Archiver,
                                                                  Date = dt,
                                                                  MeasureUnit = ustavka.Unit.Name,
                                                                  Range = string.Format("{0:F5}..{1:F5}", ustavka.Min, ustavka.Max),
                                                                  Minimum = ustavka.Min,
                                                                  Maximum = ustavka.Max,
                                                                  TagType = (int)SubsTagType.FloatSubsTagType
                                                              };

                                ProtectTags.Add(tag2);
                            }
                            foreach (var protectOutput in protect.OutputList)
                            {
                                // Output tags are named "O" followed by the 1-based output index
                                // (Index 0 gives "O1") and start as false.
                                TermTagInfo<object> tag1 = new TermTagInfo<object>(string.Format("{0}.[{1}].[{2}]", ProtectGroupName, protect.LZGProtect?.Name, "O" + (protectOutput.Index + 1)), cnt++, false)
                                                                 {
                                                                     Category = (uint)SubsTagCategory.OneView | (uint)SubsTagCategory.ManufacturerData | (uint)SubsTagCategory.Archiver,
                                                                     Date = dt,
                                                                     MeasureUnit = string.Empty,
                                                                     Range = string.Format("False or True"),
                                                                     TagType = (int)SubsTagType.BoolSubsTagType
                                                                 };
                                ProtectOutputTags.Add(tag1);
                            }
                            foreach (var protectInput in protect.InputList)
                            {
                                // Inputs without a binding are skipped and consume no indexes.
                                if (protectInput.Binding == null) continue;
                                // A calculated binding is kept as it is; any other binding is
                                // resolved to its real vector. A null result throws, which the
                                // outer catch logs, ending tag creation for all remaining
                                // protections.
                                CZGVector vec = protectInput.Binding.VectorType == CZGVectorType.Calculated
                                    ? protectInput.Binding
                                    : protectInput.Binding.GetRealVector();
                                if (vec == null) throw new ArgumentNullException(Melrevio.ARMLib.Properties.Resources.TermTagManager_CreateProtectTags_RealVectorIsAbsent);
                                // Three-phase inputs pass 3 phases to CreateVectors, and all
                                // others pass 1.
                                var phaseCount = protectInput.PhaseUsing == ProtectInputPhaseUsingType.Three ? 3 : 1;

                                if (protectInput.Binding.VectorType == CZGVectorType.Calculated)
                                {
                                    if (protectInput.Binding.VectorType == CZGVectorType.Calculated)
                                    {
                                        CZGCalculatedVector calcVec = protectInput.Binding as CZGCalculatedVector;
                                        if (calcVec != null)
                                        {
                                            int i = 0;
                                            // Each operand of the calculated function produces a
                                            // group of four tags only if it is a Vector operand
                                            // holding a CZGVector whose measurand is current or
                                            // voltage. Other operands are skipped and do not
                                            // advance i.
                                            foreach (var operand in calcVec.Function.Operands)
                                            {
                                                CZGVector calcVecComponent = operand.Value as CZGVector;
                                                if (operand.OperandType != VectorFunctionOperandType.Vector ||
                                                    calcVecComponent == null)
                                                    continue;
                                                string FuncOperandStr = string.Empty;
                                                if (calcVecComponent.MeasurandType == VectorMeasurandType.Current)
                                                    FuncOperandStr = "I";
                                                if (calcVecComponent.MeasurandType == VectorMeasurandType.Voltage)
                                                    FuncOperandStr = "U";
                                                if (FuncOperandStr == string.Empty)
                                                {
                                                    continue;
                                                }

                                                vec = calcVecComponent.GetRealVector();
                                                // i is incremented inside the argument list, so it
                                                // advances only when a group is actually created.
                                                // For example, input Index 0 with two qualifying
                                                // operands gets chainIndex 1 and then 2. The group
                                                // is passed the real vector for names and units, and
                                                // the operand's own vector for the phase flag and
                                                // nominal.
                                                if (protect.LZGProtect != null)
                                                    ProtectInputTags.AddRange(CreateVectors(phaseCount, protect,
                                                        vec, ref cnt, dt, protectInput.Index + 1 + i++, calcVecComponent).ToArray());
                                            }
                                        }
                                    }
                                }
                                else
                                    ProtectInputTags.AddRange(CreateVectors(phaseCount, protect,
                                        vec, ref cnt, dt, protectInput.Index + 1, protectInput.Binding).ToArray());
                            }
                        }
                        else if (protect.ProtectType == CZGProtectType.ReactingBody)
                        {
                            // Setpoints of a reacting body are named after the body's Name. Those
                            // in nominal units are converted to absolute values by multiplying by
                            // the nominal of the first input's binding. For example, nominal 5 and
                            // value 1.2 give 6, and Minimum/Maximum are scaled the same way. The
                            // range text still shows the unscaled Min and Max. The conversion
                            // requires InputList[0] and its binding to exist.
                            var reactBody = protect as CZGReactingBody;
                            if (reactBody != null)
                                foreach (var ustavka in reactBody.UstavkaList)
                                {
                                    TermTagInfo<object> tag2 = new TermTagInfo<object>(string.Format("{0}.[{1}].[{2}]", ProtectGroupName, reactBody.Name, ustavka.Name), cnt++, ustavka.UnitType == ProtectUstavkaUnitType.Nominal ? reactBody.InputList[0].Binding.Nominal * ustavka.Value : ustavka.Value)
                                      {
                                          Category = (uint)SubsTagCategory.OneView | (uint)SubsTagCategory.ManufacturerData | (uint)SubsTagCategory.Archiver,
                                          Date = dt,
                                          MeasureUnit = ustavka.Unit.Name,
                                          Range = string.Format("{0:F5}..{1:F5}", ustavka.Min, ustavka.Max),
                                          Minimum = ustavka.UnitType == ProtectUstavkaUnitType.Nominal ? reactBody.InputList[0].Binding.Nominal * ustavka.Min : ustavka.Min,
                                          Maximum = ustavka.UnitType == ProtectUstavkaUnitType.Nominal ? reactBody.InputList[0].Binding.Nominal * ustavka.Max : ustavka.Max,
                                          TagType = (int)SubsTagType.FloatSubsTagType
                                      };
                                    ProtectTags.Add(tag2);
                                }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged, and the tags created so far remain in the lists.
                DebugManager.AppendDebugMessageWithLevel(String.Format(Melrevio.Common.Properties.Resources.Melrevio_ARM_Error, ex.Message + Environment.NewLine + ex.StackTrace), DebugLevel.TagDeviceDriverMessage);
            }

            return ProtectTags;
        }

        /// <summary>
        /// Collects the LED and relay test tags plus the mode tag into a new list. Config91 must be
        /// non-null because its BlockList is read directly. The total output word count of the
        /// virtual output blocks is stored in _virtualWordsCount.
        /// </summary>
        private List<TermTagInfo<object>> CreateTestBlockTags()
        {
            var cfg = m_Terminal.Config91;

            _virtualWordsCount = cfg.BlockList.OfType<CzgOutputVirtualBlock>().Sum(b => b.OutputsWordsCount);

            // ToList copies the LED tags, so adding the relay and mode tags to result does not
            // change LedBitTags.
            var result = CreateLedBitTags().ToList();
            result.AddRange(CreateRelayBitTags());

            // The mode tag starts at TestBlock.Off and is bounded to 0..2, as its range text
            // describes.
            TESTBLOCKMODETag = new TermTagInfo<object>(string.Format("{0}.[Режим]", BlockBitName), 0, (int)TestBlock.Off)
            { Category = 130, Date = DateTime.Now, MeasureUnit = string.Empty, Range = @"0 - выкл., 1 - индикация, 2 - реле", TagType = (int)SubsTagType.IntegerSubsTagType, Minimum = 0, Maximum = 2 };
            result.Add(TESTBLOCKMODETag);

            return result;
        }

        /// <summary>
        /// Creates one LED tag per circuit of the indication block, with index i and 1-based names,
        /// each starting at LedState.Off and bounded to 0..2.
        /// </summary>
        private List<TermTagInfo<object>> CreateLedBitTags()
        {
            try
            {
                LedBitTags.Clear();

                if (m_Terminal != null && m_Terminal.Config != null && m_Terminal.IsADSP2191)
                {
                    var cfg = m_Terminal.Config91;
                    // If any link in the chain is null, the lifted comparison is false. In that
                    // case no tags are made and _ledWordsCount keeps its previous value.
                    if (cfg?.BlockList?.IndicationBlock?.CircuitCount > 0)
                    {
                        DateTime dt = DateTime.Now;
                        _ledWordsCount = cfg.BlockList.IndicationBlock.OutputsWordsCount;
                        for (int i = 0; i < cfg.BlockList.IndicationBlock.CircuitCount; i++)
                        {
                            TermTagInfo<object> tag = new TermTagInfo<object>(string.Format("{0}.{1}.[{2}]",
                                BlockBitName, LedName, i + 1), i, LedState.Off)
                                                          {
                                                              Category = 136,
                                                              Date = dt,
                                                              MeasureUnit = string.Empty,
                                                              Range = @"0 - Off, 1 - Red, 2 - Green",
                                                              TagType = (int)SubsTagType.IntegerSubsTagType,
                                                              IsReadOnly = false,
                                                              Minimum = 0,
                                                              Maximum = 2
                                                          };
                            LedBitTags.Add(tag);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                DebugManager.AppendDebugMessageWithLevel(String.Format(Melrevio.Common.Properties.Resources.Melrevio_ARM_Error, ex.Message + Environment.NewLine + ex.StackTrace), DebugLevel.TagDeviceDriverMessage);
            }
            return LedBitTags;
        }

        /// <summary>
        /// Creates one boolean tag per relay circuit of every real digital output block. It also
        /// stores the block list in digitalOutputBlockList and the block list's total output word
        /// count in _relayWordsCount.
        /// </summary>
        private List<TermTagInfo<object>> CreateRelayBitTags()
        {
            try
            {
                RelayBitTags.Clear();

                if (m_Terminal != null && m_Terminal.Config != null && m_Terminal.IsADSP2191)
                {
                    var cfg = m_Terminal.Config91;
                    DateTime dt = DateTime.Now;

                    digitalOutputBlockList = cfg.BlockList.GetRealDigitalOutputsBlocks;
                    _relayWordsCount = digitalOutputBlockList.Sum(b => b.OutputsWordsCount);
                    foreach (var block in digitalOutputBlockList)
                    {
                        // Only CzgRelayBlockCircuit circuits are counted, so other circuit types
                        // in a block get no tag. j restarts at 0 for each block, so indexes repeat
                        // across blocks, while names stay distinct through the block name, for
                        // example "<BlockBitName>.[Block].[1]".
                        foreach (var j in Enumerable.Range(0, block.Circuits.OfType<CzgRelayBlockCircuit>().Count()))
                        {
                            // The tag is typed as boolean but is created with LedState.Off as its
                            // initial value.
                            var tag = new TermTagInfo<object>(string.Format("{0}.[{1}].[{2}]",
                                BlockBitName, block.Name, j + 1), j, LedState.Off)
                                       {
                                           Category = 132,
                                           Date = dt,
                                           MeasureUnit = string.Empty,
                                           Range = TrueOrFalseCaption,
                                           TagType = (int)SubsTagType.BoolSubsTagType,
                                           IsReadOnly = false
                                       };
                            RelayBitTags.Add(tag);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged, and RelayBitTags keeps the tags added before it.
                DebugManager.AppendDebugMessageWithLevel(String.Format(Melrevio.Common.Properties.Resources.Melrevio_ARM_Error, ex.Message + Environment.NewLine + ex.StackTrace), DebugLevel.TagDeviceDriverMessage);
            }

            return RelayBitTags;
        }
    }
}
