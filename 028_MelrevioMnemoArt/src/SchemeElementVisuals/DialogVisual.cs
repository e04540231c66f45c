/*
 * Exposes a dialog scheme element's settings as WPF dependency properties and keeps a
 * DialogElement model in step with them. Each change callback writes the new value into the model,
 * but only when SchemeElement is a DialogElement. Properties that affect the look also rebuild the
 * header or images, clear child visuals and redraw. OnSchemeElementChanged pulls model values back
 * into the properties through UpdateSchemeElement, and those assignments fire the same callbacks.
 * UpdateImage clamps and centres the dialog inside the indication block's scheme area.
 * ApplyChanges copies resized child positions into the model inside a view-model command and then
 * redraws.
 */
namespace Melrevio.MnemoArt.SchemeElementVisuals
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Windows;

    using Melrevio.CZGLib.CZG2.MnemoScheme.Elements;
    using Melrevio.CZGLib.LZG2;

    public class DialogVisual : UserElementVisual
    {
        /// <summary>
        /// A title change recomputes the header before UpdataElementVisual and UpdateImage run, so
        /// the redraw uses the new header.
        /// </summary>
        public static readonly DependencyProperty TitleTextProperty =
            DependencyProperty.Register(
            "TitleText", typeof(string), typeof(DialogVisual),
            new UIPropertyMetadata(
            string.Empty,
            (d, e) =>
            {
                var visual = (DialogVisual)d;
                var element = visual.SchemeElement as DialogElement;

                // Without a DialogElement model there is nothing to sync, so the new value stays
                // on the visual only; every callback below uses the same guard.
                if (element == null)
                {
                    return;
                }

                element.TitleText = (string)e.NewValue;
                element.RecalculateHeader();
                visual.UpdataElementVisual();
                visual.UpdateImage();
            }));

        /// <summary>
        /// Each Esc text change also reassigns the Esc image from keyEsc.bmp, whatever the new text
        /// is, then clears child visuals and redraws.
        /// </summary>
        public static readonly DependencyProperty EscTextProperty =
            DependencyProperty.Register(
            "EscText",
            typeof(string),
            typeof(DialogVisual),
            new UIPropertyMetadata(
            string.Empty,
            (d, e) =>
            {
                var visual = (DialogVisual)d;
                var element = visual.SchemeElement as DialogElement;

                if (element == null)
                {
                    return;
                }

                element.EscText = (string)e.NewValue;
                element.ChangeEscImage(DialogElement.GetImagePath("keyEsc.bmp"));
                visual.UpdataElementVisual();
                visual.UpdateImage();
            }));

        /// <summary>
        /// Button text changes update the model and redraw, but do not recalculate the header the
        /// way title and font size changes do.
        /// </summary>
        public static readonly DependencyProperty Button1TextProperty =
            DependencyProperty.Register(
            "Button1Text",
            typeof(string),
            typeof(DialogVisual),
            new UIPropertyMetadata(
            string.Empty,
            (d, e) =>
            {
                var visual = (DialogVisual)d;
                var element = visual.SchemeElement as DialogElement;

                if (element == null)
                {
                    return;
                }

                element.Button1Text = (string)e.NewValue;
                visual.UpdataElementVisual();
                visual.UpdateImage();
            }));

        public static readonly DependencyProperty Button2TextProperty =
         DependencyProperty.Register(
            "Button2Text",
            typeof(string),
            typeof(DialogVisual),
            new UIPropertyMetadata(
            string.Empty,
            (d, e) =>
            {
                var visual = (DialogVisual)d;
                var element = visual.SchemeElement as DialogElement;

                if (element == null)
                {
                    return;
                }

                element.Button2Text = (string)e.NewValue;
                visual.UpdataElementVisual();
                visual.UpdateImage();
            }));

        /// <summary>
        /// Name and location changes are written to the model without any redraw.
        /// </summary>
        public static readonly DependencyProperty ElementNameProperty =
            DependencyProperty.Register(
            "ElementName",
            typeof(string),
            typeof(DialogVisual),
            new UIPropertyMetadata(
            string.Empty,
            (d, e) =>
            {
                var visual = (DialogVisual)d;
                var element = visual.SchemeElement as DialogElement;

                if (element == null)
                {
                    return;
                }

                element.ElementName = (string)e.NewValue;
            }));

        /// <summary>
        /// The default is 50, but UpdateImage overwrites LocationX and LocationY with the centred
        /// position whenever an indication block exists, so a value set here only lasts when there
        /// is none.
        /// </summary>
        public static readonly DependencyProperty LocationXProperty =
            DependencyProperty.Register(
            "LocationX",
            typeof(int),
            typeof(DialogVisual),
            new UIPropertyMetadata(
            50,
            (d, e) =>
            {
                var visual = (DialogVisual)d;
                var element = visual.SchemeElement as DialogElement;

                if (element == null)
                {
                    return;
                }

                element.LocationX = (int)e.NewValue;
            }));

        public static readonly DependencyProperty LocationYProperty =
            DependencyProperty.Register(
            "LocationY",
            typeof(int),
            typeof(DialogVisual),
            new UIPropertyMetadata(
            50,
            (d, e) =>
            {
                var visual = (DialogVisual)d;
                var element = visual.SchemeElement as DialogElement;

                if (element == null)
                {
                    return;
                }

                element.LocationY = (int)e.NewValue;
            }));

        /// <summary>
        /// The default is 14. Font size goes through RecalculateHeader and then the same
        /// clear-and-redraw sequence used for the title.
        /// </summary>
        public static readonly DependencyProperty FSizeProperty =
            DependencyProperty.Register(
            "FSize",
            typeof(int),
            typeof(DialogVisual),
            new UIPropertyMetadata(
            14,
            (d, e) =>
            {
                var visual = (DialogVisual)d;
                var element = visual.SchemeElement as DialogElement;

                if (element == null)
                {
                    return;
                }

                element.FSize = (int)e.NewValue;

                element.RecalculateHeader();
                visual.UpdataElementVisual();
                visual.UpdateImage();
            }));

        /// <summary>
        /// Holds a link to another dialog model; it is stored as-is, with no redraw.
        /// </summary>
        public static readonly DependencyProperty NextProperty =
            DependencyProperty.Register(
            "Next",
            typeof(DialogElement),
            typeof(DialogVisual),
            new UIPropertyMetadata(
            null,
            (d, e) =>
            {
                var visual = (DialogVisual)d;
                var element = visual.SchemeElement as DialogElement;

                if (element == null)
                {
                    return;
                }

                element.Next = (DialogElement)e.NewValue;
            }));

        /// <summary>
        /// Key1 and Key2 must differ. Choosing the key that Key2 already holds sets the property
        /// back to the model's current Key1, which re-enters this callback with that value and
        /// leaves the model unchanged.
        /// </summary>
        public static readonly DependencyProperty Key1Property =
            DependencyProperty.Register(
             "Key1",
             typeof(LzgKeyboardEvent),
             typeof(DialogVisual),
             new UIPropertyMetadata(
             null,
             (d, e) =>
             {
                 var visual = (DialogVisual)d;
                 var element = visual.SchemeElement as DialogElement;

                 if (element == null)
                 {
                     return;
                 }

                 if (element.Key2 != null && element.Key2 == (LzgKeyboardEvent)e.NewValue)
                 {
                     visual.Key1 = element.Key1;
                 }
                 else
                 {
                     element.Key1 = (LzgKeyboardEvent)e.NewValue;

                     // A null key, or one with no English name, is stored but keeps the old button
                     // image and skips the redraw.
                     if (element.Key1 == null || string.IsNullOrEmpty(element.Key1.Name_Param.En))
                     {
                         return;
                     }

                     // The bitmap name comes from the key's English name: dots become 'P', then
                     // the characters in the pattern and any whitespace are removed and
                     // BmpFileExtension is appended. For example, "Page Up" becomes "PageUp" plus
                     // the extension, and "Num." becomes "NumP" plus the extension.
                     string imageTitle = element.Key1.Name_Param.En.Replace('.', 'P');
                     string imageFileName = Regex.Replace(imageTitle, @"[\.!,\s:;?'']", string.Empty) + Melrevio.CZGLib.Features.BmpFileExtension;

                     element.ChangeButton1Image(DialogElement.GetImagePath(imageFileName));
                     visual.UpdateImage();
                 }
             }));

        /// <summary>
        /// Mirrors Key1 for the second button: it rejects the key that Key1 already holds and
        /// otherwise refreshes the second button's image.
        /// </summary>
        public static readonly DependencyProperty Key2Property =
            DependencyProperty.Register(
             "Key2",
             typeof(LzgKeyboardEvent),
             typeof(DialogVisual),
             new UIPropertyMetadata(
             null,
             (d, e) =>
             {
                 var visual = (DialogVisual)d;
                 var element = visual.SchemeElement as DialogElement;

                 if (element == null)
                 {
                     return;
                 }

                 if (element.Key1 != null && element.Key1 == (LzgKeyboardEvent)e.NewValue)
                 {
                     visual.Key2 = element.Key2;
                 }
                 else
                 {
                     element.Key2 = (LzgKeyboardEvent)e.NewValue;
                     if (element.Key2 == null || string.IsNullOrEmpty(element.Key2.Name_Param.En))
                     {
                         return;
                     }

                     string imageTitle = element.Key2.Name_Param.En.Replace('.', 'P');
                     string imageFileName = Regex.Replace(imageTitle, @"[\.!,\s:;?'']", string.Empty) + Melrevio.CZGLib.Features.BmpFileExtension;

                     element.ChangeButton2Image(DialogElement.GetImagePath(imageFileName));
                     visual.UpdateImage();
                 }
             }));

        /// <summary>
        /// Registers DialogVisual as its own default style key, so WPF applies a style keyed on
        /// this type rather than the base type's.
        /// </summary>
        static DialogVisual()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(DialogVisual), new FrameworkPropertyMetadata(typeof(DialogVisual)));
        }

        /// <summary>
        /// Internal entry point for redrawing from elsewhere in the assembly; it only delegates to
        /// UpdateImage.
        /// </summary>
        internal void Update()
        {
            this.UpdateImage();
        }

        /// <summary>
        /// Shrinks the dialog to fit the indication block's scheme area and centres it there before
        /// the base redraw. For example, a 300x100 dialog in a 640x480 scheme gets LocationX
        /// (640-300)/2 = 170 and LocationY (480-100)/2 = 190.
        /// </summary>
        public override void UpdateImage()
        {
            // With no owner or no indication block, size and location stay untouched and only the
            // base redraw runs.
            if (this.SchemeElement.Owner != null)
            {
                var czgConfig = this.SchemeElement.Owner.Owner;

                var indicationBlk = czgConfig.BlockList.IndicationBlock;

                if (indicationBlk != null)
                {
                    var totalWidth = indicationBlk.LzgBlock.SchemeWidth;
                    var totalHeight = indicationBlk.LzgBlock.SchemeHeight;

                    if (this.ElementWidth > totalWidth)
                    {
                        this.ElementWidth = totalWidth;
                    }

                    if (this.ElementHeight > totalHeight)
                    {
                        this.ElementHeight = totalHeight;
                    }

                    // The difference is cast to int before integer division, so an odd remainder
                    // rounds down: 641-300 = 341 gives 170.
                    int locationX = (int)(totalWidth - this.ElementWidth) / 2;
                    int locationY = (int)(totalHeight - this.ElementHeight) / 2;
                    // SetValue is skipped when the position has not changed; a change flows
                    // through the LocationX callback into the model.
                    if (!this.LocationX.Equals(locationX))
                    {
                        this.LocationX = locationX;
                    }

                    if (!this.LocationY.Equals(locationY))
                    {
                        this.LocationY = locationY;
                    }
                }
            }

            base.UpdateImage();
        }

        /// <summary>
        /// Copies every model field into the matching dependency property. Each assignment that
        /// differs from the current value fires its change callback, which writes the same value
        /// back and may recalculate the header and redraw, so one call can cause several redraws.
        /// </summary>
        protected void UpdateSchemeElement()
        {
            var elementDialog = this.SchemeElement as DialogElement;
            if (elementDialog == null)
            {
                return;
            }

            this.TitleText = elementDialog.TitleText;
            this.EscText = elementDialog.EscText;
            this.Button1Text = elementDialog.Button1Text;
            this.Button2Text = elementDialog.Button2Text;
            this.ElementName = elementDialog.ElementName;
            this.LocationX = elementDialog.LocationX;
            this.LocationY = elementDialog.LocationY;
            this.FSize = elementDialog.FSize;
            this.Next = elementDialog.Next;
            this.Key1 = elementDialog.Key1;
            this.Key2 = elementDialog.Key2;
        }

        /// <summary>
        /// Clears ElementVisualScheme on each child element of the model, so no child keeps a
        /// reference to its previous visual.
        /// </summary>
        public void UpdataElementVisual()
        {
            this.SchemeElement.Elements.ToList().ForEach(a => a.ElementVisualScheme = null);
        }

        #region [Dependency Property]

        public string TitleText
        {
            get { return (string)this.GetValue(TitleTextProperty); }
            set { this.SetValue(TitleTextProperty, value); }
        }

        public string EscText
        {
            get { return (string)this.GetValue(EscTextProperty); }
            set { this.SetValue(EscTextProperty, value); }
        }

        public string Button1Text
        {
            get { return (string)this.GetValue(Button1TextProperty); }
            set { this.SetValue(Button1TextProperty, value); }
        }

        public string Button2Text
        {
            get { return (string)this.GetValue(Button2TextProperty); }
            set { this.SetValue(Button2TextProperty, value); }
        }

        public string ElementName
        {
            get { return (string)this.GetValue(ElementNameProperty); }
            set { this.SetValue(ElementNameProperty, value); }
        }

        public int LocationX
        {
            get { return (int)this.GetValue(LocationXProperty); }
            set { this.SetValue(LocationXProperty, value); }
        }

        public int LocationY
        {
            get { return (int)this.GetValue(LocationYProperty); }
            set { this.SetValue(LocationYProperty, value); }
        }

        public int FSize
        {
            get { return (int)this.GetValue(FSizeProperty); }
            set { this.SetValue(FSizeProperty, value); }
        }

        /// <summary>
        /// The width setter enforces a minimum of 5 and keeps the current height, then applies the
        /// size through OnElementParameterUpdate; for example, setting 2 gives a width of 5.
        /// </summary>
        public override int SizeX
        {
            get { return (int)this.ElementWidth; }
            set { this.OnElementParameterUpdate(Math.Max(5, value), (int)this.ElementHeight); }
        }

        /// <summary>
        /// The height setter works like SizeX: the minimum is 5 and the current width is kept.
        /// </summary>
        public override int SizeY
        {
            get { return (int)this.ElementHeight; }
            set { this.OnElementParameterUpdate((int)this.ElementWidth, Math.Max(5, value)); }
        }

        public DialogElement Next
        {
            get { return (DialogElement)this.GetValue(NextProperty); }
            set { this.SetValue(NextProperty, value); }
        }

        public LzgKeyboardEvent Key1
        {
            get { return (LzgKeyboardEvent)this.GetValue(Key1Property); }
            set { this.SetValue(Key1Property, value); }
        }

        public LzgKeyboardEvent Key2
        {
            get { return (LzgKeyboardEvent)this.GetValue(Key2Property); }
            set { this.SetValue(Key2Property, value); }
        }

        #endregion

        /// <summary>
        /// Runs the base handling first, then pulls the new model's values into the dependency
        /// properties.
        /// </summary>
        public override void OnSchemeElementChanged()
        {
            base.OnSchemeElementChanged();
            this.UpdateSchemeElement();
        }

        /// <summary>
        /// Sets height before width, then calls ApplyChanges with all-zero arguments, which copies
        /// child positions into the model and redraws.
        /// </summary>
        protected override void OnElementParameterUpdate(int width, int height)
        {
            this.ElementHeight = height;
            this.ElementWidth = width;
            this.ApplyChanges(0, 0, 0, 0);
        }

        /// <summary>
        /// Children whose Tag is Esc, Button1 or Button2 go through the base overload with its last
        /// argument true; all other children go through it with false.
        /// </summary>
        protected override void ScaleChildrenOnResize(float oldWidth, float oldHeight, float newWidth, float newHeight)
        {
            var buttonsList = new List<string>() { "Esc", "Button1", "Button2" };
            this.ScaleChildrenOnResize(
                                       this.SchemeElement.Elements
                                       .Where(e => buttonsList.Contains(e.Tag)),
                                       oldWidth,
                                       oldHeight,
                                       newWidth,
                                       newHeight,
                                       true);

            this.ScaleChildrenOnResize(
                                       this.SchemeElement.Elements
                                       .Where(e => !buttonsList.Contains(e.Tag)),
                                       oldWidth,
                                       oldHeight,
                                       newWidth,
                                       newHeight,
                                       false);
        }

        /// <summary>
        /// The position and size arguments are not used. Inside a command labelled by the
        /// ChangingSizesOfMimic resource, it copies each image child's visual size and position
        /// into the model, copies label font size and position, and syncs this dialog's properties
        /// from the model. UpdateImage runs after the command's Action call returns.
        /// </summary>
        public override void ApplyChanges(int newX = 0, int newY = 0, int oldWidth = 0, int oldHeight = 0)
        {
            SchemeElementVisualSelector.ViewModel.ExecuteCommand(
                Properties.Resources.ChangingSizesOfMimic).Action(() =>
                    {
                        // save calculated new positions for 'Image based' children in visuals.
                        foreach (var element in this.SchemeElement.Elements.OfType<SchemeElementWithImage>())
                        {
                            // Children without a SchemeElementVisual are skipped and keep their
                            // stored values.
                            var ev = element.ElementVisualScheme as SchemeElementVisual;
                            if (ev == null)
                            {
                                continue;
                            }

                            element.PreciseHeight = ev.ElementHeight;
                            element.PreciseWidth = ev.ElementWidth;
                            element.PreciseX = ev.PosX;
                            element.PreciseY = ev.PosY;
                            // Only UserImageVisual children also rebuild their image after their
                            // values are copied.
                            var userImg = ev as UserImageVisual;
                            if (userImg == null)
                            {
                                continue;
                            }

                            userImg.UpdateImageVisual();
                        }

                        // copy labels
                        foreach (var label in this.SchemeElement.Elements.OfType<LabelElement>())
                        {
                            var visual = label.ElementVisualScheme as SchemeElementVisual;
                            if (visual == null)
                            {
                                continue;
                            }

                            // A label's font size is taken from its visual's FSize, and its
                            // position from the visual's PosX and PosY.
                            label.FontSize = visual.FSize;
                            label.PreciseX = visual.PosX;
                            label.PreciseY = visual.PosY;
                        }

                        // save parent (this)-element data
                        this.UpdateSchemeElement();
                    });
            this.UpdateImage();
        }

        /// <summary>
        /// Clears child visuals, then takes the size from the model's Width and Height; position
        /// and the other properties are not loaded here.
        /// </summary>
        public override void LoadVisual()
        {
            this.UpdataElementVisual();

            this.ElementWidth = this.SchemeElement.Width;
            this.ElementHeight = this.SchemeElement.Height;
        }
    }
}
