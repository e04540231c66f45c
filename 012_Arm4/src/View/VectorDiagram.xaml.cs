using System.Windows;
using System.Windows.Controls;

namespace Arm4.View
{
    /// <summary>
    /// Логика взаимодействия для VectorDiagram.xaml
    /// </summary>
    public partial class VectorDiagram : UserControl
    {
        /// <summary>
        /// Diagram axis labels: 0° at the top, 90° at the left, 180° at the bottom, 270° at the
        /// right.
        /// </summary>
        public VectorDiagram()
        {
            InitializeComponent();
        }
    }
}
