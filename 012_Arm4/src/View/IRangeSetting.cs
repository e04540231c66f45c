/*
 * Range refresh; UpdateDiapasonRange defaults both bounds to -1 when they are omitted.
 */
namespace Arm4.View
{
    interface IRangeSetting
    {
        void UpdateRange();
        void UpdateDiapasonRange(double min = -1, double max = -1);
    }
}
