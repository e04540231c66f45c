/*
 * Builds the full content of an *.inf description from an annotation configuration and a parsed
 * Comtrade cfg layout, then writes it out as text. The constructor creates the top-level section
 * objects from the two inputs and takes each child collection from the section that made it, so
 * the property values come from the sections rather than being built here. Russian edition status
 * channels are the one exception: they are gathered from every analog channel equipment entry and
 * sorted by channel number. ToString writes the sections one after another in a fixed order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Melrevio.CZGLib.CZG2;
using Comtrade;

namespace Melrevio.Comtrade.DataModels.Inf
{
    /// <summary>
    /// Источник данных для *.inf файла
    /// </summary>
    public class InfDataSource
    {
        /// <summary>
        /// Инициализировать новый экземпляр класса <see cref="InfDataSource"/>
        /// </summary>
        /// <param name="config2">Аннотационный файл</param>
        /// <param name="cfgLayout">Библиотечная модель *.cfg файла Comtrade</param>
        public InfDataSource(CzgConfig2 config2, CfgLayout cfgLayout)
        {
            // Both inputs are checked before any section is built, so a missing argument fails
            // with its parameter name instead of inside a section constructor.
            if (config2 == null) throw new ArgumentNullException("config2");
            if (cfgLayout == null) throw new ArgumentNullException("cfgLayout");

            PublicRecordInformation = new PublicRecordInformation(cfgLayout);
            PublicEventInformations = this.PublicRecordInformation.EventInformations;

            PublicFileDescription = new PublicFileDescription(cfgLayout);
            PublicAnalogChannels = PublicFileDescription.AnalogChannels;
            PublicStatusChannels = PublicFileDescription.StatusChannels;

            RussianComtradeEditionDescription = new RussianComtradeEditionDescription(config2, cfgLayout);
            // The power object and recording device are built once, with fixed index arguments, so
            // the output always has exactly one of each.
            RussianComtradeEditionPowerObject = new RussianComtradeEditionPowerObject(config2, cfgLayout, 1);
            RussianComtradeEditionRecordingDevice = new RussianComtradeEditionRecordingDevice(config2, cfgLayout, 1, 1);
            RussianComtradeEditionAnalogChannelEquipment = RussianComtradeEditionRecordingDevice.AnalogChannelEquipments;

            // Status channels are held by individual equipment entries, so they are collected into
            // one flat list that can be written after all equipment.
            List<RussianComtradeEditionStatusChannel> rawRussianComtradeEditionStatusChannels = new List<RussianComtradeEditionStatusChannel>();
            foreach(var analogChannelEquipment in RussianComtradeEditionAnalogChannelEquipment)
            {
                rawRussianComtradeEditionStatusChannels.AddRange(analogChannelEquipment.StatusChannels);
            }
            // Sorting puts channels from different equipment in a single sequence by number. For
            // example, equipment A holding channels 3 and 1 and equipment B holding channel 2 give
            // 1, 2, 3. OrderBy is stable, so channels with equal numbers keep their equipment
            // order.
            RussianComtradeEditionStatusChannels = rawRussianComtradeEditionStatusChannels.OrderBy(s => s.StatusChannelNumber).ToList();
        }

        /// <summary>
        /// Информация о регистрации осциллограммы
        /// </summary>
        public PublicRecordInformation PublicRecordInformation { get; private set; }
        /// <summary>
        /// Информация о событиях
        /// </summary>
        public ICollection<PublicEventInformation> PublicEventInformations { get; private set; }
        /// <summary>
        /// Описание файла
        /// </summary>
        public PublicFileDescription PublicFileDescription { get; private set; }
        /// <summary>
        /// Аналоговые каналы
        /// </summary>
        public ICollection<PublicAnalogChannel> PublicAnalogChannels { get; set; }
        /// <summary>
        /// Расширенные каналы
        /// </summary>
        public ICollection<PublicStatusChannel> PublicStatusChannels { get; private set; }
        /// <summary>
        /// Описание файла стандарта
        /// </summary>
        public RussianComtradeEditionDescription RussianComtradeEditionDescription { get; private set; }
        /// <summary>
        /// Энергетический объект
        /// </summary>
        public RussianComtradeEditionPowerObject RussianComtradeEditionPowerObject { get; private set; }
        /// <summary>
        /// Регистрирующее устройство
        /// </summary>
        public RussianComtradeEditionRecordingDevice RussianComtradeEditionRecordingDevice { get; private set; }
        /// <summary>
        /// Описания первичного оборудования
        /// </summary>
        public ICollection<RussianComtradeEditionAnalogChannelEquipment> RussianComtradeEditionAnalogChannelEquipment { get; private set; }
        /// <summary>
        /// Каналы диспетчеризации
        /// </summary>
        public ICollection<RussianComtradeEditionStatusChannel> RussianComtradeEditionStatusChannels { get; private set; }

        /// <inheritdoc/>
        public override string ToString()
        {
            // Sections are appended with no separator, so any headers and line breaks between them
            // must come from each section's own ToString.
            StringBuilder retVal = new StringBuilder();
            // The order of these appends sets the section order in the file: public record and
            // event information, the file description, analog and then status channels, and
            // finally the Russian edition sections.
            retVal.Append(PublicRecordInformation);
            foreach(var i in PublicEventInformations) { retVal.Append(i); }
            retVal.Append(PublicFileDescription);
            foreach(var ac in PublicAnalogChannels) { retVal.Append(ac); }
            foreach(var sc in PublicStatusChannels) { retVal.Append(sc); }
            retVal.Append(RussianComtradeEditionDescription);
            retVal.Append(RussianComtradeEditionPowerObject);
            retVal.Append(RussianComtradeEditionRecordingDevice);
            foreach(var ae in RussianComtradeEditionAnalogChannelEquipment) { retVal.Append(ae); }
            // Status channels are written as one sorted block after all equipment, not nested
            // under the equipment they came from.
            foreach(var sc in RussianComtradeEditionStatusChannels) { retVal.Append(sc); }
            return retVal.ToString();
        }
    }
}
