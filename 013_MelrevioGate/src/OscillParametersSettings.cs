/*
 * Parameter group whose change tracking comes entirely from BaseParameters.
 */
namespace Melrevio.Gate
{
    public class OscillParametersSettings : BaseParameters
    {
    }
}
