/*
 * Single-method contract for objects that can switch test mode.
 */
namespace Arm4.View
{
    public interface IChangeTestMode
    {
        void ChangeTestMode();
    }
}
