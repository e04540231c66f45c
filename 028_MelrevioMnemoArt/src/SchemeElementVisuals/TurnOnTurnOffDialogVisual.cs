using System.Windows;
namespace Melrevio.MnemoArt.SchemeElementVisuals
{
    /// <summary>
    /// Логика взаимодействия для TurnOnTurnOffDialogVisual.xaml
    /// предназначен для отображения Диалогового окна "Помощник включения/отключения?"
    /// </summary>
    internal class TurnOnTurnOffDialogVisual : DialogVisual
    {
        /// <summary>
        /// Empty constructor; layout and behaviour come from DialogVisual for this dialog.
        /// </summary>
        public TurnOnTurnOffDialogVisual()
        {
        }
    }
}
