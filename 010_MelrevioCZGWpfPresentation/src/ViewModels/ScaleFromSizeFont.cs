/*
 * Holds one shared zoom factor and exposes it as a uniform WPF ScaleTransform; the static Instance
 * is created once, and writing Scale raises a change for ScaleTransForm so bindings fetch a
 * freshly built transform.
 */
using System;
using System.Windows.Media;

namespace Melrevio.CZGWpfPresentation.ViewModels
{
    public class ScaleFromSizeFont : ViewModelBase
    {
        private double _scale = 1.0;

        /// <summary>
        /// Синглтон для масштабирования вьюмоделей
        /// </summary>
        public static ScaleFromSizeFont Instance;

        static ScaleFromSizeFont()
        {
            Instance = new ScaleFromSizeFont();
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        public ScaleFromSizeFont()
        {
            
        }
        
        /// <summary>
        /// Масштабирование вьюмоделей 
        /// </summary>
        public ScaleTransform ScaleTransForm 
        {
            get 
            {
                // A new transform is built on every read, with the same factor on both axes.
                return new ScaleTransform(Scale, Scale);
            }
        }

        /// <summary>
        /// Масштаб
        /// </summary>
        public double Scale 
        {
            get { return _scale; }
            set 
            {
                // Only an upper cap applies: setting 3 stores 2, while 0.5 or a negative value is
                // stored as given.
                _scale = Math.Min(value, 2);//Масштаб ограничен сверху значением 2
                NotifyPropertyChanged("ScaleTransForm");
            }
        }
    }
}
