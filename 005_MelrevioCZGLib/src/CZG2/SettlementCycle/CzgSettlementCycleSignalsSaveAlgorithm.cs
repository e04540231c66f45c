/*
 * Writes the settlement-cycle signal list to the configuration document as one parameter record
 * per signal, plus three side sections for GOOSE and IEC exchange and for the GOOSE packets being
 * received. References to other objects are stored as 1-based numbers, with 0 meaning no
 * reference. Each signal's record has a fixed head followed by a tail whose fields depend on the
 * signal's class and subtype. The side sections look up the automatic settlement signals of the
 * owning configuration to pair each cycle signal with its status and inauthenticity signals.
 */
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.Protocols.Iec104Client;
using Melrevio.CZGLib.ETAL;
using IEC61850TreeModel.Classes.IEC61850Project;

namespace Melrevio.CZGLib.CZG2.SettlementCycle
{
    internal class CzgSettlementCycleSignalsSaveAlgorithm : CzgElementListComponentSaveAlgorithm<SettlementCycleSignalsList, SettlementCycleSignal>
    {
        protected override void SaveComponentData(IETALSectionWriter componentWriter, SettlementCycleSignalsList component)
        {
            base.SaveComponentData(componentWriter, component);

            // The three extra sections are written through the document writer, after the base
            // data, rather than into the component's own section.
            SaveSettlementCycleSignalsListData(componentWriter.DocumentWriter.WriteSection("SettlementSignalsExchange"), component);
            SaveSettlementCycleSignalsListDataOut(componentWriter.DocumentWriter.WriteSection("SettlementSignalsExchangeOut"), component);
            SaveSettlementCycleSignalsListGooseParams(componentWriter.DocumentWriter.WriteSection("SettlementSignalsReceptionGooseParam"), component);
        }

        protected override void SaveElementData(IETALElementWriter elementWriter, SettlementCycleSignal element)
        {
            var owner = OwnerHelper.GetOwner<CzgConfig2>(element);
            // Each signal is written into the section named by its own ElementSectionName and
            // numbered by its position among signals of its type, not into the element writer
            // passed in.
            var writer = elementWriter.DocumentWriter.WriteSection(element.ElementSectionName).WriteElement(element.IndexOfType);

            // 0 - Ru
            writer.WriteParameter(0, element.SignalNameParam.Ru);
            // 1 - En
            writer.WriteParameter(1, element.SignalNameParam.En);
            // The named resource for parameter 0 follows the plain names. Next, parameter 2 stores
            // the sync mode narrowed to a byte: signalization signals cast SyncMode to TISyncMode,
            // and others write TISyncMode directly.
            writer.WriteNamedParameterToResource(0, element.SignalNameParam);

            // 2 - TIType
            writer.WriteParameter(2, (int)(byte)(element.SignalClass == CycleSignalClass.Signalization ? (TISyncMode)element.SyncMode : element.TISyncMode));

            //3Остальные поля параметра
            writer.WriteParameter(3, element.ManualEnter);
            //4 - используется ли сигнал недостоверности цикла уравновешивания
            writer.WriteParameter(4, element.UnreliabilitySignal != null && element.UnreliabilitySignal.IsSettlementCycleSignal);
            // Parameters 4 to 9 use one scheme for the unreliability, allow and manual-enter
            // signals. A flag says whether the linked image is a settlement-cycle signal; if so,
            // the number is its 1-based position among only those images in ImosList, otherwise
            // the image's own Index plus 1, or 0 when nothing is linked. Example: an allow signal
            // that is the third settlement-cycle image gives parameter 7 = 3; FindIndex yields -1
            // when absent, which writes 0.
            if (element.UnreliabilitySignal != null && element.UnreliabilitySignal.IsSettlementCycleSignal)
                writer.WriteParameter(5, owner.Matrix.ImosList.Where(x => x.IsSettlementCycleSignal).ToList().FindIndex(x => x == element.UnreliabilitySignal) + 1);
            else
                writer.WriteParameter(5, element.UnreliabilitySignal?.Index + 1 ?? 0);
            //6 - используется ли сигнал разрешения цикла уравновешивания
            writer.WriteParameter(6, element.AllowSignal != null && element.AllowSignal.IsSettlementCycleSignal);
            if (element.AllowSignal != null && element.AllowSignal.IsSettlementCycleSignal)
                writer.WriteParameter(7, owner.Matrix.ImosList.Where(x => x.IsSettlementCycleSignal).ToList().FindIndex(x => x == element.AllowSignal) + 1);
            else
                writer.WriteParameter(7, element.AllowSignal?.Index + 1 ?? 0);
            //8 - Используется ли импульсное подтверждение выполнения цикла уравновешивания
            writer.WriteParameter(8, element.ManualEnterSignal != null && element.ManualEnterSignal.IsSettlementCycleSignal);            
            if (element.ManualEnterSignal != null && element.ManualEnterSignal.IsSettlementCycleSignal)
                writer.WriteParameter(9, owner.Matrix.ImosList.Where(x => x.IsSettlementCycleSignal).ToList().FindIndex(x => x == element.ManualEnterSignal) + 1);
            else
                writer.WriteParameter(9, element.ManualEnterSignal?.Index + 1 ?? 0);
            writer.WriteParameter(10, element.LastFix);
            // From parameter 11 on the layout is variable, so cur counts positions, and a reader
            // must expect exactly the groups written for this signal's class and subtype. Example:
            // a receiving signalization signal writes ActionAfterFix at 11, the source type at 12,
            // the source pair at 13 and 14, SourceLink at 15 and QualityFlag at 16.
            var cur = 11;

            if (element.SignalClass == CycleSignalClass.Signalization)
                writer.WriteParameter(cur++, (int)(byte)element.ActionAfterFix);

            if (element is ReceivingSettlementCycleSignal receivingElement)
            {
                writer.WriteParameter(cur++, (int)receivingElement.SourceSignalType);

                // Every source kind writes exactly two numbers: the first identifies the object or
                // its owner, and the second identifies an entry within it. Either is 0 where the
                // kind has no second level or no source is set.
                switch (receivingElement.SourceReceivingSignal)
                {
                    case CzgImos2 img:
                        writer.WriteParameter(cur++, img.Index + 1);
                        writer.WriteParameter(cur++, 0);
                        break;
                    case CzgChain2 ch:
                        writer.WriteParameter(cur++, ch.Index + 1);
                        writer.WriteParameter(cur++, 0);
                        break;
                    case InGoosePacketDataEntry hc:
                        writer.WriteParameter(cur++, hc.Owner.Index + 1);
                        writer.WriteParameter(cur++, hc.Index + 1);
                        break;
                    // The Modbus second value is ParameterIndex as stored, without the plus-one
                    // used by the other kinds.
                    case ModbusClientData md:
                        writer.WriteParameter(cur++, md.Owner.Index + 1);
                        writer.WriteParameter(cur++, md.ParameterIndex);
                        break;
                    case MMSFcdaWrapper fca:
                        // MMS sources are numbered by their 1-based position in the used FCDA list
                        // of the configuration's MMS client.
                        var fcax = owner.MmsClientSettings.MMSClient.GetUsedMMSFcda();
                        writer.WriteParameter(cur++, fcax.IndexOf(fca.Fcda) + 1);
                        writer.WriteParameter(cur++, 0);
                        break;
                    case ProtocolIec104SignalServer iec104Server:
                        writer.WriteParameter(cur++, iec104Server.ClientServer.Index + 1);
                        writer.WriteParameter(cur++, iec104Server.Index + 1);
                        break;
                    default:
                        writer.WriteParameter(cur++, 0);
                        writer.WriteParameter(cur++, 0);
                        break;
                }

                writer.WriteParameter(cur++, element.SourceLink);
                writer.WriteParameter(cur++, element.QualityFlag);
            }

            // Measurement range limits and the control deltas and times follow the receiving
            // block, in this fixed order.
            if (element.SignalClass == CycleSignalClass.Measurements)
            {
                writer.WriteParameter(cur++, element.TechnologicalRrangeMin);
                writer.WriteParameter(cur++, element.TechnologicalRrangeMax);
                writer.WriteParameter(cur++, element.NonChangeControlDelta);
                writer.WriteParameter(cur++, element.NonChangeControlTime);
                writer.WriteParameter(cur++, element.DifferenceBetweenKitsDelta);
                writer.WriteParameter(cur++, element.DifferenceBetweenKitsTime);
            }
            if (element is TelemeasurementReceiving)
            {
                writer.WriteParameter(cur++, element.Unit);
                writer.WriteParameter(cur++, (int) element.ProcessingMethod);
                writer.WriteParameter(cur++, element.TimeInterval);
            }

            // Calculated signals store their slow-logic output as Index plus 1, so a missing
            // output becomes -1 + 1 = 0.
            if (element is TelesignalizationCalculated|| element is TelemeasurementCalculated )
                writer.WriteParameter(cur++, (element.SlowLogicOutput?.Index ?? -1) +1);

            // The range-enable flag comes last for measurement signals, after any subtype-specific
            // fields, not alongside the other range values.
            if (element.SignalClass == CycleSignalClass.Measurements)
                writer.WriteParameter(cur++, element.TechnologicalRrangeEnable);  
        }

        /// <summary>
        /// Numbers exchange entries consecutively from 1 across all signals. Each written entry
        /// links an automatic signal (its name and Index plus 1) to the numbers of the incoming
        /// GOOSE packet and data entry that feed it.
        /// </summary>
        protected virtual void SaveSettlementCycleSignalsListData(IETALSectionWriter componentWriter, SettlementCycleSignalsList component)
        {
            int i = 1;
            foreach (var csignal in component)
            {
                // The status input is paired with this cycle signal's Status1 automatic signal.
                if (csignal.StatusInGooseDataEntry != null)
                {  
                    var writer = componentWriter.WriteElement(i++);
                    var specificAutoSettlementSignal = component.Owner.SettlementCycle.AutoSettlementSignalsList
                        .OfType<SpecificAutoSettlementSignal>().FirstOrDefault(x => x.SCycleSignal == csignal && x.SettlementCycleSignalType == CycleSignalsImosType.Status1);
                    if (specificAutoSettlementSignal != null)
                    {
                        writer.WriteParameter(0, specificAutoSettlementSignal.Name);
                        writer.WriteParameter(1, specificAutoSettlementSignal.Index + 1);
                        writer.WriteParameter(2, csignal.StatusInGooseDataEntry.Owner.Index + 1);
                        writer.WriteParameter(3, csignal.StatusInGooseDataEntry.Index + 1);
                    }
                }

                // The inauthenticity input is paired with the Inauthenticity1 automatic signal,
                // and an entry number is taken only when that signal exists.
                if (csignal.InauthenticityInGooseDataEntry != null)
                {
                    var otherSpecificAutoSettlementSignal = component.Owner.SettlementCycle.AutoSettlementSignalsList
                        .OfType<SpecificAutoSettlementSignal>().FirstOrDefault(x => x.SCycleSignal == csignal && x.SettlementCycleSignalType == CycleSignalsImosType.Inauthenticity1);
                    if (otherSpecificAutoSettlementSignal != null)
                    {
                        var otherWriter = componentWriter.WriteElement(i++);
                        otherWriter.WriteParameter(0, otherSpecificAutoSettlementSignal.Name);
                        otherWriter.WriteParameter(1, otherSpecificAutoSettlementSignal.Index + 1);
                        otherWriter.WriteParameter(2, csignal.InauthenticityInGooseDataEntry.Owner.Index + 1);
                        otherWriter.WriteParameter(3, csignal.InauthenticityInGooseDataEntry.Index + 1);
                    }
                }
            }
        }
        /// <summary>
        /// This is the outgoing counterpart: Status0 and Inauthenticity0 automatic signals are
        /// written with the outgoing GOOSE and IEC signal numbers, only when both are set.
        /// Numbering runs consecutively from 1 over the written entries.
        /// </summary>
        protected virtual void SaveSettlementCycleSignalsListDataOut(IETALSectionWriter componentWriter, SettlementCycleSignalsList component)
        {
            int i = 1;
            foreach (var csignal in component)
            {
                var specificAutoSettlementSignal = component.Owner.SettlementCycle.AutoSettlementSignalsList
                        .OfType<SpecificAutoSettlementSignal>().FirstOrDefault(x => x.SCycleSignal == csignal && x.SettlementCycleSignalType == CycleSignalsImosType.Status0);
                if (specificAutoSettlementSignal != null)
                {
                    if (csignal.StatusOutGoose != null && csignal.StatusIecSignal!= null) 
                    {
                        var writer = componentWriter.WriteElement(i++);
                        writer.WriteParameter(0, specificAutoSettlementSignal.Name);
                        writer.WriteParameter(1, specificAutoSettlementSignal.Index + 1);
                        writer.WriteParameter(2, csignal.StatusOutGoose.Index + 1);
                        writer.WriteParameter(3, csignal.StatusIecSignal.Index + 1);
                    }
                }
                var specificAutoSettlementSignal01 = component.Owner.SettlementCycle.AutoSettlementSignalsList.OfType<SpecificAutoSettlementSignal>()
                    .FirstOrDefault(x => x.SCycleSignal == csignal && x.SettlementCycleSignalType == CycleSignalsImosType.Inauthenticity0);
                if (specificAutoSettlementSignal01 != null)
                {
                    if (csignal.InauthenticityOutGoose != null && csignal.InauthenticitIecSignal!= null)
                    {
                        var writer = componentWriter.WriteElement(i++);
                        writer.WriteParameter(0, specificAutoSettlementSignal01.Name);
                        writer.WriteParameter(1, specificAutoSettlementSignal01.Index + 1);
                        writer.WriteParameter(2, csignal.InauthenticityOutGoose.Index + 1);
                        writer.WriteParameter(3, csignal.InauthenticitIecSignal.Index + 1);
                    }
                }
            }
        }
        /// <summary>
        /// Collects each distinct GOOSE packet that owns a status or inauthenticity input entry of
        /// any signal, drops null owners, and writes the count and the sorted 1-based numbers.
        /// Example: packets with Index 4 and 1 give Count 2 and GooseNum "2,5".
        /// </summary>
        protected virtual void SaveSettlementCycleSignalsListGooseParams(IETALSectionWriter componentWriter, SettlementCycleSignalsList component)
        {
            var gps = component.SelectMany(x => new[] {x.StatusInGooseDataEntry?.Owner, x.InauthenticityInGooseDataEntry?.Owner})
                .Where(x => x != null).Distinct().ToList();
            var w =componentWriter.DocumentWriter;
            w.NewComponentPart(componentWriter.SectionName, "RecpetionGooseCount");
            w.WriteElementParameter(componentWriter.SectionName, "Count", 0, gps.Count);
            var gpsNums = string.Join(",", gps.Select(x => x.Index + 1).OrderBy(x => x));
            w.NewComponentPart(componentWriter.SectionName, "RecpetionGooseNumbers");
            w.WriteElementParameter(componentWriter.SectionName, "GooseNum", 0, gpsNums);
        }
    }
}
