using System;

using Melrevio.CZGLib.CZG.Chains;
using Version = Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.CZG.Blocks;
using Melrevio.CZGLib.CZG.Matrix;
using Melrevio.CZGLib.CZG.Protects;
using Melrevio.CZGLib.CZG.Logic;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG.Program;

namespace Melrevio.CZGLib.CZG
{
    /// <summary>
	/// Алгоритм загрузки конфигурации.
	/// </summary>
    [SupportedCZGVersions(From = "4.0.0.0", To = "4.0.1.1")]
    class CZGConfigLoadAlgorithm : CzgConfigLoadAlgorithmBase
    {
        /// <summary>
        /// Действия выполняемы после загрузки конфигурации.
        /// </summary>
        /// <param name="czgConfig">Конфигурация.</param>
        protected virtual void AfterLoaded(CZGConfig czgConfig)
        {
            // Runs the shared post-load steps of the base class; overrides should call this so
            // those steps are not skipped.
            base.AfterLoaded(czgConfig);
        }

        /// <summary>
        /// Sealed bridge from the interface-typed hook to the typed overload, so subclasses
        /// override only the CZGConfig version. The cast throws InvalidCastException for any other
        /// ICzgConfig.
        /// </summary>
        protected sealed override void AfterLoaded(ICzgConfig config)
        {
            AfterLoaded((CZGConfig)config);
        }

        /// <summary>
		/// Создает очередь компонентов для загрузки.
		/// </summary>
		/// <param name="loader">IETAL-читатель.</param>
		/// <param name="config">Конфигурация.</param>
        protected sealed override void BuildConfigLoadAlogrithm(IETALReader loader, ICzgConfig config)
        {
            // Sealed bridge to the typed overload; a config that is not a CZGConfig fails here
            // with InvalidCastException.
            BuildConfigLoadAlogrithm(loader, (CZGConfig)config);
        }

        /// <summary>
		/// Создает очередь компонентов для загрузки.
		/// </summary>
		/// <param name="loader">IETAL-читатель.</param>
		/// <param name="config">Конфигурация.</param>
        protected virtual void BuildConfigLoadAlogrithm(IETALReader loader, CZGConfig config)
        {
            // Components are queued in this order, and it differs from the save order in
            // CZGConfigSaveAlgorithm (Soft last here, BlockList before chains). The reader and the
            // load-state prerequisites rely on this queue, so reordering can leave a component
            // waiting on one queued after it.
            AddLoadingComponent(config.Versions, GetVersionsLoadAlgorithm());
            AddLoadingComponent(config.Client, GetClientLoadAlgorithm());
            AddLoadingComponent(config.Project, GetProjectLoadAlgorithm());
            AddLoadingComponent(config.ADCBlockChannelList, GetADCBlockChannelListLoadAlgorithm());
            AddLoadingComponent(config.DTList, GetDTListLoadAlgorithm());
            AddLoadingComponent(config.CheckList, GetCheckListLoadAlgorithm());
            AddLoadingComponent(config.CounterList, GetCounterListLoadAlgorithm());
            AddLoadingComponent(config.BlockList, GetBlockListLoadAlgorithm());
            AddLoadingComponent(config.ChainList, GetChainListLoadAlgorithm());
            AddLoadingComponent(config.VectorList, GetVectorListLoadAlgorithm());
            AddLoadingComponent(config.ProtectList, GetProtectListLoadAlgorithm());
            AddLoadingComponent(config.CabinetMeasurands, GetCabinetMeasurandsLoadAlgorithm());
            AddLoadingComponent(config.CallIzmList, GetCallIzmLoadAlgorithm());
            // Matrix and Soft are queued last, after every list they may refer to has been queued.
            AddLoadingComponent(config.Matrix, GetIMOSListLoadAlgorithm());
            AddLoadingComponent(config.Soft, GetSoftLoadAlgorithm());
        }

        /// <summary>
        /// Возвращает алгоритм загрузки блока для работы с версией схемы КРЗ.
        /// </summary>
        protected virtual CZGVersionsLoadAlgorithm GetVersionsLoadAlgorithm()
        {
            // Each Get*LoadAlgorithm factory returns a new instance per call; a subclass for a
            // later file version overrides only the factories whose format changed.
            return new CZGVersionsLoadAlgorithm();
        }

        /// <summary>
        /// Возвращает алгоритм загрузки блока для работы с клиентом.
        /// </summary>
        protected virtual CZGClientLoadAlgorithm GetClientLoadAlgorithm()
        {
            return new CZGClientLoadAlgorithm();
        }

        /// <summary>
        /// Возвращает алгоритм загрузки блока для работы с софтом.
        /// </summary>
        protected virtual CZGSoftLoadAlgorithm GetSoftLoadAlgorithm()
        {
            return new CZGSoftLoadAlgorithm();
        }

        /// <summary>
        /// Возвращает алгоритм загрузки блока для работы с оппанелью.
        /// </summary>
        protected virtual CZGProjectLoadAlgorithm GetProjectLoadAlgorithm()
        {
            return new CZGProjectLoadAlgorithm();
        }

        /// <summary>
        /// Возвращает алгоритм загрузки блока для работы со списком блоков.
        /// </summary>
        protected virtual CZGBlockListLoadAlgorithm GetBlockListLoadAlgorithm()
        {
            return new CZGBlockListLoadAlgorithm();
        }

        /// <summary>
        /// Возвращает алгоритм загрузки блока для работы со списком цепей.
        /// </summary>
        protected virtual CZGChainListLoadAlgorithm GetChainListLoadAlgorithm()
        {
            return new CZGChainListLoadAlgorithm();
        }

        /// <summary>
        /// Возвращает алгоритм загрузки блока для работы со списком векторов.
        /// </summary>
        protected virtual CZGVectorListLoadAlgorithm GetVectorListLoadAlgorithm()
        {
            return new CZGVectorListLoadAlgorithm();
        }

        /// <summary>
        /// Возвращает алгоритм загрузки блока для работы со списком защит.
        /// </summary>
        protected virtual CZGProtectListLoadAlgorithm GetProtectListLoadAlgorithm()
        {
            return new CZGProtectListLoadAlgorithm();
        }

        /// <summary>
		/// Возвращает алгоритм загрузки блока для работы с матрицей ИМОС.
		/// </summary>
		protected virtual CZGMatrixLoadAlgorithm GetIMOSListLoadAlgorithm()
        {
            return new CZGMatrixLoadAlgorithm();
        }

        /// <summary>
		/// Возвращает алгоритм загрузки блока для работы с дискретами.
		/// </summary>
		protected virtual CZGDTListLoadAlgorithm GetDTListLoadAlgorithm()
        {
            return new CZGDTListLoadAlgorithm();
        }

        /// <summary>
		/// Возвращает алгоритм загрузки блока для работы со списком каналов АЦП.
		/// </summary>
		protected virtual CzgAdcBlockChannelListLoadAlgorithm GetADCBlockChannelListLoadAlgorithm()
        {
            return new CzgAdcBlockChannelListLoadAlgorithm();
        }

        /// <summary>
		/// Возвращает алгоритм загрузки блока для работы с контрольными суммами.
		/// </summary>
		protected virtual CZGCheckListLoadAlgorithm GetCheckListLoadAlgorithm()
        {
            return new CZGCheckListLoadAlgorithm();
        }
        /// <summary>
        /// Возвращает алгоритм загрузки блока для работы с признаками целостности конфигурации.
        /// </summary>
        protected virtual CZGCounterListLoadAlgorithm GetCounterListLoadAlgorithm()
        {
            return new CZGCounterListLoadAlgorithm();
        }

        /// <summary>
		/// Возвращает алгоритм загрузки блока для работы с мерами - измерителями.
		/// </summary>
		protected virtual CZGCabinetMeasurandsLoadAlgorithm GetCabinetMeasurandsLoadAlgorithm()
        {
            return new CZGCabinetMeasurandsLoadAlgorithm();
        }

        /// <summary>
		/// Возвращает алгоритм загрузки блока для работы со списком вызовов измерений.
		/// </summary>
		protected virtual CZGCallIzmLoadAlgorithm GetCallIzmLoadAlgorithm()
        {
            return new CZGCallIzmLoadAlgorithm();
        }
    }
}
