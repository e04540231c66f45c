/*
 * Writes each automatic settlement-cycle signal as numbered ETAL parameters, hooked into the
 * generic list save algorithm by overriding SaveElementData. Values come from three places: the
 * matrix IMOS entry that wraps the signal, the signal's own subclass (service or user-defined),
 * and the configuration's slow-logic inputs. Both lookups go through the owning CzgConfig2 found
 * via OwnerHelper.
 */
using System.Diagnostics;
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.SettlementCycle
{
    /// <summary>
    /// Сериализация автоматных сигналов расчётного цикла.
    /// </summary>
    internal class CzgAutoSettlementSignalsSaveAlgorithm : CzgElementListComponentSaveAlgorithm
                                                           <AutoSettlementSignalsList, AutoSettlementSignal>
    {
        /// <summary>
        /// Null elements write nothing at all; every other element goes through the full parameter
        /// layout below.
        /// </summary>
        protected override void SaveElementData(IETALElementWriter elementWriter, AutoSettlementSignal element)
        {
            if (element == null) return;
            
            SaveSettlementCycleSignals(elementWriter, element);
        }

        private void SaveSettlementCycleSignals(IETALElementWriter elementWriter, AutoSettlementSignal element)
        {
            // The owner lookup can yield null, in which case each ?. below yields null, the IMOS
            // block is skipped and parameter 12 ends up 0.
            var czgConfig = OwnerHelper.GetOwner<CzgConfig2>(element);
            // Finds the matrix entry whose discrete signal is a settlement wrapper around this
            // very element, compared with ==.
            var imos = czgConfig?.Matrix.ImosList.FirstOrDefault(x => x.DiscreteSignal is CzgSettlementDiscreteSignal
                            && ((CzgSettlementDiscreteSignal)x.DiscreteSignal).Signal == element);
            if (imos != null)
            {
                elementWriter.WriteParameter(0, imos.Name_Param.Ru); // Имя сигнала
                elementWriter.WriteParameter(1, imos.Name_Param.En); // Имя сигнала
                
                elementWriter.WriteNamedParameterToResource(0, imos.Name_Param);
                elementWriter.WriteParameter(3, imos.FSAddress);
                
                elementWriter.WriteParameter(6, imos.OscillographyStartEnabled);// Пуск осциллографа
                elementWriter.WriteParameter(7, imos.Oscillography); // Использовать для записи параметров и сигналов в программе «Осциллограф»
                elementWriter.WriteParameter(8, imos.OscillographyStart0to1); // Пуск осциллографа: Переход 0->1 оператором
                elementWriter.WriteParameter(9, imos.OscillographyStart1to0); // Пуск осциллографа: Переход 1->0 оператором
                elementWriter.WriteParameter(10, imos.TransferToLogic); // Передать сигнал в логику
            }

            var serviceSignal = element as ServiceAutoSettlementSignal;
            // Parameter 2 encodes the signal kind: 0 for service signals, and 1 to 4 for
            // user-defined ones, chosen by the class of their cycle signal.
            if (serviceSignal != null) // сервисный
            {
                elementWriter.WriteParameter(2, 0);
                elementWriter.WriteParameter(4, (int)serviceSignal.ServiceCalcCycleSignalType);
            }
            else
            {
                var specificSignal = element as SpecificAutoSettlementSignal;
                if (specificSignal != null) // пользовательский
                {
                    // ReSharper disable once PossibleNullReferenceException
                    var cls = specificSignal.SCycleSignal; // определяем тип сигнала в типизированные параметры
                    switch (cls)
                    {
                        case TelesignalizationReceiving tsr:
                            elementWriter.WriteParameter(2, 1);
                            break;
                        case TelesignalizationCalculated tsc:
                            elementWriter.WriteParameter(2, 2);
                            break;
                        case TelemeasurementReceiving tmr:
                            elementWriter.WriteParameter(2, 3);
                            break;
                        case TelemeasurementCalculated tmc:
                            elementWriter.WriteParameter(2, 4);
                            break;
                    }

                    // A cycle signal of none of the four classes leaves parameter 2 unwritten;
                    // parameter 4 holds the index within its type here, where service signals put
                    // their service type instead.
                    elementWriter.WriteParameter(4, specificSignal.SCycleSignal.IndexOfType);
                    elementWriter.WriteParameter(5, (int)specificSignal.SettlementCycleSignalType);
                }
                else
                {
                    Debug.Assert(false); // иных вариантов у автоматных сигналов не должно быть!
                }

            }
            elementWriter.WriteParameter(11, (int)element.SchemeSignalType);

            var signalInput = czgConfig?.SlowLogicInputs.FirstOrDefault(x => x.Imos == imos);
            if (signalInput == null)
            {
                elementWriter.WriteParameter(12, 0); // вход не используется в айд.схемах
            }
            else
            {
                // Position counts only inputs of the element's scheme signal type and is written
                // 1-based so that 0 can mean unused; e.g. inputs of that type [A, B, C] with B
                // matched give IndexOf 1 and parameter 12 = 2.
                int order = czgConfig.SlowLogicInputs.Where(x => x.SignalType == element.SchemeSignalType)
                    .ToList().IndexOf(signalInput);
                elementWriter.WriteParameter(12, order + 1);
            }
        }
    }
}
