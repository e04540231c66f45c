using System.Windows;
namespace Melrevio.MnemoArt.SchemeElementVisuals
{
    /// <summary>
    /// Логика взаимодействия для TurnOffDialogVisual.xaml
    /// предназначен для отображения Диалогового окна "Отключить устройство?"
    /// </summary>
    internal class TurnOffDialogVisual : DialogVisual
    {
        /// <summary>
        /// Empty constructor; layout and behaviour come from DialogVisual.
        /// </summary>
        public TurnOffDialogVisual()
        {
        }
    }
}
