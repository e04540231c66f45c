using System.Windows;

namespace Melrevio.MnemoArt.SchemeElementVisuals
{
    /// <summary>
    /// Логика взаимодействия для Generator.xaml
    /// предназначен для отображения Генератора, который используется на обычной мнемосхеме
    /// </summary>
    public class GeneratorVisual : SchemeElementWithAssignedImageVisual
    {
        static GeneratorVisual()
        {
            // Without this override WPF would use the base class style instead of the
            // GeneratorVisual template.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(GeneratorVisual), new FrameworkPropertyMetadata(typeof(GeneratorVisual)));
        }
    }
}
