using System.Windows;
namespace Melrevio.MnemoArt.SchemeElementVisuals
{
    /// <summary>
    /// Логика взаимодействия для TurnOnDialogVisual.xaml
    /// предназначен для отображения Диалогового окна "Включить устройство?"
    /// </summary>
    internal class TurnOnDialogVisual : DialogVisual
    {
        /// <summary>
        /// Empty constructor; layout and behaviour come from DialogVisual.
        /// </summary>
        public TurnOnDialogVisual()
        {
        }
    }
}
