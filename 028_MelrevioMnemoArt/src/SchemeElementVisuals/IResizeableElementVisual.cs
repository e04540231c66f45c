/*
 * Resizable-visual contract: float width and height, plus ApplyChanges taking a new position and
 * old size, all defaulting to zero.
 */
namespace Melrevio.MnemoArt.SchemeElementVisuals
{
    public interface IResizeableElementVisual
    {
        float ElementWidth { get; set; }
        float ElementHeight { get; set; }

        void ApplyChanges(int newX = 0, int newY = 0, int oldWidth = 0, int oldHeight = 0);
    }
}
