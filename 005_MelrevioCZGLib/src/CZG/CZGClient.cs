/*
 * Holds one client record as a CZGComponent. Its values live in parameter objects created in the
 * constructor, and each public property reads and writes them through GetCzgParameterValue and
 * SetCzgParameterValue. The encrypted FunctionalityCode drives a family of Is... flags: each one
 * decrypts the stored code and compares the text to a fixed number, and FuncCode parses that text.
 * The version properties form a reset chain, from VerConfGlobal to VerConfGenerated to
 * VerConfSetting. Companion types hold the lists of protected objects and sub-objects and the
 * day/month/year terminal dates, and the MoveUp/MoveDown methods reorder the owning CzgConfig2's
 * additional-information list.
 */
using System;
using System.Collections.Generic;

namespace Melrevio.CZGLib.CZG
{
    using System.Collections;

    using Melrevio.CZGLib.CZG2;
    using Melrevio.Common;

    /// <summary>
    /// Serializable client record; the config field is marked NonSerialized, so after
    /// deserialization it is null until something assigns it again.
    /// </summary>
    [Serializable]
    public class CZGClient : CZGComponent
    {
        #region Константы
        
        /// <summary>
        /// Returned by ComponentName; the save algorithm names the component's written section with
        /// this value.
        /// </summary>
        public const string _ComponentName = "Client";

        #endregion

        /// <summary>
        /// Конфигурация
        /// </summary>
        [NonSerialized]
        public CzgConfig2 config;

        /// <summary>
        /// Every parameter is created before any property setter is used, because StationCode,
        /// FunctionalityCode, VoltageClass and the two date-term properties all store their values
        /// through these parameter objects.
        /// </summary>
        public CZGClient( CzgConfigBase owner ) : base( owner )
        {
            // Language-string parameters start from three empty strings, and most of them are
            // given OnNameChanged.
            DeliveryName_Param = CreateLangStringParameter( "", "", "", OnNameChanged );
            Name_Param = CreateLangStringParameter( "", "", "", OnNameChanged );
            CubicleName_Param = CreateLangStringParameter( "", "", "", OnNameChanged );
            Num_Param = CreateCzgParameter( 0, OnNameChanged );
            // Half starts as EHalf.Unique and, unlike most parameters here, is created without
            // OnNameChanged.
            Half_Param = CreateCzgParameter( EHalf.Unique );
            UniqueNum_Param = CreateCzgParameter( 0, OnNameChanged );
            ProtectObject_Param = CreateLangStringParameter( "", "", "", OnNameChanged );
            VerFs_Param = CreateCzgParameter( 0, OnNameChanged );
            VerConfGlobal_Param = CreateCzgParameter( 0, OnNameChanged );
            // These two versions get no start value and no handler; they are reset by the
            // VerConfGlobal and VerConfGenerated setters.
            VerConfGenerated_Param = CreateCzgParameter<int>();
            VerConfSetting_Param = CreateCzgParameter<int>();
            VerFsDescriptionRu_Param = CreateCzgParameter( string.Empty, OnNameChanged );
            VerFsDescriptionEn_Param = CreateCzgParameter( string.Empty, OnNameChanged );
            // Unlike Ru and En, the Es description is created without an initial value or
            // OnNameChanged.
            VerFsDescriptionEs_Param = CreateCzgParameter<string>();
            StationCode_Param = CreateCzgParameter<string>();
            // Assigned through the property rather than the parameter factory, so the default goes
            // through SetCzgParameterValue like any later value.
            StationCode = "0";
            FunctionalityCode_Param = CreateCzgParameter<string>();
            // Runs the full FunctionalityCode setter. The value is longer than two characters, so
            // FunctionalityCodeDecrypted is filled here, the operational-control check against
            // Owner runs, and FunctionalityCodeEventHandler is invoked.
            FunctionalityCode = "2030 45C 2014 2E 438 69 425 43E";
            HwRev_Param = CreateLangStringParameter( "", "", "", OnNameChanged );
            VoltageClass_Param = CreateCzgParameter<object>();
            CzgDateFactory_Param = CreateCzgParameter<CZGDataFactoryTerm>();
            CzgDateRelease_Param = CreateCzgParameter<CZGDataFactoryTerm>();
            // Stores a boxed int zero, so VoltageClass starts as a value and not as null.
            VoltageClass = (object)0;

            
            // Each assignment expression yields the new object, so the instances registered as
            // children are the same ones stored. The two date terms go through their properties,
            // which is why CzgDateFactory_Param and CzgDateRelease_Param must already exist at
            // this point.
            RegisterChildEntities(
                ProtectObjectList = new CzgProtectObjectList( this ),
                ProtectSubObjects = new CzgProtectSubObjectsList( this ),
                czgDateFactoryTerm = new CZGDataFactoryTerm(), 
                czgDateReleaseTerm = new CZGDataFactoryTerm());

            TerEnSystem_Param = CreateLangStringParameter( "", "", "", OnNameChanged );
            SubElEnIndustry_Param = CreateLangStringParameter( "", "", "", OnNameChanged );

            // Null when the owner is some other CzgConfigBase; MoveUpAdditionalInformation and
            // MoveDownAdditionalInformation read config.AdditionalInformationList directly.
            config = owner as Melrevio.CZGLib.CZG2.CzgConfig2;
        }


        #region Свойства и поля компонента

        public override string ComponentName => _ComponentName;

        /// <summary>
        /// Only forwards to the base; this is the method handed to most parameter factories in the
        /// constructor, so any extra reaction to their changes belongs here.
        /// </summary>
        protected internal override void OnNameChanged()
        {
            base.OnNameChanged();
        }

        #region ОСНОВНЫЕ ПОЛЯ

        #region Code
        public LangStringParameter HwRev_Param { get; private set; }

        public string HwRev
        {
            get { return GetCzgParameterValue(HwRev_Param); }
            set
            {
                SetCzgParameterValue( HwRev_Param, value );
            }
        }

        public LangStringParameter DeliveryName_Param { get; private set; }

        public string DeliveryName
        {
            get { return GetCzgParameterValue( DeliveryName_Param ); }
            set
            {
                SetCzgParameterValue( DeliveryName_Param, value );
            }
        }

		/// <summary>
		/// Created without a handler; the constructor gives it "0".
		/// </summary>
		public ICzgParameter<string> StationCode_Param { get; private set; }
		public string StationCode
		{
            get { return GetCzgParameterValue( StationCode_Param ); }
			set { SetCzgParameterValue( StationCode_Param, value ); }
		}

	    /// <summary>
	    /// Raised after every FunctionalityCode assignment, with null event arguments.
	    /// </summary>
	    public event EventHandler FunctionalityCodeEventHandler;
	    public ICzgParameter<string> FunctionalityCode_Param { get; private set; }
	    public string FunctionalityCode
		{
			get { return GetCzgParameterValue( FunctionalityCode_Param ); }
			set
			{
                SetCzgParameterValue( FunctionalityCode_Param, value );
                // Values of two characters or fewer, such as "0", are not decrypted and leave
                // FunctionalityCodeDecrypted as it was.
                if ( ( value != null ) && ( value.Length > 2 ) )
					FunctionalityCodeDecrypted = Cryptography.Decrypt( value, "" ).Trim();

			    Melrevio.CZGLib.CZG2.CzgConfig2 c = Owner as Melrevio.CZGLib.CZG2.CzgConfig2;
			    Melrevio.CZGLib.CZG2.CzgConfig2 config2 = c;
			    // Turns on operational control settings only when the owner is a CzgConfig2 that
			    // supports it and the new code makes IsLAPNU true; this setter never turns the
			    // flag off.
			    if (c != null && config2.OperationalControlSupported() && IsLAPNU)
			    {
			        config2.Soft.OperationalControlSettingsEnabled = true;
			    }
			    FunctionalityCodeEventHandler?.Invoke(this, null);
			}
		}


		/// <summary>
		/// Проверка, заполнено ли поле "КФ устройства"
		/// </summary>
		public bool IsEmptyFunctionalityCode
		{
			get
			{
				// True for "0", for the constructor's default code, or when the code decrypts to
				// blank text; the first two cases return before any decryption is done.
				return FunctionalityCode == "0" || 
					FunctionalityCode == "2030 45C 2014 2E 438 69 425 43E" ||
					string.IsNullOrWhiteSpace( Cryptography.Decrypt( FunctionalityCode, "" ).Trim() );
			}
		}
        
        /// <summary>
        /// Расшифрованный код функциональности
        /// </summary>
        public string FunctionalityCodeDecrypted { get; private set; }
		#endregion

        #region Name

        /// <summary>
        /// Проверка является ли ИПФ monolith_lapnu_v2011 или monolith_lapnu_v2012
        /// (при таком исполнении функциональности
        /// будет формироваться ручной интерфейс)
        /// </summary>
        public bool IsLAPNU
        {
            get
            {
                // Decrypts the stored code on every read; "0" is rejected before Decrypt is
                // called, and the decrypted text must equal "6" exactly, with no trimming, unlike
                // IsEmptyFunctionalityCode.
                return FunctionalityCode != "0" &&
                    Cryptography.Decrypt(FunctionalityCode, "") == "6";
            }
        }

        public bool IsUPASK
        {
            get
            {
                // Same pattern as IsLAPNU, matching "7".
                return FunctionalityCode != "0" &&
                       Cryptography.Decrypt(FunctionalityCode, "") == "7";
            }
        }

        public bool IsRAS
        {
            get
            {
                // Same pattern as IsLAPNU, matching "3".
                return FunctionalityCode != "0" &&
                    Cryptography.Decrypt(FunctionalityCode, "") == "3";
            }
        }

        /// <summary>
        /// Проверка поддержки группы Имена сигналов управления
        /// </summary>
        public bool IsControlSignalNameSupported
        {
            get
            {
                // Evaluates up to three flags, each decrypting the code again, and stops at the
                // first true one.
                return IsRAS || IsUPASK || IsDigitalInterfaceUnit;
            }
        }
        /// <summary>
        /// Проверка поддержки группы Имена сигналов управления без учета АдА
        /// </summary>
        public bool IsControlSignalNameNoRASSupported
        {
            get
            {
                // Same as IsControlSignalNameSupported but leaves out IsRAS.
                return IsUPASK || IsDigitalInterfaceUnit;
            }
        }

        /// <summary>
        /// Проверка является ли ИПФ monolith_wavefault_v2012
        /// (при таком исполнении функциональности
        /// будет формироваться график А24)
        /// </summary>
        public bool IsWaveFault
        {
            get
            {
                // Same pattern as IsLAPNU, matching "11".
                return FunctionalityCode != "0" &&
                    Cryptography.Decrypt(FunctionalityCode, "") == "11";
            }
        }

        /// <summary>
        /// Проверка является ли ИПФ monolith_ski_v2015
        /// </summary>
        public bool IsSKI
        {
            get
            {
                // Same pattern as IsLAPNU, matching "10".
                return FunctionalityCode != "0" &&
                    Cryptography.Decrypt(FunctionalityCode, "") == "10";
            }
        }

        public bool IsDigitalInterfaceUnit
        {
            get
            {
                // Same pattern as IsLAPNU, matching "12".
                return FunctionalityCode != "0" &&
                       Cryptography.Decrypt(FunctionalityCode, "") == "12";
            }
        }

        public bool IsRZA
        {
            get
            {
                // Same pattern as IsLAPNU, matching "1".
                return FunctionalityCode != "0" &&
                    Cryptography.Decrypt(FunctionalityCode, "") == "1";
            }
        }

        public bool IsWaveFaultOrRAS
        {
            get
            {
                // Short-circuits, so IsWaveFault is only decrypted when IsRAS is false.
                return IsRAS || IsWaveFault;
            }
        }

        public bool IsRASOrRZA
        {
            get
            {
                // Short-circuits, so IsRZA is only decrypted when IsRAS is false.
                return IsRAS || IsRZA;
            }
        }
        /// <summary>
        /// Числовой код ИПФ
        /// </summary>
        public int FuncCode
        {
            get
            {
                // For example, a code that decrypts to "11" gives 11. A stored "0", or a code that
                // decrypts to non-numeric text, gives 0.
                if ( FunctionalityCode != "0" )
                {
                    int outValue;
                    if (int.TryParse(Cryptography.Decrypt(FunctionalityCode, ""), out outValue))
                    {
                        return outValue;
                    }
                }

                return 0;
            }
        }

        public LangStringParameter Name_Param { get; private set; }
        public LangStringParameter CubicleName_Param { get; private set; }

        public string Name
        {
            get { return GetCzgParameterValue(Name_Param); }
            set
            {
                SetCzgParameterValue( Name_Param, value );
            }
        }

        public string CubicleName
        {
            get { return GetCzgParameterValue(CubicleName_Param); }
            set
            {
                SetCzgParameterValue(CubicleName_Param, value);
            }
        }

        /// <summary>
        /// Д Подключения - номер линии
        /// </summary>
        public ICzgParameter<int> Num_Param { get; private set; }

        /// <summary>
        /// Номер линии
        /// </summary>
        public int Num
        {
            get { return GetCzgParameterValue( Num_Param ); }
            set {
                SetCzgParameterValue( Num_Param, value );
            }
        }

        /// <summary>
        /// Д Подключения - полукомплект
        /// </summary>
        public ICzgParameter<EHalf> Half_Param { get; private set; }

        /// <summary>
        /// Полукомплект
        /// </summary>
        public EHalf Half
        {
            get
            {
                return GetCzgParameterValue( Half_Param );
            }
            set { SetCzgParameterValue( Half_Param, value ); }
        }

        /// <summary>
        /// Д Подключения - уникальный номер присоедиенения
        /// </summary>
        public ICzgParameter<int> UniqueNum_Param { get; private set; }

        /// <summary>
        /// Уникальный номер
        /// </summary>
        public int UniqueNum
        {
            get { return GetCzgParameterValue( UniqueNum_Param ); }
            set { SetCzgParameterValue( UniqueNum_Param, value ); }
        }

        /// <summary>
        /// Д Подключения - объект защиты
        /// </summary>
        public LangStringParameter ProtectObject_Param { get; private set; }

        /// <summary>
        /// Объект защиты
        /// </summary>
        public string ProtectObject
        {
            get { return GetCzgParameterValue( ProtectObject_Param ); }
            set {
                SetCzgParameterValue( ProtectObject_Param, value ); 
            }
        }
        #endregion

        /// <summary>
        /// Registered as a child entity in the constructor, with this client as its owner.
        /// </summary>
        public CzgProtectObjectList ProtectObjectList { get; private set; }

        /// <summary>
        /// Д Подключения - версия файловой структуры SYBENOR 3
        /// </summary>
        public ICzgParameter<int> VerFs_Param { get; private set; }

		public ICzgParameter<int> VerConfGlobal_Param { get; private set; }

		public ICzgParameter<int> VerConfGenerated_Param { get; private set; }

		public ICzgParameter<int> VerConfSetting_Param { get; private set; }

		/// <summary>
        /// Версия файловой структуры
        /// </summary>
        public int VerFs
        {
            get { return GetCzgParameterValue( VerFs_Param ); }
            set { SetCzgParameterValue( VerFs_Param, value ); }
        }

        public int VerConfGlobal
        {
	        get { return GetCzgParameterValue( VerConfGlobal_Param ); }
	        set
	        {
		        // The old value is read straight from the parameter before it is overwritten, and
		        // a changed global version zeroes VerConfGenerated first. Example: global 3,
		        // generated 5, setting 2. Setting global to 4 makes generated 0, and since 0
		        // differs from 5, the VerConfGenerated setter also zeroes setting.
		        if ( value != VerConfGlobal_Param.Value )
			        VerConfGenerated = 0;
		        SetCzgParameterValue( VerConfGlobal_Param, value );
	        }
        }

        public int VerConfGenerated
        {
	        get { return GetCzgParameterValue( VerConfGenerated_Param ); }
	        set
	        {
		        // Writing the same value leaves VerConfSetting untouched; any different value,
		        // including the reset coming from VerConfGlobal, zeroes it.
		        if ( value != VerConfGenerated_Param.Value )
					VerConfSetting = 0;
		        SetCzgParameterValue( VerConfGenerated_Param, value );
	        }
        }

        public int VerConfSetting
        {
	        get { return GetCzgParameterValue( VerConfSetting_Param ); }
	        set { SetCzgParameterValue( VerConfSetting_Param, value ); }
        }

        /// <summary>
        /// Д Подключения - описание версии ФС (ru)
        /// </summary>
        public ICzgParameter<string> VerFsDescriptionRu_Param { get; private set; }

        /// <summary>
        /// Описание версии ФС (ru)
        /// </summary>
        public string VerFsDescriptionRu
        {
            get { return GetCzgParameterValue( VerFsDescriptionRu_Param ); }
            set { SetCzgParameterValue( VerFsDescriptionRu_Param, value ); }
        }

        /// <summary>
        /// Д Подключения - описание версии ФС (en)
        /// </summary>
        public ICzgParameter<string> VerFsDescriptionEn_Param { get; private set; }

        /// <summary>
        /// Описание версии ФС (en)
        /// </summary>
        public string VerFsDescriptionEn
        {
            get { return GetCzgParameterValue( VerFsDescriptionEn_Param ); }
            set { SetCzgParameterValue( VerFsDescriptionEn_Param, value ); }
        }

        /// <summary>
        /// Д Подключения - описание версии ФС (es)
        /// </summary>
        public ICzgParameter<string> VerFsDescriptionEs_Param { get; private set; }

        /// <summary>
        /// Описание версии ФС (es)
        /// </summary>
        public string VerFsDescriptionEs
        {
            get { return GetCzgParameterValue( VerFsDescriptionEs_Param ); }
            set { SetCzgParameterValue( VerFsDescriptionEs_Param, value ); }
        }

        /// <summary>
        ///  Д Подключения - класс напряжения присоединения
        /// </summary>
        public ICzgParameter<object> VoltageClass_Param { get; private set; }

        /// <summary>
        /// Класс напряжения присоединения
        /// </summary>
        public object VoltageClass
        {
            get { return (object)GetCzgParameterValue(VoltageClass_Param);}
            set { SetCzgParameterValue( VoltageClass_Param, value ); }
        }
        /// <summary>
        /// Д Подключения - отрасль энергетики терминала
        /// </summary>
        public LangStringParameter TerEnSystem_Param { get; private set; }

        /// <summary>
        /// Отрасль энергетики терминала
        /// </summary>
        public string TerEnSystem
        {
            get { return GetCzgParameterValue(TerEnSystem_Param); }
            set
            {
                SetCzgParameterValue( TerEnSystem_Param, value );
            }
        }

        /// <summary>
        /// Д Подключения - отрасль энергетики присоединения
        /// </summary>
        public LangStringParameter SubElEnIndustry_Param { get; private set; }

        /// <summary>
        /// Отрасль энергетики присоединения
        /// </summary>
        public string SubElEnIndustry
        {
            get { return GetCzgParameterValue(SubElEnIndustry_Param); }
            set
            {
                SetCzgParameterValue( SubElEnIndustry_Param, value );
            }
        }

        public ICzgParameter<CZGDataFactoryTerm> CzgDateFactory_Param { get; private set; }
        public ICzgParameter<CZGDataFactoryTerm> CzgDateRelease_Param { get; private set; }
        /// <summary>
        /// Дата сборки терминала
        /// </summary>
        public CZGDataFactoryTerm czgDateFactoryTerm
        {
            // Parameter-backed term object; ChangeTerminalDate replaces it with a new instance
            // rather than editing it in place.
            get { return GetCzgParameterValue(CzgDateFactory_Param); }
            set { SetCzgParameterValue(CzgDateFactory_Param, value); }
        }
        /// <summary>
        /// Дата выпуска терминала
        /// </summary>
        public CZGDataFactoryTerm czgDateReleaseTerm
        {
            get { return GetCzgParameterValue(CzgDateRelease_Param); }
            set { SetCzgParameterValue(CzgDateRelease_Param, value); }
        }

        #endregion

        #region ПОЛЯ ПО ЗАЩИТАМ

        /// <summary>
        /// Registered as a child entity in the constructor, with this client as its owner.
        /// </summary>
        public CzgProtectSubObjectsList ProtectSubObjects { get; private set; }

        #endregion

        #endregion

		/// <summary>
		/// Метод перемещает запись на шаг ниже
		/// </summary>
		public int MoveDownAdditionalInformation( Melrevio.CZGLib.CZG2.CzgAdditionalInformation additionalInformation )
		{
		    // Example: with list A, B, C and item A, index 0 is below Count-1, so A is removed and
		    // reinserted at 1, giving B, A, C and returning 1. For the last item nothing moves and
		    // the result equals Count.
		    Melrevio.CZGLib.CZG2.CzgAdditionalInformationList list = config.AdditionalInformationList;
			int indexOld = list.IndexOf( additionalInformation );

			if ( indexOld < ( list.Count - 1 ) )
			{
				list.Remove( additionalInformation );
				list.Insert( indexOld + 1, additionalInformation );
			}

			return indexOld + 1;
		}

		public int MoveUpAdditionalInformation( Melrevio.CZGLib.CZG2.CzgAdditionalInformation additionalInformation )
		{
		    // Example: with list A, B, C and item C, index 2 is above 0, so C moves to index 1,
		    // giving A, C, B and returning 1. The first item stays put and the result is -1.
		    Melrevio.CZGLib.CZG2.CzgAdditionalInformationList list = config.AdditionalInformationList;
			int indexOld = list.IndexOf( additionalInformation );

			if ( indexOld > 0 )
			{
				list.Remove( additionalInformation );
				list.Insert( indexOld - 1, additionalInformation );
			}

			return indexOld - 1;
		}

		/// <summary>
		/// Функция для изменения даты сборки/выпуска
		/// </summary>
		/// <param name="typeDate"></param>
		/// <param name="date"></param>
		public void ChangeTerminalDate(TypeDate typeDate, DateTime date)
		{
			// Any TypeDate other than DateFactory updates the release date. Each branch replaces
			// the term object with the DateTime's day, month and year and also sets the matching
			// DateTime property, so the two stay in step.
			if (typeDate == TypeDate.DateFactory)
			{
				this.czgDateFactoryTerm = new CZGDataFactoryTerm(date.Day, date.Month, date.Year);
				this.DateFactoryTerm = date;
			}
			else
			{
				this.czgDateReleaseTerm = new CZGDataFactoryTerm(date.Day, date.Month, date.Year);
				this.DateReleaseTerm = date;
			}
		}


		#region Data names for create objext
		public const string ProtectObjectsSectionName = "ProtectObjects";

		public const string ProtectSubObjectsSectionName = "ProtectSubObjects";

		public const string DataFactoryTermSectionName = "TerminalFactoryDate";

		public const string DataReleaseTermSectionName = "TerminalReleaseDate"; 
		#endregion


		/// <summary>
		/// Дата сборки
		/// </summary>
		public DateTime DateFactoryTerm { get; set; }
		/// <summary>
		/// Дата выпуска
		/// </summary>
		public DateTime DateReleaseTerm { get; set; }

    }

    /// <summary>
    /// One protected sub-object; it holds only a short-name string parameter.
    /// </summary>
    [Serializable]
    public class CzgProtectSubObject : CzgChildElementBase<CZGClient, CzgProtectSubObjectsList>
    {
        public ICzgParameter<string> ShortName_Param { get; private set; }

        public string ShortName
        {
            get { return GetCzgParameterValue(ShortName_Param); }
            set { SetCzgParameterValue(ShortName_Param, value); }
        }

        public CzgProtectSubObject()
        {
            ShortName_Param = CreateCzgParameter<string>();
        }
    }

    /// <summary>
    /// Public Add, Insert, Remove and Clear forward to the base container for sub-objects owned by
    /// a CZGClient.
    /// </summary>
    [Serializable]
    public class CzgProtectSubObjectsList : CzgChildElementsContainerBase<CZGClient, CzgProtectSubObject>
    {
        public CzgProtectSubObjectsList( CZGClient owner ) : base( owner )
        {
        }

        public void Add( CzgProtectSubObject item )
        {
            base.Add( item );
        }

        public void Insert( int index, CzgProtectSubObject item )
        {
            base.Insert( index, item );
        }

        public void Remove( CzgProtectSubObject item )
        {
            base.Remove( item );
        }

        public void Clear()
        {
            base.Clear();
        }
    }

    /// <summary>
    /// One protected object; its language-string Name parameter is created with this object's own
    /// OnNameChanged.
    /// </summary>
    [Serializable]
    public class CzgProtectObject : CzgChildElementBase<CZGClient, CzgProtectObjectList>
    {
        public LangStringParameter Name_Param { get; private set; }

        public string Name
        {
            get { return GetCzgParameterValue(Name_Param); }
            set { SetCzgParameterValue(Name_Param, value); }
        }

        public CzgProtectObject()
        {
            Name_Param = CreateLangStringParameter( "", "", "", OnNameChanged );
        }
    }

    /// <summary>
    /// Forwards Add, Insert, Remove and Clear to the base container and adds a bulk add from plain
    /// names.
    /// </summary>
    [Serializable]
    public class CzgProtectObjectList : CzgChildElementsContainerBase<CZGClient, CzgProtectObject>
    {
        public CzgProtectObjectList( CZGClient owner ) : base( owner )
        {
        }

        public void Add( CzgProtectObject item )
        {
            base.Add( item );
        }

        public void Insert( int index, CzgProtectObject item )
        {
            base.Insert( index, item );
        }

        public void Remove( CzgProtectObject item )
        {
            base.Remove( item );
        }

        public void Clear()
        {
            base.Clear();
        }
        /// <summary>
        /// Wraps each name in a new CzgProtectObject and adds them in the order the sequence yields
        /// them.
        /// </summary>
        public void AddRange( IEnumerable<string> protectObjectList )
        {
            foreach ( var objectName in protectObjectList )
            {
                Add( new CzgProtectObject {Name = objectName} );
            }
        }
    }

	/// <summary>
	/// Day, month and year as plain integers with no range checks; the default constructor gives
	/// all zeros, as used for the client's initial date terms.
	/// </summary>
	[Serializable]
	public class CZGDataFactoryTerm : CZGObject
	{
		public int Day { get; set; }
		public int Month { get; set; }
		public int Year { get; set; }

		public void SetDateValue(int day, int month, int year)
		{
			this.Day = day;
			this.Month = month;
			this.Year = year;
		}

		public CZGDataFactoryTerm(int day = 0, int month = 0, int year = 0)
		{
			this.SetDateValue(day, month, year);
		}
	}
}
