using System.Windows;
namespace Melrevio.MnemoArt.SchemeElementVisuals
{
    /// <summary>
    /// Логика взаимодействия для СonfirmationTurnOnDialogVisual.xaml
    /// предназначен для отображения Диалогового окна "Включение устройства запрещено"
    /// </summary>
    internal class СonfirmationTurnOnDialogVisual : DialogVisual
    {
        /// <summary>
        /// Empty constructor; layout and behaviour come from DialogVisual for this confirmation
        /// dialog.
        /// </summary>
        public СonfirmationTurnOnDialogVisual()
        {
        }
    }
}
