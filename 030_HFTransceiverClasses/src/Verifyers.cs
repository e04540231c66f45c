/*
 * Defines value checks used for editing: shared name-length verifiers and a factory-number check.
 */
using MementoMaster.Interfaces;

namespace HFTransceiverClasses
{
    public class Verifyers
    {
        public static IValueVerifyer NameLenght30 = new NameLenght(30);
        public static IValueVerifyer NameLenght6  = new NameLenght(6);
        public static IValueVerifyer NameLenght5  = new NameLenght(5);

    }

    public class NameLenght : ValueVerifyer
    {
        private int maxLen;
        public NameLenght(int len)
        {
            maxLen = len;
        }
        public override bool CheckForMatch(string value, out string message)
        {
            // Null, empty or too-long names fail here, and anything else is passed to the base
            // check.
            if (string.IsNullOrEmpty(value) || value.Length > maxLen)
            {
                message = "Недопустимое значение параметра";
                return false;
            }
            return base.CheckForMatch(value, out message);
        }
    }


    public class FactoryNumber : ValueVerifyer
    {
        public override bool Verify(object value, out string message)
        {
            // Only a boxed ushort from 1 to 65535 passes, so a boxed int 5 fails.
            if (!(value is ushort) || (ushort)value == 0)
            {
                message = "1-65535";
                return false;
            }
            message = string.Empty;
            return true;
        }
    }
}
