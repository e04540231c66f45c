/*
 * Code-behind for the logic view page that drives a search panel over its view model. Typing runs
 * LogicPageViewModel.Search and scrolls LogicView to the found element, the up and down buttons
 * step through matches, and changing the match or search mode re-runs the current search by
 * calling the text-changed handler directly.
 */
using Telerik.Windows;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace Arm4.View
{
    public partial class LogicPage:UserControl
    {
        private LogicPageViewModel ViewModel
        {
            get { return (LogicPageViewModel) DataContext; }
        }

        public LogicPage()
        {
            InitializeComponent();
            // The hand-cursor setting is read once at construction.
            LogicView.CursorHandMode = MainViewModel.Instance.IsLogicHandCursorMode;
        }

        //закрытие панели поиска
        private void CloseLogicPanel_OnClick(object sender, RoutedEventArgs e)
        {
            ViewModel.IsOpenSearchPanel = false;
            //удаляем текст из поля поиска
            SearchText.CurrentText = string.Empty;
        }

        //открытие панели поиска
        public void OpenSearchPanel()
        {
            ViewModel.IsOpenSearchPanel = true;
            SearchText.Focus();
        }


        //Слушатель события ввода в поле поиска
        private void SearchText_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            if(SearchText.CurrentText == null) return;
            // An unchecked or indeterminate full-match button counts as partial matching.
            var foundElement = ViewModel.Search(SearchText.CurrentText.Trim(), FullParityButton.IsChecked ?? false);
            // The visibility below tests the untrimmed text, so spaces alone still show the index
            // panel.
            if(foundElement != null) LogicView.ScrollToElement(foundElement);
            //если поле не пустое - отображаем панель с индексами найденных элементов
            IndexStackPanel.Visibility = !string.IsNullOrEmpty(SearchText.CurrentText)
                                                   ? Visibility.Visible
                                                   : Visibility.Collapsed;
        }

        //кнопка Вниз в поиске
        private void SearchDown_OnClick(object sender, RoutedEventArgs e)
        {
            var foundElement = ViewModel.NextFound();
            if(foundElement != null) LogicView.ScrollToElement(foundElement);
        }

        //кнопка Вверх в поиске
        private void SearchUp_OnClick(object sender, RoutedEventArgs e)
        {
            var foundElement = ViewModel.PrevFound();
            if(foundElement != null) LogicView.ScrollToElement(foundElement);
        }

        //Полное/частичное совпадение
        private void FullParityButton_OnChecked(object sender, RoutedEventArgs e)
        {
            // The handler ignores sender and args, so passing nulls just repeats the search with
            // the current text.
            SearchText_OnTextChanged(null, null);
        }

        //кнопка меню Поиск по параметру
        private void SearchByElementMode_OnClick(object sender, RadRoutedEventArgs e)
        {
            ViewModel.SearchMode = SearchLogicMode.SearchByElement;
            SearchText_OnTextChanged(null, null);
        }

        //кнопка меню Поиск по метке
        private void SearchByLabelMode_OnClick(object sender, RadRoutedEventArgs e)
        {
            ViewModel.SearchMode = SearchLogicMode.SearchByLabel;
            SearchText_OnTextChanged(null, null);
        }
    }
}
