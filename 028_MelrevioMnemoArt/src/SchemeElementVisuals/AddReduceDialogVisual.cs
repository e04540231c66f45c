using System.Windows;


namespace Melrevio.MnemoArt.SchemeElementVisuals
{
    /// <summary>
    /// Логика взаимодействия для AddReduceDialogVisual.xaml
    /// предназначен для отображения Диалогового окна "Помощник добавления причин запрета?"
    /// </summary>
    internal class AddReduceDialogVisual : DialogVisual
    {
        /// <summary>
        /// Empty constructor; layout and behaviour come from DialogVisual for this dialog.
        /// </summary>
        public AddReduceDialogVisual()
        {
        }
    }
}
