using System.Windows;
namespace Melrevio.MnemoArt.SchemeElementVisuals
{
    /// <summary>
    /// Логика взаимодействия для СonfirmationTurnOffDialogVisual.xaml
    /// предназначен для отображения Диалогового окна "Отключение устройства запрещено"
    /// </summary>
    internal class СonfirmationTurnOffDialogVisual : DialogVisual
    {
        /// <summary>
        /// Empty constructor; layout and behaviour come from DialogVisual for this confirmation
        /// dialog.
        /// </summary>
        public СonfirmationTurnOffDialogVisual()
        {
        }
    }
}
