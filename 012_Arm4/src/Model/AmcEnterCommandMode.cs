/*
 * Three modes, valued 0 to 2, combining edit and log flags.
 */
namespace Arm4.Model
{
    public enum AmcEnterCommandMode
    {
        NotEditNotLog = 0,
        NotEditHasLog = 1,
        IsEditNotLog = 2,
    }
}
