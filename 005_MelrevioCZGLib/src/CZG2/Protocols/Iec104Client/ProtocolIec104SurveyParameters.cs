/*
 * Holds the polling settings of one IEC 104 server: an on/off mode switch and a polling period,
 * each stored in a CZG parameter. Properties read and write them through the base class helpers.
 * The constructors give defaults, explicit values, or a copy of another instance.
 */
using System;
using Melrevio.CZGLib.CZG;

namespace Melrevio.CZGLib.CZG2.Protocols.Iec104Client
{
    [Serializable]
    public class ProtocolIec104SurveyParameters : CZGElement<CzgIec104ClientServerList>
    {
        #region CZGParameters

        private ICzgParameter<bool> _surveyParameters;
        /// <summary>
        /// Stored as short, so the period can hold at most 32767.
        /// </summary>
        private ICzgParameter<short> _surveyPeriod;

        #endregion

        #region Properties

        /// <summary>
        /// Pазбивка параметров
        /// </summary>
        public bool SurveyParameters
        {
            get => GetCzgParameterValue(_surveyParameters);
            set => SetCzgParameterValue(_surveyParameters, value);
        }

        /// <summary>
        /// Период опроса
        /// </summary>
        public short SurveyPeriod
        {
            get => GetCzgParameterValue(_surveyPeriod);
            set => SetCzgParameterValue(_surveyPeriod, value);
        }
 
        /// <summary>
        /// Back-reference set by the owning server's constructors.
        /// </summary>
        public CzgIec104ClientServer ClientServer { get; set; }

        #endregion

       
        #region Constructors

        /// <summary>
        /// Конструктор параметров опроса
        /// </summary>
        public ProtocolIec104SurveyParameters()
        {
            // New servers start with the mode switched on and a period of 120.
            _surveyParameters = CreateCzgParameter(true);
            _surveyPeriod = CreateCzgParameter<short>(120);
        }

        /// <summary>
        /// Конструктор параметров опроса
        /// </summary>
        /// <param name="surveyParameters">Режим опроса</param>
        /// <param name="surveyPeriod">Период опроса</param>
        public ProtocolIec104SurveyParameters(bool surveyParameters, short surveyPeriod)
        {
            _surveyParameters = CreateCzgParameter(surveyParameters);
            _surveyPeriod = CreateCzgParameter(surveyPeriod);
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="copy">Источник копирования</param>
        public ProtocolIec104SurveyParameters(ProtocolIec104SurveyParameters copy)
        {
            // Copies the values into new parameters, so the copy does not share state with the
            // source.
            _surveyParameters = CreateCzgParameter(copy.SurveyParameters);
            _surveyPeriod = CreateCzgParameter(copy.SurveyPeriod);
        }

        #endregion
    }
}
