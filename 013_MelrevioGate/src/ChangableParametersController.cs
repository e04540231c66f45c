/*
 * Parameter group that adds nothing to BaseParameters' change tracking.
 */
namespace Melrevio.Gate
{
    public class ChangableParametersController : BaseParameters
    {
    }
}
