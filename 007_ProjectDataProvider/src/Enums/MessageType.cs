/*
 * Message kinds for DataProviderMessage.Type; @event needs the @ prefix because event is a C#
 * keyword.
 */
namespace ProjectDataProvider.Enums
{
    public enum MessageType { Data, Event, Command, RemoveElement, UpdateDataParameters, AddElement, UpdateRequestParameters,
        @event, addEvent, removeEvent, command, paramChanged, settings, eventsSettings }

}
