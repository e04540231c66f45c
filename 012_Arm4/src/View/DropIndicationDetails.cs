/*
 * Holds the state of a drag inside a tree: the dragged item, the item under the pointer, the
 * insertion position and an index. Change notifications let bound UI follow the drag as it moves.
 */
using Telerik.Windows.Controls;
using REF = Cfg.Properties.Resources;

namespace Arm4.View
{
    // Вспомогаетльный класс для перетаскиваний в деревьях. Сообщает все данные о зоне вставления+перетаскиваемые объекты
    public class DropIndicationDetails : ViewModelBase
    {
        private object currentDraggedItem;
        private DropPosition currentDropPosition;
        private object currentDraggedOverItem;

        // Перетаскиваемый на объект
        public object CurrentDraggedOverItem
        {
            get { return currentDraggedOverItem; }
            set
            {
                // The != here is between object values, which is reference equality, so a newly
                // boxed value always counts as a change.
                if (currentDraggedOverItem != value)
                {
                    currentDraggedOverItem = value;
                    OnPropertyChanged(nameof(CurrentDraggedOverItem));
                }
            }
        }
        // Позиция в наборе элементов
        public int DropIndex { get; set; }

        // Позиция вставки
        public DropPosition CurrentDropPosition
        {
            get { return currentDropPosition; }
            set
            {
                // No equality check, and the notification names CurrentDropPositionName, the text
                // that bound UI reads.
                currentDropPosition = value;
                OnPropertyChanged(nameof(CurrentDropPositionName));
            }
        }
        // Имя позиции вставки
        public string CurrentDropPositionName => CurrentDropPosition == DropPosition.After ? REF.After :
            CurrentDropPosition == DropPosition.Before ? REF.Before : REF.InsideIn;

        // Текущий перетаскиваемый элемент
        public object CurrentDraggedItem
        {
            get { return currentDraggedItem; }
            set
            {
                if (currentDraggedItem != value)
                {
                    currentDraggedItem = value;
                    OnPropertyChanged(nameof(CurrentDraggedItem));
                }
            }
        }
    }
}
