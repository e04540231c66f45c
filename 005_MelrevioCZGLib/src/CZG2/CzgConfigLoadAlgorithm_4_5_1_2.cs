/*
 * Extends the configuration loader by one more step. After the inherited chain has set up its
 * sections, it pairs eight more config sections with the reader objects that load them. It also
 * swaps in newer reader variants for sections that the inherited chain already handles. The
 * overrides work through virtual dispatch, so any call the base makes to those factory methods
 * gets the variant returned here. The new virtual factories let a derived loader replace these
 * readers in turn. Each factory call builds a fresh reader, so no reader state is shared between
 * calls.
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
using Syrotec.AltFXtension;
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
   internal class CzgConfigLoadAlgorithm_4_5_1_2 : CzgConfigLoadAlgorithm_4_5_1_1
   {
      protected override void BuildConfigLoadAlogrithm(IETALReader reader, CzgConfig2 config)
      {
         // The base call runs first, so the sections it registers come before the eight added
         // below. The reader is only passed on to base; this method itself just reads properties
         // of config.
         base.BuildConfigLoadAlogrithm(reader, config);

         // Each call gives AddLoadingComponent one section object taken from config together with
         // a newly built reader for it. The section objects are the ones present on config when
         // this method runs.
         AddLoadingComponent(config.ESwitchKeyBlockParameters, GetESwitchKeysBlockLoadAlgorithm());
         AddLoadingComponent(config.PhysicalValueList, GetCzgPhysicalValueListLoadAlgorithm());
         AddLoadingComponent(config.ElectricityMeteringPointList, GetElectricityMeteringPointLoadAlgorithm());
         AddLoadingComponent(config.RegistratorLogList, GetRegistrarLogLoadAlgorithm());
         AddLoadingComponent(config.CzgIec104ClientSettings, GetIec104ClientServerLoadAlgorithm());
         AddLoadingComponent(config.WaveFaultLocationParameters, GetWaveslocationLoadAlgorithm());
         AddLoadingComponent(config.BlockStateDiagSignalList, GetBlockStateDiagLoadAlgorithm());
         AddLoadingComponent(config.BlockExtStateSignalList, GetBlockExtStateLoadAlgorithm());
      }

      /// <summary>
      /// This factory is virtual, so a later loader can supply a different reader for
      /// ESwitchKeyBlockParameters without changing the registration sequence above.
      /// </summary>
      protected virtual CzgESwitchKeysBlockLoadAlgorithm GetESwitchKeysBlockLoadAlgorithm()
      {
         return new CzgESwitchKeysBlockLoadAlgorithm();
      }

      /// <summary>
      /// The declared return type is still the base variant, so the 4_5_1_2 matrix reader has to be
      /// usable as CzgMatrixLoadAlgorithm_4_1_0_0. CzgConfigLoadAlgorithm_4_5_1_3 overrides this
      /// method again with its own variant.
      /// </summary>
      protected override CzgMatrixLoadAlgorithm_4_1_0_0 GetMatrixLoadAlgorithm()
      {
         return new CzgMatrixLoadAlgorithm_4_5_1_2();
      }

      protected override CzgBlocksLoadAlgorithm_4_1_0_0 GetBlockListLoadAlgorithm()
      {
         return new CzgBlocksLoadAlgorithm_4_5_1_2();
      }

      protected override CzgChainsLoadAlgorithm_4_1_0_0 GetChainListLoadAlgorithm()
      {
         return new CzgChainsLoadAlgorithm_4_5_1_2();
      }

      protected virtual CzgWavesLocationLoadAlgorithm GetWaveslocationLoadAlgorithm()
      {
         return new CzgWavesLocationLoadAlgorithm();
      }

      protected override CZGInterfaceListLoadAlgorithm GetInterfaceLoadAlgorithm()
      {
         return new CzgInterfacesLoadAlgorithm_4_5_1_2();
      }
      protected override CalculatedMeasuringListLoadAlgorithm_4_1_0_0 GetCalculatedMeasuringListLoadAlgorithm()
      {
         return new CalculatedMeasuringListLoadAlgorithm_4_5_1_2();
      }

      protected override CzgPhysicalValueListLoadAlgorithm GetCzgPhysicalValueListLoadAlgorithm()
      {
         return new CzgPhysicalValueListLoadAlgorithm_4_5_1_2();
      }

      protected virtual ElectricityMeteringPointLoadAlgorithm GetElectricityMeteringPointLoadAlgorithm()
      {
         return new ElectricityMeteringPointLoadAlgorithm();
      }

      protected override CZGProjectLoadAlgorithm GetProjectLoadAlgorithm()
      {
         return new CZGProjectLoadAlgorithm_4_5_1_2();
      }

      protected virtual CzgMeasurementLoggerLoadAlgorithm GetRegistrarLogLoadAlgorithm()
      {
         return new CzgMeasurementLoggerLoadAlgorithm();
      }

      /// <summary>
      /// The return type names the concrete 4_5_1_2 class, so any override in a later loader has to
      /// return an instance of this class or of a class derived from it.
      /// </summary>
      protected virtual CzgIec104ClientServerLoadAlgorithm_4_5_1_2 GetIec104ClientServerLoadAlgorithm()
      {
         return new CzgIec104ClientServerLoadAlgorithm_4_5_1_2();
      }

      protected override IecDataSetListLoadAlgorithm GetIec61850DataSetListLoadAlgorithm()
      {
         return new IecDataSetListLoadAlgorithm_4_5_1_2();
      }

      protected virtual CzgBlockStateDiagLoadAlgorithm GetBlockStateDiagLoadAlgorithm()
      {
         return new CzgBlockStateDiagLoadAlgorithm();
      }

      protected virtual CzgBlockExtStateLoadAlgorithm GetBlockExtStateLoadAlgorithm()
      {
         return new CzgBlockExtStateLoadAlgorithm();
      }

      protected override CzgProtectsListLoadAlgorithm_4_1_0_0 GetProtectListLoadAlgorithm()
      {
         return new CzgProtectsListLoadAlgorithm_4_5_1_2();
      }
   }
}
