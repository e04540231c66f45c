/*
 * Extends the configuration writer by one format step. After the inherited Save has written
 * everything it covers, eight more config sections are written in a fixed sequence, each by a
 * writer object built on the spot. Overridden factories replace the writers that the inherited
 * chain uses for blocks, chains, interfaces, matrix, calculated measurings, physical values,
 * project, Ethernet protocols and protects, so every base call to them gets the 4_5_1_2 writer.
 * The new factories are virtual, so a later saver can swap single writers.
 */
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.ElectricityMetering;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.CZG2.Iec61850.ReportBlocks;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.CZG2.PhysicalValuesContainer;
using Melrevio.CZGLib.CZG2.Protocols.Iec104Client;
using Melrevio.CZGLib.CZG2.Registrator;
using Melrevio.CZGLib.CZG2.TWFL;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.CZG2.OperationalControlSettings;
using Melrevio.CZGLib.CZG2.SlowLogic;
using Melrevio.CZGLib.CZG2.SettlementCycle;
using Melrevio.CZGLib.CZG2.DigitalProcessUnit;
using Melrevio.CZGLib.CZG2.LineInterface;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.CZG2.Protocols.Iec104Server;
using Melrevio.CZGLib.CZG2.MeasurementLogger;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.Chains;

namespace Melrevio.CZGLib.CZG2
{
   internal class CzgConfigSaveAlgorithm_4_5_1_2 : CzgConfigSaveAlgorithm_4_5_1_1
   {
      public override void Save(IETALWriter saver, CzgConfig2 czgConfig)
      {
         // base.Save runs first, so the eight sections written below follow all sections from the
         // earlier steps in the saver's output.
         base.Save(saver, czgConfig);

         // Each line creates a writer, uses it for a single Save call and then drops it, so no
         // writer keeps state from one section to the next.
         GetWaveFaultLocationSaveAlgorithm().Save(saver, czgConfig.WaveFaultLocationParameters);
         GetESwitchKeysBlockSaveAlgorithm().Save(saver, czgConfig.ESwitchKeyBlockParameters);
         // GetPhysicalValueListSaveAlgorithm is an override, so the physical value list is written
         // by the 4_5_1_2 variant even though the factory is declared in the base chain.
         GetPhysicalValueListSaveAlgorithm().Save(saver, czgConfig.PhysicalValueList);
         GetElectricityMeteringPointSaveAlgorithm().Save(saver, czgConfig.ElectricityMeteringPointList);
         GetRegistrarLogSaveAlgorithm().Save(saver, czgConfig.RegistratorLogList);
         GetCzgIec104ClientServerSaveAlgorithm().Save(saver, czgConfig.CzgIec104ClientSettings);
         GetBlockStateDiagSaveAlgorithm().Save(saver, czgConfig.BlockStateDiagSignalList);
         GetBlockExtStateSaveAlgorithm().Save(saver, czgConfig.BlockExtStateSignalList);
      }

      protected virtual CzgESwitchKeysBlockSaveAlgorithm GetESwitchKeysBlockSaveAlgorithm()
      {
         return new CzgESwitchKeysBlockSaveAlgorithm();
      }

      protected override CzgBlocksSaveAlgorithm_4_1_0_0 GetBlockListSaveAlgorithm()
      {
         return new CzgBlocksSaveAlgorithm_4_5_1_2();
      }

      protected virtual CzgWaveFaultLocationSaveAlgorithm GetWaveFaultLocationSaveAlgorithm()
      {
         return new CzgWaveFaultLocationSaveAlgorithm();
      }

      protected override CzgChainsSaveAlgorithm_4_1_0_0 GetChainListSaveAlgorithm()
      {
         return new CzgChainsSaveAlgorithm_4_5_1_2();
      }

      protected override CZGInterfaceListSaveAlgorithm GetInterfaceListSaveAlgorithm()
      {
         return new CzgInterfacesSaveAlgorithm_4_5_1_2();
      }

      protected override CzgMatrixSaveAlgorithm_4_1_0_0 GetMatrixSaveAlgorithm()
      {
         return new CzgMatrixSaveAlgorithm_4_5_1_2();
      }

      protected override CalculatedMeasuringListSaveAlgorithm_4_1_0_0 GetCalculatedMeasuringListSaveAlgorithm()
      {
         return new CalculatedMeasuringListSaveAlgorithm_4_5_1_2();
      }

      protected override CzgPhysicalValueListSaveAlgorithm GetPhysicalValueListSaveAlgorithm()
      {
         return new CzgPhysicalValueListSaveAlgorithm_4_5_1_2();
      }

      protected virtual ElectricityMeteringPointSaveAlgorithm GetElectricityMeteringPointSaveAlgorithm()
      {
         return new ElectricityMeteringPointSaveAlgorithm();
      }

      protected override CZGProjectSaveAlgorithm GetProjectSaveAlgorithm()
      {
         return new CZGProjectSaveAlgorithm_4_5_1_2();
      }

      protected virtual CzgMeasurementLoggerSaveAlgorithm GetRegistrarLogSaveAlgorithm()
      {
         return new CzgMeasurementLoggerSaveAlgorithm();
      }
      /// <summary>
      /// This replaces the Ethernet protocol list writer that the base chain uses. The returned
      /// object must be usable as CzgEthernetProtocolListSaveAlgorithm.
      /// </summary>
      protected override CzgEthernetProtocolListSaveAlgorithm GetCzgEthernetProtocolsSaveAlgorithm()
      {
         return new CzgEthernetProtocolListSaveAlgorithm_4_5_1_2();
      }

      /// <summary>
      /// The return type is the concrete 4_5_1_2 class, so an override has to return this class or
      /// one derived from it.
      /// </summary>
      protected virtual CzgIec104ClientServerSaveAlgorithm_4_5_1_2 GetCzgIec104ClientServerSaveAlgorithm()
      {
         return new CzgIec104ClientServerSaveAlgorithm_4_5_1_2();
      }

      protected virtual CzgBlockStateDiagSaveAlgorithm GetBlockStateDiagSaveAlgorithm()
      {
         return new CzgBlockStateDiagSaveAlgorithm();
      }

      protected virtual CzgBlockExtStateSaveAlgorithm GetBlockExtStateSaveAlgorithm()
      {
         return new CzgBlockExtStateSaveAlgorithm();
      }

      protected override CzgProtectsListSaveAlgorithm_4_1_0_0 GetProtectListSaveAlgorithm()
      {
         return new CzgProtectsListSaveAlgorithm_4_5_1_2();
      }
   }
}
