using System.Windows;
namespace Melrevio.MnemoArt.SchemeElementVisuals
{
    /// <summary>
    /// Логика взаимодействия для AddDialogVisual.xaml
    /// предназначен для отображения Диалогового окна "Добавить?"
    /// </summary>
    internal class AddDialogVisual : DialogVisual
    {
        /// <summary>
        /// Empty constructor; behaviour comes from DialogVisual.
        /// </summary>
        public AddDialogVisual()
        {
        }
    }
}
