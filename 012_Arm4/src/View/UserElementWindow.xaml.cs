using System.Windows;

namespace Arm4.View
{
    /// <summary>
    /// Окно схемы пользовательского элемента (открывается из LogicView по щелчку на элементе)
    /// </summary>
    public partial class UserElementWindow : Window
    {
        public UserElementWindow()
        {
            InitializeComponent();
        }
    }
}
