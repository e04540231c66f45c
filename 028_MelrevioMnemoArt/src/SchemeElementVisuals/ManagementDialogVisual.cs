using System.Windows;
namespace Melrevio.MnemoArt.SchemeElementVisuals
{
    /// <summary>
    /// Логика взаимодействия для ManagementDialogVisual.xaml
    /// предназначен для отображения Диалогового окна "Причина выбора управления?"
    /// </summary>
    internal class ManagementDialogVisual : DialogVisual
    {
        /// <summary>
        /// Empty constructor; layout and behaviour come from DialogVisual for this dialog.
        /// </summary>
        public ManagementDialogVisual()
        {
        }
    }
}
