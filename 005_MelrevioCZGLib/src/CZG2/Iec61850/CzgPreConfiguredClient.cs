/*
 * Holds the settings of one pre-configured client of a report block: its IP address, mask and
 * gateway, an IEC 61850 object reference (IED name, access point, logical node prefix, class and
 * instance), a description, and links to a ConnectedAP and an IED of the 61850 model. Each value
 * lives in an ICzgParameter created in the constructor. The public properties only read and write
 * those parameters through the base class helpers. IsFilled reports whether the object reference
 * is complete enough to use.
 */
using System;
using System.Net;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.Properties;
using IEC61850TreeModel.Classes.IEC61850Project;
using MementoMaster;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.CZG2.Protocols.Iec103Master;
using Syrotec.AltFXtension;

namespace Melrevio.CZGLib.CZG2.Iec61850
{
    /// <summary>
    /// Child element owned by a ReportBlock and kept in a CzgPreConfiguredClientList, as the
    /// generic arguments of the base class show.
    /// </summary>
    [Serializable]
    public class CzgPreConfiguredClient: CzgChildElementBase<ReportBlock, CzgPreConfiguredClientList>
    {
        /// <summary>
        /// Each _Param property holds the parameter object itself and is assigned once in the
        /// constructor; its private setter keeps callers from replacing it, so they can only change
        /// the value it carries.
        /// </summary>
        public ICzgParameter<IPAddress> IpAddress_Param { get; private set; }
        /// <summary>
        /// Адрес
        /// </summary>
        public IPAddress IpAddress
        {
            // The value is read from and written to the parameter object, not to a backing field.
            get { return GetCzgParameterValue(IpAddress_Param); }
            set { SetCzgParameterValue(IpAddress_Param, value); }
        }

        public ICzgParameter<IPAddress> Mask_Param { get; private set; }
        /// <summary>
        /// Маска
        /// </summary>
        public IPAddress Mask
        {
            get { return GetCzgParameterValue(Mask_Param); }
            set { SetCzgParameterValue(Mask_Param, value); }
        }

        public ICzgParameter<IPAddress> Gateway_Param { get; private set; }
        /// <summary>
        /// Шлюз
        /// </summary>
        public IPAddress Gateway
        {
            get { return GetCzgParameterValue(Gateway_Param); }
            set { SetCzgParameterValue(Gateway_Param, value); }
        }

        public ICzgParameter<string> IedName_Param { get; private set; }
        /// <summary>
        /// Имя ИЭУ
        /// </summary>
        public string IedName
        {
            get { return GetCzgParameterValue(IedName_Param); }
            set { SetCzgParameterValue(IedName_Param, value); }
        }

        public ICzgParameter<string> ApRef_Param { get; private set; }
        /// <summary>
        /// Имя точки доступа
        /// </summary>
        public string ApRef
        {
            get { return GetCzgParameterValue(ApRef_Param); }
            set { SetCzgParameterValue(ApRef_Param, value); }
        }

        public ICzgParameter<string> Prefix_Param { get; private set; }
        /// <summary>
        /// Префикс логического узла
        /// </summary>
        public string Prefix
        {
            get { return GetCzgParameterValue(Prefix_Param); }
            set { SetCzgParameterValue(Prefix_Param, value); }
        }

        public ICzgParameter<string> LnClass_Param { get; private set; }
        /// <summary>
        /// Класс совместимости логического узла
        /// </summary>
        public string LnClass
        {
            get { return GetCzgParameterValue(LnClass_Param); }
            set { SetCzgParameterValue(LnClass_Param, value); }
        }

        public ICzgParameter<string> LnInst_Param { get; private set; }
        /// <summary>
        /// Указатель ресурса логического узла
        /// </summary>
        public string LnInst
        {
            get { return GetCzgParameterValue(LnInst_Param); }
            set { SetCzgParameterValue(LnInst_Param, value); }
        }

        /// <summary>
        /// Typed with the IEC 61850 tree model's ConnectedAP class rather than a string, so the
        /// client refers to a live model object.
        /// </summary>
        public ICzgParameter<ConnectedAP> ConnectedAp61850_Param { get; private set; }
        /// <summary>
        /// ConnectedAP в конфигураторе 61850 для загрузки из него данных
        /// </summary>
        public ConnectedAP ConnectedAp61850
        {
            get { return GetCzgParameterValue(ConnectedAp61850_Param); }
            set { SetCzgParameterValue(ConnectedAp61850_Param, value); }
        }

        public ICzgParameter<IED> Ied61850_Param { get; private set; }
        /// <summary>
        /// IED
        /// </summary>
        public IED Ied61850
        {
            get { return GetCzgParameterValue(Ied61850_Param); }
            set { SetCzgParameterValue(Ied61850_Param, value); }
        }

        public ICzgParameter<string> Desc_Param { get; private set; }
        /// <summary>
        /// Описание
        /// </summary>
        public string Desc
        {
            get { return GetCzgParameterValue(Desc_Param); }
            set { SetCzgParameterValue(Desc_Param, value); }
        }

        /// <summary>
        /// Указанный в Клиенте объект заполнен (Yes или No)           
        /// </summary>
        public bool IsFilled
        {
            // IedName and LnClass must be non-empty, and LnInst may be empty only when LnClass is
            // exactly "LLN0", compared case-sensitively; in IEC 61850, logical node zero has no
            // instance number. Prefix and ApRef are not checked. Example: IedName "A", LnClass
            // "LLN0", LnInst "" gives true; the same with LnClass "XCBR" gives false.
            get { return !string.IsNullOrEmpty(IedName) && !string.IsNullOrEmpty(LnClass) && (!string.IsNullOrEmpty(LnInst) || LnClass == "LLN0"); }
        }

        public CzgPreConfiguredClient()
        {
            IpAddress_Param = CreateCzgParameter(IPAddress.None);
            Mask_Param = CreateCzgParameter(IPAddress.None);
            Gateway_Param = CreateCzgParameter(IPAddress.None);
            IedName_Param = CreateCzgParameter(string.Empty);
            ApRef_Param = CreateCzgParameter(string.Empty);
            Prefix_Param = CreateCzgParameter(string.Empty);
            LnClass_Param = CreateCzgParameter(string.Empty);
            LnInst_Param = CreateCzgParameter(string.Empty);
            Desc_Param = CreateCzgParameter(string.Empty);
            // These two model references use the overload that takes no explicit default value,
            // unlike the parameters above.
            ConnectedAp61850_Param = CreateCzgParameter<ConnectedAP>();
            Ied61850_Param = CreateCzgParameter<IED>();
        }
    }
}
