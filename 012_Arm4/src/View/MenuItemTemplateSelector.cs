/*
 * Picks the menu tree item template: a page without an image file gets the text template, while a
 * page with one, or any item that is not a page, gets the image template.
 */
using System.Windows;
using System.Windows.Controls;

namespace Arm4.View
{
    internal class MenuItemTemplateSelector : DataTemplateSelector
    {
        public DataTemplate TextTemplate { get; set; }
        public DataTemplate ImageTemplate { get; set; }

        /// <summary>
        /// Функция выбора шаблона.
        /// </summary>
        /// <param name="item">Текущий элемент дерева.</param>
        /// <param name="container">Зависимый объект.</param>
        /// <returns></returns>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            return item is PageViewModelBase page && page.ImageFile == null ? TextTemplate : ImageTemplate;
        }
    }
}
