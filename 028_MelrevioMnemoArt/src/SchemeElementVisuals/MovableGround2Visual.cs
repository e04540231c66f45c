using System.Windows;

namespace Melrevio.MnemoArt.SchemeElementVisuals
{
    /// <summary>
    /// предназначен для отображения подвижного заземлителя
    /// </summary>
    public class MovableGround2Visual : UserDynamicElementVisual
    {
     
    }
}
