/*
 * Represents a whole protection cabinet configuration. It creates and registers the component
 * lists, supplies the LZG config and integrity manager the base class asks for, and offers derived
 * data such as free vector memory and a client report. Before saving it sorts blocks by address.
 * The DZG methods locate the DZG file beside the configuration's own file and hand off to
 * DZGLoader and DZGSaver.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.CZGLib.CZG.Blocks;
using Melrevio.CZGLib.CZG.Chains;
using Melrevio.CZGLib.CZG.Logic;
using Melrevio.CZGLib.CZG.Matrix;
using Melrevio.CZGLib.CZG.Protects;
using Melrevio.CZGLib.CZG.Registrator;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZGConceptModel.Matrix;
using Melrevio.CZGLib.DZG;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG.Memory;
using System.IO;
using Melrevio.CZGLib.Properties;
using Melrevio.CZGLib.CZG.Program;

namespace Melrevio.CZGLib.CZG
{
	/// <summary>
	/// Конфигурация Шкафа Защиты, представляет файл *.czg
	/// </summary>
	[Serializable]
	public class CZGConfig : CzgConfigBase
	{
		#region Public properies

		/// <summary>
		/// Цеховые интерфейсы
		/// </summary>
		public CZGInterfaceList InterfaceList { get; set; }

		/// <summary>
		/// Блоки ввода-вывода
		/// </summary>
		public CZGBlockList BlockList { get; set; }

		/// <summary>
		/// Цепи
		/// </summary>
		public CZGChainList ChainList { get; set; }

		/// <summary>
		/// Векторы
		/// </summary>
		public CZGVectorList VectorList { get; set; }

		/// <summary>
		/// Защиты
		/// </summary>
		public CZGProtectList ProtectList { get; set; }	
		
		/// <summary>
		/// Программное обеспечение
		/// </summary>
		public CZGSoft Soft { get; set; }
		
		/// <summary>
		/// Матрица
		/// </summary>
		public CZGMatrix Matrix { get; set; }

		/// <summary>
		/// Таймеры
		/// </summary>
		public CZGDTList DTList { get; set; }

		/// <summary>
		/// Частотные группы
		/// </summary>
		public CZGFrequencyGroupList FrequecyGroupList { get; set; }

		/// <summary>
		/// Регистратор
		/// </summary>
		public CZGRegistrator Registrator { get; set; }

		/// <summary>
		/// Каналы АЦП
		/// </summary>
		public CZGADCBlockChannelList ADCBlockChannelList { get; set; }

		/// <summary>
		/// Список контролей
		/// </summary>
		public CZGCheckList CheckList { get; set; }

		/// <summary>
		/// Список счетчиков и ОН
		/// </summary>
		public CZGCounterList CounterList { get; set; }

		/// <summary>
		/// Измерения
		/// </summary>
		public CZGCabinetMeasurandList CabinetMeasurands { get; set; }

		/// <summary>
		/// Вызов измерения
		/// </summary>
		public CZGCallIzmList CallIzmList { get; set; }

		/// <summary>
		/// Матрица отключения
		/// </summary>
		public CZGOffMatrix OffMatrix { get; set; }

		/// <summary>
		/// Програмная обвяззка
		/// </summary>
		public CzgProgramLiningList ProgramLinings { get; set; }

		/// <summary>
		/// Аналоговые входы
		/// </summary>
		public CzgAnalogInputsList AnalogInputs { get; set; }

		/// <summary>
		/// Дискретные входы кабинета
		/// </summary>
		public CzgDigitalCabinetInputList DigitalCabinetInputList { get; set; }

		/// <summary>
		/// Дискретные выходы кабинета
		/// </summary>
		public CzgDigitalCabinetOutputList DigitalCabinetOutputList { get; set; }

		#endregion

		/// <summary>
		/// Runs base component creation first, then constructs each list with this config as owner
		/// and registers them all in one call.
		/// </summary>
		protected override void CreateComponents()
		{
			base.CreateComponents();

			// Each assignment inside the argument list both sets the property and passes the same
			// instance to RegisterComponents, so every property and its registered component are
			// one object; Versions, a base property, is filled here as well.
			RegisterComponents(
				InterfaceList = new CZGInterfaceList(this),
				BlockList = new CZGBlockList(this),
				ChainList = new CZGChainList(this),
				VectorList = new CZGVectorList(this),
				ProtectList = new CZGProtectList(this),
				Soft = new CZGSoft(this),
				Versions = new CZGVersionsList(this),
				Matrix = new CZGMatrix(this),
				DTList = new CZGDTList(this),
				FrequecyGroupList = new CZGFrequencyGroupList(this),
				Registrator = new CZGRegistrator(this),
				ADCBlockChannelList = new CZGADCBlockChannelList(this),
				CheckList = new CZGCheckList(this),
				CounterList = new CZGCounterList(this),
				CabinetMeasurands = new CZGCabinetMeasurandList(this),
				CallIzmList = new CZGCallIzmList(this),
				OffMatrix = new CZGOffMatrix(this),
				ProgramLinings = new CzgProgramLiningList(this),
				AnalogInputs = new CzgAnalogInputsList(this),
				DigitalCabinetInputList = new CzgDigitalCabinetInputList(this),
				DigitalCabinetOutputList = new CzgDigitalCabinetOutputList(this)
				);
		}

		protected override LZGConfig CreateLzgConfig()
		{
			return new LZGConfig();
		}

		protected override ICzgConfigIntegrityManager CreateConfigIntegrityManager()
		{
			return new CzgConfigIntegrityManager();
		}

		public CZGConfig()
		{
			// Accepting changes here makes a newly built config report no pending edits.
			AcceptChanges();
		}

		protected override void OnBeforeSave()
		{
			base.OnBeforeSave();
			// Sorting runs after the base hook, so the block list is in address order once this
			// hook returns.
			BlockList.SortBlocksByAddress();
		}

		public int FreeVectorMemorySpace
		{
			get
			{
				// Starts from half the XY_MPC_BUFFER size minus 0x60; for example, a size of 0x200
				// gives 0x100 - 0x60 = 160.
				int memSpace = LZGConfig.DSPSysAddressMap[DSPSysAddressSpaceBlockIndex.XY_MPC_BUFFER].Size / 2 - 0x60;

				// The v01_Cf_mb_DOS configuration type, or a result of zero or less, falls back to
				// a fixed 0x70 (112).
				if (ConfigType == CzgConfigType.v01_Cf_mb_DOS || memSpace <= 0)
					memSpace = 0x70;

				// The memory that the vector list reports for each vector is subtracted; with 160
				// free and vectors using 40, the value becomes 120, and it can go negative.
				memSpace -= VectorList.Sum(vectorItem => VectorList.GetVectorMemory(vectorItem));

				if (Versions[CZGVersionType.CZG] >= "4.0.2.0")
					memSpace -= FrequecyGroupList.Count - 1;

				return memSpace;
			}
		}

		public override IEnumerable<ICzgProtectInputBinding> GetInputAnalogMeasurements()
		{
			return VectorList;
		}

		public override IEnumerable<ICzgImos> GetMatrixInputs()
		{
			return Matrix;
		}

		public override Dictionary<string, string> GetClientReport()
		{
			var res = new Dictionary<string, string>();

			res.Add(Resources.CzgConfig2_GetClientReport_Delivery_name, Client.DeliveryName);
			if (CzgVersion >= "4.0.0.1")
				res.Add(Resources.CzgConfig2_GetClientReport_Protected_object, Client.ProtectObject);
			res.Add(Resources.CzgConfig2_GetClientReport_Cabinet, Client.Name);
			res.Add(Resources.CzgConfig2_GetClientReport_Unique_cabinet_number, Client.UniqueNum.ToString());
			res.Add(Resources.CzgConfig2_GetClientReport_Cabinet_number, Client.Num.ToString());
			// EHalf.Unique shows the localized single text; any other half prints its integer as
			// two digits, so 1 becomes "01".
			res.Add(Resources.CzgConfig2_GetClientReport_Half_set, Client.Half == EHalf.Unique ? Resources.CzgConfig2_GetClientReport_single : ((int)Client.Half).ToString("00"));

			return res;
		}

    #region DZG shit

    /// <summary>
    /// Загружает DZG файл.
    /// </summary>
    public void LoadDZG()
    {
      // The DZG file name comes from Project and is resolved in the same folder as this
      // configuration's FileName; a missing file throws before any loading.
      string dir = Path.GetDirectoryName(FileName);
      string fullFilename = dir + Path.DirectorySeparatorChar + Project.DZGFileName;
      if (!File.Exists(fullFilename))
        throw new FileNotFoundException("DZG File is not found.");

      LoadDZG(fullFilename);
    }


    /// <summary>
    /// Load DZG file.
    /// </summary>
    public void LoadDZG(string dzgFileName)
    {
      // The existence check runs here too, so callers that pass their own path get the same
      // FileNotFoundException.
      if (!File.Exists(dzgFileName))
        throw new FileNotFoundException("DZG File is not found.");


      DZGLoader.Load(dzgFileName, this);
    }

    public void SaveDZG(CZGVersion appVersion, string userLogin, UInt16[] logic)
    {
      string dir = Path.GetDirectoryName(FileName);
      // Resolves the same DZG path as LoadDZG, then delegates to the overload that takes a path.
      string fullFilename = dir + Path.DirectorySeparatorChar + Project.DZGFileName;

      SaveDZG(fullFilename, appVersion, userLogin);
    }

    /// <summary>
    /// Save DZG LogicList to DZG file.
    /// </summary>
    public void SaveDZG(string dzgFileName, CZGVersion appVersion, string userLogin)
    {
      DZGSaver.Save(this, dzgFileName, appVersion, userLogin);
    }

    #endregion

  }
}
