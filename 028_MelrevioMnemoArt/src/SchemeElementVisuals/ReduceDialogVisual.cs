using System.Windows;
namespace Melrevio.MnemoArt.SchemeElementVisuals
{
    /// <summary>
    /// Логика взаимодействия для ReduceDialogVisual.xaml
    /// предназначен для отображения Диалогового окна "Учесть причину запрета?"
    /// </summary>
    internal class ReduceDialogVisual : DialogVisual
    {
        /// <summary>
        /// Empty constructor; layout and behaviour come from DialogVisual.
        /// </summary>
        public ReduceDialogVisual()
        {
        }
    }
}
