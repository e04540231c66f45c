using System.Windows;

namespace Melrevio.MnemoArt.SchemeElementVisuals
{
    /// <summary>
    /// Логика взаимодействия для LogoVisual.xaml
    /// предназначен для отображения Логотипа, которые используется в мнемосхеме
    /// </summary>
    internal class LogoVisual : UserImageVisual
    {
        /// <summary>
        /// Empty constructor; all image behaviour comes from UserImageVisual.
        /// </summary>
        public LogoVisual()
        {

        }
    }
}
