/*
 * Declares a two-member enumeration with fixed underlying values zero and one.
 */
using System.Xml.Serialization;

namespace HFTransceiverClasses
{
    public enum SettingsContainerMode
    {
        Online = 0,
        Offline = 1
    }
}
