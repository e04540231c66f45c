/*
 * Shared base of decoded server messages, exposing only the IsBad flag.
 */
namespace Cfg.Modbus
{
    public abstract class BaseServerMsg
    {
        public bool IsBad { get; protected set; }
    }

    
}
