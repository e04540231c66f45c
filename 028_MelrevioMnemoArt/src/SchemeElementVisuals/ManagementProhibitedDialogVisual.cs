using System.Windows;
namespace Melrevio.MnemoArt.SchemeElementVisuals
{
    /// <summary>
    /// Логика взаимодействия для ManagementProhibitedDialogVisual.xaml
    /// предназначен для отображения Диалогового окна "Управление запрещено?"
    /// </summary>
    internal class ManagementProhibitedDialogVisual : DialogVisual
    {
        /// <summary>
        /// Empty constructor; layout and behaviour come from DialogVisual for this dialog.
        /// </summary>
        public ManagementProhibitedDialogVisual()
        {
        }
    }
}
