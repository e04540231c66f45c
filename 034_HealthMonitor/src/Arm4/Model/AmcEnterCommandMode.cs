/*
 * Three modes numbered 0 to 2; no member pairs editing with logging.
 */
namespace Arm4.Model
{
    public enum AmcEnterCommandMode
    {
        NotEditNotLog = 0,
        NotEditHasLog = 1,
        IsEditNotLog = 2
    }
}
