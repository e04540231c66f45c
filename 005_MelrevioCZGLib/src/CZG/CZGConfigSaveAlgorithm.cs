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
	/// Алгоритм сохранения конфигурации в файл.
	/// </summary>
    [SupportedCZGVersions(From = "4.0.0.0", To = "4.0.1.1")]
    class CZGConfigSaveAlgorithm : ICzgConfigSaveAlgorithm
    {
        /// <summary>
		/// Сохраняет конфигурацию в файл.
		/// </summary>
		/// <param name="saver">IETAL-писатель.</param>
		/// <param name="czgConfig">Конфигурация.</param>
		public virtual void Save(IETALWriter saver, CZGConfig czgConfig)
        {
            // Components are written in this fixed order, which is the file layout the readers for
            // these versions expect. Do not reorder.
            GetVersionsSaveAlgorithm().Save(saver, czgConfig.Versions);
            GetClientSaveAlgorithm().Save(saver, czgConfig.Client);
            // Soft is written third here but loaded last; the save order and the load order are
            // independent.
            GetSoftSaveAlgorithm().Save(saver, czgConfig.Soft);
            GetProjectSaveAlgorithm().Save(saver, czgConfig.Project);
            GetADCBlockChannelListSaveAlgorithm().Save(saver, czgConfig.ADCBlockChannelList);
            GetCheckListSaveAlgorithm().Save(saver, czgConfig.CheckList);
            GetCounterListSaveAlgorithm().Save(saver, czgConfig.CounterList);
            GetDTListSaveAlgorithm().Save(saver, czgConfig.DTList);
            GetChainListSaveAlgorithm().Save(saver, czgConfig.ChainList);
            GetVectorListSaveAlgorithm().Save(saver, czgConfig.VectorList);
            GetProtectListSaveAlgorithm().Save(saver, czgConfig.ProtectList);
            GetCabinetMeasurandsSaveAlgorithm().Save(saver, czgConfig.CabinetMeasurands);
            GetCallIzmSaveAlgorithm().Save(saver, czgConfig.CallIzmList);
            // Additional protection data is written in a second pass after the measurement call
            // list, not together with the protection list. The file position of this block
            // matters.
            GetProtectListSaveAlgorithm().SaveAdditionalData(saver, czgConfig.ProtectList);
            GetIMOSListSaveAlgorithm().Save(saver, czgConfig.Matrix);
            // The block list is written last even though it is loaded before the chains.
            GetBlockListSaveAlgorithm().Save(saver, czgConfig.BlockList);
        }

        /// <summary>
		/// Возвращает алгоритм сохранения для версии конфигурации.
		/// </summary>
		protected virtual CZGVersionsSaveAlgorithm GetVersionsSaveAlgorithm()
        {
            // Each Get*SaveAlgorithm factory returns a new instance per call; a subclass for a
            // later file version overrides the ones whose format changed.
            return new CZGVersionsSaveAlgorithm();
        }

        /// <summary>
		/// Возвращает алгоритм сохранения клиента конфигурации.
		/// </summary>
		protected virtual CZGClientSaveAlgorithm GetClientSaveAlgorithm()
        {
            return new CZGClientSaveAlgorithm();
        }

        /// <summary>
        /// Возвращает алгоритм сохранения софта КРЗ.
        /// </summary>
        protected virtual CZGSoftSaveAlgorithm GetSoftSaveAlgorithm()
        {
            return new CZGSoftSaveAlgorithm();
        }
        
        /// <summary>
		/// Возвращает алгоритм сохранения оппанели.
		/// </summary>
		protected virtual CZGProjectSaveAlgorithm GetProjectSaveAlgorithm()
        {
            return new CZGProjectSaveAlgorithm();
        }

        /// <summary>
		/// Возвращает алгоритм сохранения дискретов.
		/// </summary>
		protected virtual CZGDTListSaveAlgorithm GetDTListSaveAlgorithm()
        {
            return new CZGDTListSaveAlgorithm();
        }

        /// <summary>
		/// Возвращает алгоритм сохранения списка блоков.
		/// </summary>
		protected virtual CZGBlockListSaveAlgorithm GetBlockListSaveAlgorithm()
        {
            return new CZGBlockListSaveAlgorithm();
        }

        /// <summary>
		/// Возвращает алгоритм сохранения списка цепей.
		/// </summary>
		protected virtual CZGChainListSaveAlgorithm GetChainListSaveAlgorithm()
        {
            return new CZGChainListSaveAlgorithm();
        }

        /// <summary>
		/// Возвращает алгоритм сохранения списка векторов.
		/// </summary>
		protected virtual CZGVectorListSaveAlgorithm GetVectorListSaveAlgorithm()
        {
            return new CZGVectorListSaveAlgorithm();
        }

        /// <summary>
		/// Возвращает алгоритм сохранения списка защит.
		/// </summary>
		protected virtual CZGProtectListSaveAlgorithm GetProtectListSaveAlgorithm()
        {
            // This is called twice per Save, so Save and SaveAdditionalData run on different
            // instances and cannot share state through the instance.
            return new CZGProtectListSaveAlgorithm();
        }

        /// <summary>
        /// Возвращает алгоритм сохранения матрицы ИМОС.
        /// </summary>
        protected virtual CZGMatrixSaveAlgorithm GetIMOSListSaveAlgorithm()
        {
            return new CZGMatrixSaveAlgorithm();
        }

        /// <summary>
        /// Возвращает алгоритм сохранения списка каналов АЦП.
        /// </summary>
        protected virtual CZGADCBlockChannelListSaveAlgorithm GetADCBlockChannelListSaveAlgorithm()
        {
            return new CZGADCBlockChannelListSaveAlgorithm();
        }

        /// <summary>
        /// Возвращает алгоритм сохранения контрольных сумм.
        /// </summary>
        protected virtual CZGCheckListSaveAlgorithm GetCheckListSaveAlgorithm()
        {
            return new CZGCheckListSaveAlgorithm();
        }

        /// <summary>
        /// Возвращает алгоритм сохранения признаков целостности конфигурации.
        /// </summary>
        protected virtual CZGCounterListSaveAlgorithm GetCounterListSaveAlgorithm()
        {
            return new CZGCounterListSaveAlgorithm();
        }

        /// <summary>
		/// Возвращает алгоритм сохранения мер-измерителей.
		/// </summary>
		protected virtual CZGCabinetMeasurandsSaveAlgorithm GetCabinetMeasurandsSaveAlgorithm()
        {
            return new CZGCabinetMeasurandsSaveAlgorithm();
        }

        /// <summary>
		/// Возвращает алгоритм сохранения списка вызовов измерений.
		/// </summary>
		protected virtual CZGCallIzmSaveAlgorithm GetCallIzmSaveAlgorithm()
        {
            return new CZGCallIzmSaveAlgorithm();
        }

        /// <summary>
        /// Interface entry point; the cast throws InvalidCastException for any config that is not a
        /// CZGConfig.
        /// </summary>
        public void Save(IETALWriter saver, ICzgConfig czgConfig)
        {
            this.Save(saver, (CZGConfig)czgConfig);
        }
    }
}
