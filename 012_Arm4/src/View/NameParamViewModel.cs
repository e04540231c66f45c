/*
 * Holds a parameter's display name, and a plain string converts implicitly into one. Subclasses
 * can override Value, FullValue (Value by default) and IsReadonly (true by default).
 */
using Telerik.Windows.Controls;

namespace Arm4.View
{
    class NameParamViewModel : ViewModelBase
    {
        public NameParamViewModel() { }
        public NameParamViewModel(string text)
        {
            Value = text;
        }

        public static implicit operator NameParamViewModel(string text)
        {
            return new NameParamViewModel(text);
        }

        public virtual string Value {set; get; }
        public virtual string FullValue => Value;
        public virtual bool IsReadonly => true;
    }
}
