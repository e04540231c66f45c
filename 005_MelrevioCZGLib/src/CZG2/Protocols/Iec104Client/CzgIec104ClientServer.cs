/*
 * Holds one IEC 104 server that the client polls: its localized name, its connection settings,
 * survey and additional parameter blocks, and its list of data signals. All public constructors
 * chain to the private one, so every server gets its own boolean connection-status signal before
 * any child object exists. Each constructor then registers the name parameter and the four child
 * blocks together through RegisterChildEntities. Each child block gets a ClientServer
 * back-reference to this server. The server also implements IIec104ClientSignal as a boolean
 * signal of its own, so the connection status can be treated like any other client signal.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Net.Sockets;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.Helpers;
using Melrevio.CZGLib.LZG.Units;
using Melrevio.CZGLib.Properties;

// ReSharper disable ArrangeThisQualifier
// ReSharper disable UnusedMember.Global

namespace Melrevio.CZGLib.CZG2.Protocols.Iec104Client
{
    [Serializable]
    public class CzgIec104ClientServer : CZGElement<CzgIec104ClientServerList>, IIec104ClientSignal
    {
        #region Events

        /// <summary>
        /// Raised by the Name setter with a null sender; the owning list subscribes to it and
        /// forwards the server to the matrix for name syncing.
        /// </summary>
        public event EventHandler<CzgElementEventArgs<CzgIec104ClientServer>> NameChanged;

        #endregion

        #region Properties

        /// <summary>
        /// Uses the 1-based position in the list, so the server at Index 0 yields "IEC104_1.".
        /// </summary>
        public string GroupNumber => $"IEC104_{Index + 1}.";

        /// <summary>
        /// Наименование сервера
        /// </summary>
        public string Name
        {
            get => GetCzgParameterValue(Name_Param);
            // The value is stored before the event fires, so handlers that read Name see the new
            // value.
            set
            {
                SetCzgParameterValue(Name_Param, value);
                NameChanged?.Invoke(null, new CzgElementEventArgs<CzgIec104ClientServer>(this));
            }
        }
        #region CZGParameters

        public LangStringParameter Name_Param;

        /// <summary>
        /// Параметры сервера
        /// </summary>
        public ProtocolIec104ServerProperties ServerProperties { get; private set; }

        /// <summary>
        /// Параметры опроса
        /// </summary>
        public ProtocolIec104SurveyParameters SurveyParameters { get; private set; }

        /// <summary>
        /// Дополнительные параметры
        /// </summary>
        public ProtocolIec104AdditionalParameters AdditionalParameters { get; private set; }

        /// <summary>
        /// Cигналы
        /// </summary>
        public ProtocolIec104SignalsList SignalsItems { get; private set; }
        #endregion

        public ProtocolIec104SignalServer ServerConnectionSignal { get; }

        /// <summary>
        /// Maps the localized flag captions shown in a combo box to the short codes stored for each
        /// flag.
        /// </summary>
        public Dictionary<string, string> CombobxDictionary = new Dictionary<string, string>()
        {
            {Resources.Iec104_BL_string, "BL"},
            {Resources.Iec104_SB_string, "SB"},
            {Resources.Iec104_NT_string, "NT"},
            {Resources.Iec104_IV_string, "IV"}
        };

        #endregion

        #region Constructors

        /// <summary>
        /// Only runs through constructor chaining, so each server gets a boolean connection signal
        /// with zero numeric arguments, owned by this server.
        /// </summary>
        private CzgIec104ClientServer() =>
            ServerConnectionSignal = new ProtocolIec104SignalServer(Resources.Iec104_ConnectionWithServer, SignalType.@bool, 0, 0, this);

        /// <summary>
        /// Конструктор сервера опроса
        /// </summary>
        public CzgIec104ClientServer(string name) : this()
        {
            // All three language slots receive the same text.
            Name_Param = new LangStringParameter(name, name, name) { Owner = this };
            
            // The child blocks are created inline, so the properties are assigned and registered
            // in one step.
            RegisterChildEntities(
                Name_Param,
                ServerProperties = new ProtocolIec104ServerProperties { ClientServer = this },
                SurveyParameters = new ProtocolIec104SurveyParameters { ClientServer = this },
                AdditionalParameters = new ProtocolIec104AdditionalParameters { ClientServer = this },
                SignalsItems = new ProtocolIec104SignalsList(this)
            );
        }

        public CzgIec104ClientServer(LangStringParameter name) : this()
        {
            // The language strings are copied into a fresh parameter rather than sharing the
            // caller's object, so setting Owner does not change the argument.
            Name_Param = new LangStringParameter(name.Ru, name.En, name.Es) { Owner = this };

            RegisterChildEntities(
                Name_Param,
                ServerProperties = new ProtocolIec104ServerProperties { ClientServer = this },
                SurveyParameters = new ProtocolIec104SurveyParameters { ClientServer = this },
                AdditionalParameters = new ProtocolIec104AdditionalParameters { ClientServer = this },
                SignalsItems = new ProtocolIec104SignalsList(this)
            );
        }

        /// <summary>
        /// Copies the server's settings but starts with an empty signal list;
        /// CzgIec104ClientServerList.CopyServer copies the signals and their flag states
        /// afterwards.
        /// </summary>
        public CzgIec104ClientServer(CzgIec104ClientServer server) : this()
        {
            Name_Param = GetUniqleName(server);

            RegisterChildEntities(
                Name_Param,
                ServerProperties = new ProtocolIec104ServerProperties(server.ServerProperties) { ClientServer = this },
                SurveyParameters = new ProtocolIec104SurveyParameters(server.SurveyParameters) { ClientServer = this },
                AdditionalParameters = new ProtocolIec104AdditionalParameters(server.AdditionalParameters) { ClientServer = this },
                SignalsItems = new ProtocolIec104SignalsList(this)
            );
        }

        /// <summary>
        /// The source server must already belong to a list, because Owner is dereferenced here.
        /// </summary>
        private LangStringParameter GetUniqleName(CzgIec104ClientServer server)
        {
            // With no existing names starting with "Копия", cont is 0, so a server named "Feeder"
            // becomes "Копия0_Feeder" / "Copy0_Feeder"; one existing copy yields prefix 1.
            var cont = server.Owner.Count(s => s.Name.StartsWith("Копия"));
            return new LangStringParameter($"Копия{cont}_{server.Name_Param.Ru}",
                $"Copy{cont}_{server.Name_Param.En}", $"Copy{cont}_{server.Name_Param.Es}");
        }

        #endregion 

        #region Public methods

        /// <summary>
        /// Counts every signal plus every flag that is switched on; three signals with 2, 0 and 1
        /// set flags give 3 + 3 = 6. The connection signal is not counted.
        /// </summary>
        public int GetSignalCount()
        {
            return SignalsItems.SelectMany(x => x.Flags.Where(f => f.Flag)).Count() + SignalsItems.Count;
        }

        /// <summary>
        /// Returns null or empty input unchanged. Otherwise it appends _1, _2 and so on until no
        /// signal has that name. The suffix is always added to the original text, so with "U" and
        /// "U_1" taken the result is "U_2", not "U_1_1".
        /// </summary>
        public string GetActualSignalName(string name)
        {
            if (string.IsNullOrEmpty(name)) return name;
            var res = name;
            var i = 1;
            while (SignalsItems.Any(s => string.Equals(s.SignalName, res)))
            {
                res = $"{name}_{i}";
                i++;
            }
            return res;
        }

        #endregion

        #region IClientSignal implement

        public CzgIec104ClientServer Server => this;
        /// <summary>
        /// The server's own connection signal reports a discrete index of 0.
        /// </summary>
        int IIec104ClientSignal.IndexInDiscreteSignal => default;

        public SignalType SignalType => SignalType.@bool;

        #endregion
    }
}
