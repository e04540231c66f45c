/*
 * Declares one Paint overload per figure type, with an extra Rectangle overload that also takes a
 * System.Drawing.Size.
 */
using Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages.Figures;
using Melrevio.CZGLib.CZG2.MnemoScheme.Elements;

namespace Melrevio.CZGLib.CZG2.MnemoScheme
{
    public interface IFigurePainter
    {
        /// <summary>
        /// Overloads are chosen by the argument's compile-time type, so a variable typed Figure
        /// always reaches this overload.
        /// </summary>
        void Paint(Figure figure);
        void Paint(Ellipse figure);
        void Paint(Line figure);
        void Paint(PolyLine figure);
        void Paint(Rectangle figure);
        void Paint(Rectangle figure, System.Drawing.Size size);
        void Paint(Arc figure);
        void Paint(UserFigure figure);
    }
}
