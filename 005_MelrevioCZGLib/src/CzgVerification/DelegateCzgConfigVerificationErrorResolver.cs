using System;
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CzgVerification
{
    /// <summary>
    /// Обработчик ошибки, использующий делегат чтобы исправить конфигурацию.
    /// </summary>
    internal class DelegateCzgConfigVerificationErrorResolver : CzgConfigVerificationErrorResolver
    {
        /// <summary>
        /// Only one of the two delegates is set, depending on which constructor was used; the other
        /// stays null.
        /// </summary>
        private readonly Action<CZGConfig> _problemResolveDelegate;
        private readonly Action<CzgConfig2> _problemResolveDelegate2;
        private readonly string _description;
        public override string Description { get { return _description; } }

        public DelegateCzgConfigVerificationErrorResolver(Action<CZGConfig> problemResolveDelegate, string description)
        {
            // A null delegate is rejected here so that Resolve never needs to check for one.
            if (problemResolveDelegate == null) throw new ArgumentNullException("problemResolveDelegate");
            _problemResolveDelegate = problemResolveDelegate;
            _description = description;
        }

        public DelegateCzgConfigVerificationErrorResolver(Action<CzgConfig2> problemResolveDelegate, string description)
        {
            if (problemResolveDelegate == null) throw new ArgumentNullException("problemResolveDelegate");
            _problemResolveDelegate2 = problemResolveDelegate;
            _description = description;
        }

        /// <summary>
        /// Picks the delegate by the runtime type of the configuration; a configuration of neither
        /// type is left unchanged without an error.
        /// </summary>
        public override void Resolve(ICzgConfig czgConfig)
        {
            // проверяем, не позволит ли отсутствие конфигурации, в которой происходит попытка исправления, получить ошибку
            if (czgConfig == null) throw new ArgumentNullException("czgConfig");

            CZGConfig czgConfig3 = czgConfig as CZGConfig;
            if (czgConfig3 != null)
            {
                // If this resolver was built for CzgConfig2, this delegate is null and calling it
                // on a CZGConfig throws NullReferenceException.
                _problemResolveDelegate(czgConfig3);
            }
            else
            {
                // Same rule the other way round: a resolver built only for CZGConfig has a null
                // second delegate here.
                CzgConfig2 czgConfig2 = czgConfig as CzgConfig2;
                if (czgConfig2 != null) 
                    _problemResolveDelegate2(czgConfig2);
            }
        }
    }

    /// <summary>
    /// Обработчик для предупреждения о том, что в конфигурации невозможно выполнить синхронизацию выбора уставок по SV
    /// потому что правило 5.7 "Виртуальные порты для приема каналов мгновенных значений (IN) и УРОВ (OUT)" не выполнено:
    /// 1. отсутствует протокол МЭК-61850 16;
    /// 2. протокол отключен;
    /// 3. параметр протокола задан неверно.
    /// </summary>
    internal class Iec61850SampledValuesVerificationWarningResolver : CzgConfigVerificationErrorResolver
    {
        /// <summary>
        /// Index of the additional parameter that holds the Ethernet setting of the sampled-values
        /// protocol.
        /// </summary>
        private const int EthernetProtocolInd = 0;
        private const string Ethernet3CzgValue = "3";

        public override string Description
        {
            get { return Resources.IEC61850SampledValues_ProtocolMissingOrDisabled_GetProblemResolver_Descr; }
        }

        /// <summary>
        /// Исправления ошибки проверки.
        /// </summary>
        /// <param name="czgConfig"> Конфигурация.</param>
        public override void Resolve(ICzgConfig czgConfig)
        {
            CzgConfig2 czgConfig2 = czgConfig as CzgConfig2;
            // Without a CzgConfig2 or its list of program protocols, there is no template to build
            // a protocol from, so nothing is changed.
            if (czgConfig2 == null || czgConfig2.LZGConfig?.ProgramProtocols == null) return;

            //Проверяем есть ли протокол 61850_5,
            CzgEthernetProtocol czgProt61850 = czgConfig2.EthernetProtocols
                .FirstOrDefault(x => x.Is61850_SV_IN);

            //Если не нашли, то создаем новый и добавляем в конфигурацию
            if (czgProt61850 == null)
            {
                // The new protocol is built from the first program protocol marked as SV receive;
                // if there is none, null is passed to the constructor.
                CzgEthernetProtocol prot = new CzgEthernetProtocol
                    (czgConfig2.LZGConfig?.ProgramProtocols?.FirstOrDefault
                    (lzgProgProtocol => lzgProgProtocol.Is61850_SV_IN));
                // A protocol created here gets the same parameter value that the branch below
                // forces on an existing one.
                prot.AdditionalParameters[EthernetProtocolInd].Value = Ethernet3CzgValue;
                // The enabled state of the new protocol is left as the constructor sets it; only
                // the existing-protocol branch sets Enabled.
                czgConfig2.EthernetProtocols.Add(prot);
            }
            else //Если нашли - проверяем его состояние и параметры, при необходимости корректируем
            {
                // The value is compared as a string reference cast, so a value that is not a
                // string throws InvalidCastException here.
                if (czgProt61850.Enabled == false ||
                    (string)czgProt61850.AdditionalParameters[EthernetProtocolInd].Value != Ethernet3CzgValue)
                {
                    // Enabled and the parameter are set together, so after a resolve the protocol
                    // is always on and uses the expected value.
                    czgProt61850.Enabled = true;
                    czgProt61850.AdditionalParameters[EthernetProtocolInd].Value = Ethernet3CzgValue;
                }
            }
        }
    }
}
