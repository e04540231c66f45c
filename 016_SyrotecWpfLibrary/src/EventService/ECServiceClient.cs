/*
 * Defines the data contracts exchanged with the IECService event service, along with a
 * ClientBase-derived client whose every operation forwards straight to the service channel. Each
 * contract's Name and Namespace are what the serializer matches against the service's messages, so
 * renaming a class here leaves the wire format unchanged.
 */
using System;
using System.Runtime.Serialization;
using System.ServiceModel;

// Client types of the event service (IECService): the data contracts its operations return and the
// client that calls it, with the members the time line uses.
namespace Syrotec.WpfLibrary.EventService
{
    [DataContract(Name = "Device", Namespace = "http://schemas.datacontract.org/2004/07/EventService")]
    [Serializable]
    public class Device
    {
        [DataMember] public int Id { get; set; }
        [DataMember] public string Name { get; set; }
        [DataMember] public string Location { get; set; }
        [DataMember] public string Description { get; set; }
    }

    [DataContract(Name = "Category", Namespace = "http://schemas.datacontract.org/2004/07/EventService")]
    [Serializable]
    public class Category
    {
        [DataMember] public int Id { get; set; }
        [DataMember] public string Name { get; set; }
    }

    /// <summary>
    /// This contract has no data members, so a Signal received through it carries no values on this
    /// side.
    /// </summary>
    [DataContract(Name = "Signal", Namespace = "http://schemas.datacontract.org/2004/07/EventService")]
    [Serializable]
    public class Signal
    {
    }

    [DataContract(Name = "Event", Namespace = "http://schemas.datacontract.org/2004/07/EventService")]
    [Serializable]
    public class Event
    {
        [DataMember] public int DeviceId { get; set; }
        [DataMember] public int SignalId { get; set; }
        [DataMember] public int CatId { get; set; }
        [DataMember] public string Name { get; set; }
        [DataMember] public bool Value { get; set; }
        [DataMember] public DateTime Time { get; set; }
    }

    /// <summary>
    /// Each operation calls the same-named operation on Channel and returns its result unchanged,
    /// including null arrays and any fault the call raises.
    /// </summary>
    public class ECServiceClient : ClientBase<IECService>, IECService
    {
        public ECServiceClient(string endpointConfigurationName, string remoteAddress)
            : base(endpointConfigurationName, remoteAddress)
        {
        }

        /// <summary>
        /// Open and Close hide the ClientBase methods with new and act on the channel; a call made
        /// through a ClientBase or ICommunicationObject reference still reaches the base versions.
        /// </summary>
        public new void Open() => Channel.Open();

        public new void Close() => Channel.Close();

        public DateTime[] GetEventDates() => Channel.GetEventDates();

        public Device[] GetDevices() => Channel.GetDevices();

        public Event[] GetEvents(DateTime start, DateTime end) => Channel.GetEvents(start, end);

        public Category[] GetCategories() => Channel.GetCategories();

        /// <summary>
        /// A null deviceId is passed to the service as is.
        /// </summary>
        public Signal[] GetSignals(int? deviceId) => Channel.GetSignals(deviceId);
    }
}
