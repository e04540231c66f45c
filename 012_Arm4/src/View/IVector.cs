/*
 * Named vector with an angle, a width and a WPF color, refreshed through UpdateVector.
 */
using System.Windows.Media;

namespace Arm4.View
{
    interface IVector
    {
        string VectorName { get; }
        double VectorAngle { get; }
        double VectorWidth { get; }
        Color Color { get; }
        void UpdateVector();
    }
}
