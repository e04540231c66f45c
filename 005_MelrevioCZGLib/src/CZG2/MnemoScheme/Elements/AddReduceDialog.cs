/*
 * Sets up the add/reduce dialog element: a title, two buttons with up and down key images and
 * captions, and a cancel caption, all taken from resources.
 */
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.MnemoScheme.Elements
{
    /// <summary>
    /// Диалоговый элемент "Прибавить-Убавить"
    /// </summary>
    [System.Serializable]
    public class AddReduceDialog : DialogElement
    {
        public AddReduceDialog()
        {
            TitleText = Resources.Dialog_Title__name_;
            // Each button is added first, and only then are its image and caption set.
            AddButton();
            ChangeButton1Image(GetImagePath("keyUp.bmp"));
            Button1Text = Resources.Dialog_Caption_Add;
            AddButton();
            ChangeButton2Image(GetImagePath("keyDown.bmp"));
            Button2Text = Resources.Dialog_Caption_Reduce;
            EscText = Resources.Dialog_Caption_Cancel;
        }
    }
}
