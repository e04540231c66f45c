/*
 * Generic user element whose nickname comes from its "Decorator" attribute and which exposes a
 * Protected flag.
 */
using System;
using System.Windows;
using Arm4.Model;

namespace Arm4.View
{
    class UserElementViewModel : CommonElementViewModel
    {
        public readonly LogicSchemeElement Element;

        public bool Protected { get; private set; }

        public UserElementViewModel(LogicSchemeElement element) : base(element)
        {
            Element = element;
            Nick = element.Attributes["Decorator"];
            // Protected is true only when the attribute exists and equals "True", ignoring case.
            Protected = Element.Attributes.ContainsKey("Protected") && Element.Attributes["Protected"].Equals("True", StringComparison.InvariantCultureIgnoreCase);
        }
    }
}
