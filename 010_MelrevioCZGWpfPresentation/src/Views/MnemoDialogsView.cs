namespace Melrevio.CZGWpfPresentation.Views
{
    /// <summary>
    /// Представление диалогов мнемосхемы: тот же редактор мнемосхемы в режиме диалогов.
    /// </summary>
    public class MnemoDialogsView : MnemoSchemeView
    {
        public MnemoDialogsView()
        {
            Editor.DialogMode = true;
        }

        /// <summary>
        /// Подгонка размеров холста под размер окна представления.
        /// </summary>
        public void SetRenderSize()
        {
            if (ActualWidth > 0) Editor.Width = ActualWidth;
            if (ActualHeight > 0) Editor.Height = ActualHeight;
            Editor.UpdateView();
        }
    }
}
