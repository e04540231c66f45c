/*
 * A name paired with an optional byte value, displayed by its name.
 */
namespace Melrevio.Comtrade.ViewModels.Base
{
    
    public class NameValueViewModel
    {
        public string Name { get; set; }
        public byte? Value { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
