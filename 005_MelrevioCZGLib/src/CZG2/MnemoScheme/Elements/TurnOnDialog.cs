/*
 * Preset dialog elements that differ only in what their constructors write into DialogElement.
 * They set a title resource, a number of buttons, each button's image from GetImagePath and its
 * caption from resources, and the escape text. Seven of the nine add one button,
 * ManagementProhibitedDialog adds none, and TurnOnTurnOffDialog adds two. The two confirmation
 * dialogs and ManagementDialog share keyEnter.bmp and the confirm caption, while the others use
 * their own key image.
 */
using System;

namespace Melrevio.CZGLib.CZG2.MnemoScheme.Elements
{
    [Serializable]
    public class TurnOnDialog:DialogElement
    {
        public TurnOnDialog() 
        { 
            TitleText = Properties.Resources.Dialog_Title__name_;
            // Each one-button dialog follows the same order: AddButton, then that button's image,
            // then its caption. The escape text is set last.
            AddButton();
            ChangeButton1Image(GetImagePath("keyOnI.bmp"));
            Button1Text = Properties.Resources.Dialog_Caption_Enable;
            EscText = Properties.Resources.Dialog_Caption_Cancel;
        }
    }

    [Serializable]
    public class СonfirmationTurnOnDialog : DialogElement
    {
        public СonfirmationTurnOnDialog()
        {
            // Uses the enable-with-name title resource rather than the plain name title of
            // TurnOnDialog, which is the only difference in title between these two dialogs.
            TitleText = Properties.Resources.Dialog_Title_Enable__name_;
            AddButton();
            ChangeButton1Image(GetImagePath("keyEnter.bmp"));
            Button1Text = Properties.Resources.Dialog_Caption_Сonfirm;
            EscText = Properties.Resources.Dialog_Caption_Cancel;
        }
    }

    [Serializable]
    public class ManagementProhibitedDialog : DialogElement
    {
        public ManagementProhibitedDialog()
        {
            // Adds no button and fixes the width at 215. The escape caption carries the
            // management-prohibited message instead of the usual cancel text.
            Width = 215;
            TitleText = Properties.Resources.Dialog_Title__name_;
            EscText = Properties.Resources.Dialog_Caption_ManagementProhibited;
        }
    }

    [Serializable]
    public class TurnOffDialog : DialogElement
    {
        public TurnOffDialog()
        {
            TitleText = Properties.Resources.Dialog_Title__name_;
            AddButton();
            ChangeButton1Image(GetImagePath("keyOffO.bmp"));
            Button1Text = Properties.Resources.Dialog_Caption_Disable;
            EscText = Properties.Resources.Dialog_Caption_Cancel;
        }
    }

    [Serializable]
    public class СonfirmationTurnOffDialog : DialogElement
    {
        public СonfirmationTurnOffDialog()
        {
            TitleText = Properties.Resources.Dialog_Title_Disable__name_;
            AddButton();
            ChangeButton1Image(GetImagePath("keyEnter.bmp"));
            Button1Text = Properties.Resources.Dialog_Caption_Сonfirm;
            EscText = Properties.Resources.Dialog_Caption_Cancel;
        }
    }

    [Serializable]
    public class ManagementDialog : DialogElement
    {
        public ManagementDialog()
        {
            TitleText = Properties.Resources.Dialog_Title_Management__name_;
            AddButton();
            ChangeButton1Image(GetImagePath("keyEnter.bmp"));
            Button1Text = Properties.Resources.Dialog_Caption_Сonfirm;
            EscText = Properties.Resources.Dialog_Caption_Cancel;
        }
    }

    [Serializable]
    public class AddDialog : DialogElement
    {
        public AddDialog()
        {
            TitleText = Properties.Resources.Dialog_Title__name_;
            AddButton();
            ChangeButton1Image(GetImagePath("keyUp.bmp"));
            Button1Text = Properties.Resources.Dialog_Caption_Add;
            EscText = Properties.Resources.Dialog_Caption_Cancel;
        }
    }

    [Serializable]
    public class TurnOnTurnOffDialog:DialogElement
    {
        public TurnOnTurnOffDialog()
        {
            TitleText = Properties.Resources.Dialog_Title__name_;
            AddButton();
            ChangeButton1Image(GetImagePath("keyOnI.bmp"));
            Button1Text = Properties.Resources.Dialog_Caption_Enable;

            // The second button is set up with the same three steps as the first. Button 1 enables
            // with keyOnI.bmp, and button 2 disables with keyOffO.bmp.
            AddButton();
            ChangeButton2Image(GetImagePath("keyOffO.bmp"));
            Button2Text = Properties.Resources.Dialog_Caption_Disable;

            EscText = Properties.Resources.Dialog_Caption_Cancel;
        }
    }


    [Serializable]
    public class ReduceDialog : DialogElement
    {
        public ReduceDialog()
        {
            TitleText = Properties.Resources.Dialog_Title__name_;
            AddButton();
            // Same one-button layout as AddDialog, with keyDown.bmp and the reduce caption in
            // place of keyUp.bmp and the add caption.
            ChangeButton1Image(GetImagePath("keyDown.bmp"));
            Button1Text = Properties.Resources.Dialog_Caption_Reduce;
            EscText = Properties.Resources.Dialog_Caption_Cancel;
        }
    }
}
