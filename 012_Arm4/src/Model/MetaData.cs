/*
 * Reads command descriptors from XML elements: BaseCommand parses four unsigned 16-bit addresses
 * and a signed permission value from attributes, and Command adds a name. All parsing happens in
 * the constructors, so construction fails if any required attribute is missing or any number is
 * out of range.
 */
using System.Xml;

namespace Arm4.Model
{
    internal class BaseCommand
    {
        public readonly ushort EnableAddr;
        public readonly ushort StartExecAddr;
        public readonly ushort IsCompleteAddr;
        public readonly ushort CompleteResultAddr;
        public readonly short Permission;

        public BaseCommand(XmlElement element)
        {
            EnableAddr = ushort.Parse(element.Attributes["enableAddr"].Value);
            StartExecAddr = ushort.Parse(element.Attributes["startExecAddr"].Value);
            IsCompleteAddr = ushort.Parse(element.Attributes["isCompleteAddr"].Value);
            CompleteResultAddr = ushort.Parse(element.Attributes["completeResultAddr"].Value);
            // Permission is signed, so negative values parse; an address above 65535 or below zero
            // makes ushort.Parse throw OverflowException.
            Permission = short.Parse(element.Attributes["permission"].Value);
        }
    }

    internal class Command : BaseCommand
    {
        public string Name;

        public Command(XmlElement element)
            : base(element)
        {
            Name = element.Attributes["name"].Value;
        }
    }
}
