/*
 * Builds a dialog-window scheme element out of child elements held in Elements: a top rectangle
 * with a header label centred in it, a lower rectangle, and one to three image buttons, each with
 * a caption label. Every child is found by its Tag string, so layout values are read from whatever
 * the children currently measure rather than from stored numbers. Private fields keep their own
 * instances of each child. Button1, Button2 and their captions exist only in those fields until
 * AddButton puts them in the list, and RemoveButton takes them out again. Reload and
 * LoadPropertiesFrom refill the fields with clones, which is why the text setters write both the
 * field and the list entry. The name, the link to a next dialog, the location and two keyboard
 * events are stored as CZG parameters behind plain properties.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages;
using Melrevio.CZGLib.LZG2;

namespace Melrevio.CZGLib.CZG2.MnemoScheme.Elements
{
    [Serializable]
    public class DialogElement : UserElement
    {
        /// <summary>
        /// These parameters are created in the constructor; the properties below only route through
        /// GetCzgParameterValue and SetCzgParameterValue.
        /// </summary>
        public LangStringParameter ElementName_param;
        public ICzgParameter<DialogElement> Next_param;
        public ICzgParameter<int> LocationX_param;
        public ICzgParameter<int> LocationY_param;
        public ICzgParameter<LzgKeyboardEvent> Key1Param;
        public ICzgParameter<LzgKeyboardEvent> Key2Param;

        public string ElementName
        {
            get => GetCzgParameterValue(ElementName_param);
            set => SetCzgParameterValue(ElementName_param, value);
        }

        public DialogElement Next
        {
            get => GetCzgParameterValue(Next_param);
            set => SetCzgParameterValue(Next_param, value);
        }

        public int LocationX
        {
            get => GetCzgParameterValue(LocationX_param);
            set => SetCzgParameterValue(LocationX_param, value);
        }

        public int LocationY
        {
            get => GetCzgParameterValue(LocationY_param);
            set => SetCzgParameterValue(LocationY_param, value);
        }

        public LzgKeyboardEvent Key1
        {
            get => GetCzgParameterValue(Key1Param);
            set => SetCzgParameterValue(Key1Param, value);
        }

        public LzgKeyboardEvent Key2
        {
            get => GetCzgParameterValue(Key2Param);
            set => SetCzgParameterValue(Key2Param, value);
        }

        /// <summary>
        /// ButtonSide is the default square size of each image button and the fallback height MidY
        /// uses before Esc exists; ButtonXposition is the default left edge.
        /// </summary>
        private const int ButtonSide = 30;
        private const int ButtonXposition = 15;

        /// <summary>
        /// After Reload or LoadPropertiesFrom these fields hold clones rather than the entries in
        /// Elements, while Tag lookups always reach the list entry.
        /// </summary>
        private BorderlessBlackRectangle _topRect;
        private BorderlessRectangle _bottomRect;
        private LabelElement _header;

        /// <summary>
        /// 1 кнопка
        /// </summary>
        private UserImageElement _button1;

        private LabelElement _caption1;

        /// <summary>
        /// 2 кнопка
        /// </summary>
        private UserImageElement _button2;

        private LabelElement _caption2;

        /// <summary>
        /// Esc кнопка
        /// </summary>
        private UserImageElement _escButton;

        private LabelElement _escCaption;

        /// <summary>
        /// Reads the top rectangle's width; setting it resizes both rectangles and the base value
        /// so the two bands keep the same width.
        /// </summary>
        public override int Width
        {
            get
            {
                var topRect = Elements.FirstOrDefault(x => x.Tag.Equals("TopRect"));
                return topRect == null ? base.Width : topRect.Width;
            }
            set
            {
                var topRect = Elements.FirstOrDefault(x => x.Tag.Equals("TopRect"));
                if (topRect != null) topRect.Width = value;
                var botRect = Elements.FirstOrDefault(x => x.Tag.Equals("BotRect"));
                if (botRect != null) botRect.Width = value;
                base.Width = value;
            }
        }

        /// <summary>
        /// While both rectangles exist, Height reports their summed height, which is 40 + 120 = 160
        /// by default; the setter only reaches the base value.
        /// </summary>
        public override int Height
        {
            get
            {
                var topRect = Elements.FirstOrDefault(x => x.Tag.Equals("TopRect"));
                var botRect = Elements.FirstOrDefault(x => x.Tag.Equals("BotRect"));
                return (botRect == null || topRect == null) ? base.Height : topRect.Height + botRect.Height;
            }
            set => base.Height = value;
        }

        public override string Description => Properties.Resources.DialogWindow;

        /// <summary>
        /// TopHeight and BottomHeight return 0 when their rectangle is absent, which also feeds
        /// MidY.
        /// </summary>
        private int TopHeight
        {
            get
            {
                var topRect = Elements.FirstOrDefault(x => x.Tag.Equals("TopRect"));
                return topRect?.Height ?? 0;
            }
        }

        private int BottomHeight
        {
            get
            {
                var topRect = Elements.FirstOrDefault(x => x.Tag.Equals("BotRect"));
                return topRect?.Height ?? 0;
            }
        }

        /// <summary>
        /// координата Y для одиночных кнопок
        /// </summary>
        private int MidY => TopHeight + BottomHeight / 2 - (ButtonHeight > 0 ? ButtonHeight : ButtonSide) / 2;

        /// <summary>
        /// ButtonWidth, ButtonHeight and ButtonX read the listed Esc button, and LabelX and
        /// LabelFont read its caption, each giving 0 when absent. AddButton and RemoveButton copy
        /// these values so that buttons match Esc's current size and font.
        /// </summary>
        private int ButtonWidth
        {
            get
            {
                var escButton = Elements.FirstOrDefault(x => x.Tag.Equals("Esc"));
                return escButton?.Width ?? 0;
            }
        }

        private int ButtonHeight
        {
            get
            {
                var escButton = Elements.FirstOrDefault(x => x.Tag.Equals("Esc"));
                return escButton?.Height ?? 0;
            }
        }

        private int ButtonX
        {
            get
            {
                var escButton = Elements.FirstOrDefault(x => x.Tag.Equals("Esc"));
                return escButton?.X ?? 0;
            }
        }

        private int LabelX
        {
            get
            {
                var escLabel = Elements.FirstOrDefault(x => x.Tag.Equals("EscCaption"));
                return escLabel?.X ?? 0;
            }
        }

        private double LabelFont
        {
            get
            {
                var escButton = Elements.FirstOrDefault(x => x.Tag.Equals("EscCaption"));
                return escButton == null ? 0 : ((LabelElement)escButton).FontSize;
            }
        }

        /// <summary>
        /// Header font size, truncated to int on read (12.7 gives 12) and clamped to at least 1 on
        /// write; it is 0 when no Header child exists.
        /// </summary>
        public int FSize
        {
            get
            {
                var header = Elements.FirstOrDefault(x => x.Tag.Equals("Header"));
                return header == null ? 0 : (int)((LabelElement)header).FontSize;
            }
            set
            {
                var header = Elements.FirstOrDefault(x => x.Tag.Equals("Header"));
                if (header != null) ((LabelElement)header).FontSize = Math.Max(1, value);
            }
        }

        /// <summary>
        /// Each text setter writes the field and, if present, the tagged label in Elements, because
        /// after Reload these can be different objects; the getters read the field.
        /// </summary>
        public string TitleText
        {
            get => _header.Text;
            set
            {
                _header.Text = value;
                var label = Elements.FirstOrDefault(x => x.Tag.Equals("Header")) as LabelElement;
                if (label != null) label.Text = value;
            }
        }
        public string EscText
        {
            get => _escCaption.Text;
            set
            {
                _escCaption.Text = value;
                var label = Elements.FirstOrDefault(x => x.Tag.Equals("EscCaption")) as LabelElement;
                if (label != null) label.Text = value;
            }
        }
        /// <summary>
        /// Returns the placeholder "Caption 1" until Caption1 is listed, and the setter does
        /// nothing until Button1 is listed, so text set on a hidden button is not stored.
        /// </summary>
        public string Button1Text
        {
            get => Elements.Any(x => x.Tag.Equals("Caption1")) ? _caption1.Text : "Caption 1";
            set
            {
                if (_caption1 == null) return;
                if (!Elements.Any(x => x.Tag.Equals("Button1"))) return;
                _caption1.Text = value;
                var label = Elements.FirstOrDefault(x => x.Tag.Equals("Caption1")) as LabelElement;
                if (label != null) label.Text = value;
            }
        }
        /// <summary>
        /// Same rules as Button1Text, applied to Caption2 and Button2.
        /// </summary>
        public string Button2Text
        {
            get => Elements.Any(x => x.Tag.Equals("Caption2")) ? _caption2.Text : "Caption 2";
            set
            {
                if (_caption2 == null) return;
                if (!Elements.Any(x => x.Tag.Equals("Button2"))) return;
                _caption2.Text = value;
                var label = Elements.FirstOrDefault(x => x.Tag.Equals("Caption2")) as LabelElement;
                if (label != null) label.Text = value;
            }
        }

        public DialogElement() : base()
        {
            ElementType = ElementType.Dialog;

            Key1Param = CreateCzgParameter<LzgKeyboardEvent>();
            Key2Param = CreateCzgParameter<LzgKeyboardEvent>();

            ElementName_param = CreateLangStringParameter("dialog", "dialog", "");
            Next_param = CreateCzgParameter<DialogElement>();
            // Both location parameters start at 50.
            LocationX_param = CreateCzgParameter<int>(50);
            LocationY_param = CreateCzgParameter<int>(50);

            _topRect = new BorderlessBlackRectangle
            {
                Width = 160,
                Height = 40,
                X = 0,
                Y = 0,
                Tag = "TopRect"
            };
            // Later code finds these children only by Tag, through FirstOrDefault, so each tag
            // must stay unique and unchanged.
            Elements.Add(_topRect);

            _bottomRect = new BorderlessRectangle
            {
                Width = 160,
                Height = 120,
                X = 0,
                Y = 40,
                Tag = "BotRect"
            };
            Elements.Add(_bottomRect);

            _header = new LabelElement
            {
                Text = "Dialog",
                X = 20,
                Y = 20,
                Tag = "Header",
                TextColorString = "#FFFFFFFF"
            };
            Elements.Add(_header);

            // Esc
            _escButton = new UserImageElement
            {
                Width = ButtonSide,
                Height = ButtonSide,
                X = ButtonXposition,
                Y = MidY,
                Tag = "Esc"
            };
            // Esc is centred through MidY, which at this point has no Esc height and falls back to
            // ButtonSide: 40 + 120 / 2 - 30 / 2 = 85.
            Elements.Add(_escButton);

            // Built after Esc is listed, so MidY now uses Esc's height of 30 and still yields 85.
            _escCaption = new LabelElement
            {
                Text = "Esc",
                Tag = "EscCaption",
                X = 50,
                Y = MidY
            };
            Elements.Add(_escCaption);

            // Button1 and Button2 with their captions are prepared here but kept out of Elements
            // until AddButton; Button1 sits 5 below the top band (Y 45 by default).
            _button1 = new UserImageElement
            {
                Width = ButtonSide,
                Height = ButtonSide,
                X = ButtonXposition,
                Y = TopHeight + 5,
                Tag = "Button1"
            };

            _caption1 = new LabelElement
            {
                Text = "Caption 1",
                Tag = "Caption1",
                X = 50,
                Y = TopHeight + 10
            };

            _button2 = new UserImageElement
            {
                Width = ButtonSide,
                Height = ButtonSide,
                X = ButtonXposition,
                Y = MidY,
                Tag = "Button2"
            };

            _caption2 = new LabelElement
            {
                Text = "Caption 2",
                Tag = "Caption2",
                X = 50,
                Y = MidY
            };

            // Centres the header now that both it and the top rectangle are listed.
            RecalculateHeader();
        }

        /// <summary>
        /// Добавить кнопку
        /// </summary>
        public void AddButton()
        {
            // n counts the UserImageElement children once, so each call adds at most one button:
            // with one (Esc only) Button1 is added, with two Button2 is added, otherwise nothing
            // happens.
            var n = Elements.OfType<UserImageElement>().Count();

            if (n == 1)
            {
                // Button1 takes Esc's X and size and its caption takes Esc caption's X and font,
                // so edits made to Esc carry over; both then sit 5 below the top band.
                _button1.Y = _caption1.Y = TopHeight + 5;
                _button1.X = ButtonX;
                _button1.Width = ButtonWidth;
                _button1.Height = ButtonHeight;
                _caption1.X = LabelX;
                _caption1.FontSize = LabelFont;
                Elements.Add(_button1);
                Elements.Add(_caption1);

                // Esc moves to the bottom of the lower band: 40 + 120 - 30 - 5 = 125 with
                // defaults. If Esc or its caption is missing, Button1 stays added but Esc is not
                // moved.
                var esc = Elements.FirstOrDefault(x => x.Tag.Equals("Esc"));
                var escCaption = Elements.FirstOrDefault(x => x.Tag.Equals("EscCaption"));
                if (esc == null || escCaption == null) return;
                esc.Y = escCaption.Y = TopHeight + BottomHeight - ButtonHeight - 5;
                esc.Width = ButtonWidth;
                esc.Height = ButtonHeight;
            }
            if (n == 2)
            {
                // Button2 goes to the vertical middle (85 by default), between Button1 at 45 and
                // Esc at 125.
                _button2.Y = _caption2.Y = MidY;
                _button2.X = ButtonX;
                _button2.Width = ButtonWidth;
                _button2.Height = ButtonHeight;
                _caption2.X = LabelX;
                _caption2.FontSize = LabelFont;
                Elements.Add(_button2);
                Elements.Add(_caption2);
            }
        }

        public void RemoveButton()
        {
            // With two image buttons, removing Button1 leaves only Esc, which returns to the
            // middle; with three, only Button2 and its caption are removed and Esc stays at the
            // bottom.
            var n = Elements.OfType<UserImageElement>().Count();

            if (n == 2)
            {
                Elements.RemoveAll(x => x.Tag.Equals("Button1"));
                Elements.RemoveAll(x => x.Tag.Equals("Caption1"));
                // MidY is read while Esc is still listed, so it uses Esc's height. The listed Esc
                // entries are then swapped for the field instances just updated, because the list
                // may hold other objects after Reload.
                _escCaption.X = LabelX;
                _escCaption.FontSize = LabelFont;
                _escButton.Y = _escCaption.Y = MidY;
                Elements.RemoveAll(x => x.Tag.Equals("Esc"));
                Elements.Add(_escButton);
                Elements.RemoveAll(x => x.Tag.Equals("EscCaption"));
                Elements.Add(_escCaption);
            }
            if (n == 3)
            {
                Elements.RemoveAll(x => x.Tag.Equals("Button2"));
                Elements.RemoveAll(x => x.Tag.Equals("Caption2"));
            }
        }

        /// <summary>
        /// Поменять картинку 
        /// </summary>
        /// <param name="fileName"></param>
        public void ChangeEscImage(string fileName)
        {
            // Reloads the image on a clone of the listed Esc button and swaps that clone into the
            // list, so afterwards the field and the list share one instance; nothing happens when
            // no Esc exists.
            var esc = Elements.FirstOrDefault(x => x.Tag.Equals("Esc"));
            if (esc == null) return;
            _escButton = (UserImageElement)esc.Clone();
            _escButton.ReloadImage(fileName);
            Elements.RemoveAll(x => x.Tag.Equals("Esc"));
            Elements.Add(_escButton);
        }

        /// <summary>
        /// Поменять картинку 
        /// </summary>
        /// <param name="fileName"></param>
        public void ChangeButton1Image(string fileName)
        {
            // Same swap for Button1; before AddButton has listed it, no image is changed.
            var button = Elements.FirstOrDefault(x => x.Tag.Equals("Button1"));
            if (button == null) return;
            _button1 = (UserImageElement)button.Clone();
            _button1.ReloadImage(fileName);
            Elements.RemoveAll(x => x.Tag.Equals("Button1"));
            Elements.Add(_button1);
        }

        /// <summary>
        /// Поменять картинку 
        /// </summary>
        /// <param name="fileName"></param>
        public void ChangeButton2Image(string fileName)
        {
            // Same swap for Button2, likewise skipped while it is unlisted.
            var button = Elements.FirstOrDefault(x => x.Tag.Equals("Button2"));
            if (button == null) return;
            _button2 = (UserImageElement)button.Clone();
            _button2.ReloadImage(fileName);
            Elements.RemoveAll(x => x.Tag.Equals("Button2"));
            Elements.Add(_button2);
        }

        public void Reload()
        {
            // Refreshes the fields from clones of the listed children. Header, EscCaption and Esc
            // are always replaced and become null if absent. Button1's pieces are read when more
            // than one image button exists and Button2's when more than two; otherwise those
            // fields keep their earlier objects.
            var n = Elements.OfType<UserImageElement>().Count();

            _header = (LabelElement)Elements.FirstOrDefault(x => x.Tag.Equals("Header"))?.Clone();
            _escCaption = (LabelElement)Elements.FirstOrDefault(x => x.Tag.Equals("EscCaption"))?.Clone();
            _escButton = (UserImageElement)Elements.FirstOrDefault(x => x.Tag.Equals("Esc"))?.Clone();

            if (n <= 1) return;
            var caption1 = Elements.FirstOrDefault(x => x.Tag.Equals("Caption1"));
            if (caption1 != null) _caption1 = (LabelElement)caption1.Clone();
            var button1 = Elements.FirstOrDefault(x => x.Tag.Equals("Button1"));
            if (button1 != null) _button1 = (UserImageElement)button1.Clone();

            if (n <= 2) return;
            _caption2 = (LabelElement)Elements.FirstOrDefault(x => x.Tag.Equals("Caption2"))?.Clone();
            _button2 = (UserImageElement)Elements.FirstOrDefault(x => x.Tag.Equals("Button2"))?.Clone();
        }

        /// <summary>
        /// Пересчитать координаты заголовка
        /// </summary>
        public void RecalculateHeader()
        {
            // Returns without changes unless both Header and TopRect exist; the TopRect entry must
            // be a BorderlessBlackRectangle for the cast.
            var label = (LabelElement)Elements.FirstOrDefault(x => x.Tag.Equals("Header"));
            if (label == null) return;
            var toppRect = (BorderlessBlackRectangle)Elements.FirstOrDefault(x => x.Tag.Equals("TopRect"));
            if (toppRect == null) return;
            var font = label.Text;

            // Measures the text in Segoe UI at the label's size in pixels; the 10 by 10 bitmap
            // only supplies a Graphics to measure with.
            using (var f = new Font("Segoe UI", (float)label.FontSize, GraphicsUnit.Pixel))
            {
                using (var b = new Bitmap(10, 10))
                {
                    SizeF tSize;
                    using (var graph = Graphics.FromImage(b))
                    {
                        tSize = graph.MeasureString(font, f);
                    }

                    // Centres within the top band, clamping X to 0 when the text is wider: width
                    // 160 with text width 50 gives X = 80 - 25 = 55, and height 40 with text
                    // height 20 gives Y = 20 - 10 = 10.
                    var headerX = toppRect.Width / 2f - tSize.Width / 2;
                    if (headerX < 0) headerX = 0;

                    var y = Math.Round(toppRect.Height / 2.0) - Math.Round(tSize.Height / 2);
                    // Both the field and the listed header are moved, since they may be different
                    // objects.
                    _header.X = (int)headerX;
                    _header.Y = (int)y;
                    var header = Elements.FirstOrDefault(x => x.Tag.Equals("Header")) as LabelElement;
                    if (header == null) return;
                    header.X = _header.X;
                    header.Y = _header.Y;
                }
            }
        }

        public static string GetImagePath(string imgFileName)
        {
            // Null or empty gives an empty string; otherwise the name is placed under Library\BMP
            // in the folder of the executing assembly, so "ok.bmp" becomes that folder's
            // Library\BMP\ok.bmp.
            return string.IsNullOrEmpty(imgFileName)
                ? string.Empty
                : Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), @"Library\BMP", imgFileName);
        }

        public List<UserImageElement> GetButtons()
        {
            // Lists the image buttons that are present in the order Button1, Button2, Esc,
            // skipping any that are absent.
            var lst = new List<UserImageElement>();

            var b1 = Elements.FirstOrDefault(x => x.Tag.Equals("Button1"));
            if (b1 != null) lst.Add(b1 as UserImageElement);

            var b2 = Elements.FirstOrDefault(x => x.Tag.Equals("Button2"));
            if (b2 != null) lst.Add(b2 as UserImageElement);

            var b3 = Elements.FirstOrDefault(x => x.Tag.Equals("Esc"));
            if (b3 != null) lst.Add(b3 as UserImageElement);

            return lst;
        }

        protected const string Template = "%name%";

        /// <summary>
        /// True when any of the four texts contains %name%; hidden buttons are checked through
        /// their placeholder texts.
        /// </summary>
        public bool HasTemplateString =>
            TitleText.IndexOf(Template) != -1 ||
            Button1Text.IndexOf(Template) != -1 ||
            Button2Text.IndexOf(Template) != -1 ||
            EscText.IndexOf(Template) != -1;

        /// <summary>
        /// Заменяет шаблонное слово на переменную часть имени диалога
        /// </summary>
        public void ReplaceTemplate(string dynamicElementName)
        {
            // Replaces every occurrence in each text, so "Open %name%" with "Pump3" gives "Open
            // Pump3"; text for a hidden button is not written because its setter returns early.
            if (!HasTemplateString) return;
            
            TitleText = TitleText.Replace(Template, dynamicElementName);
            Button1Text = Button1Text.Replace(Template, dynamicElementName);
            Button2Text = Button2Text.Replace(Template, dynamicElementName);
            EscText = EscText.Replace(Template, dynamicElementName);
        }

        protected override void LoadPropertiesFrom(MnemoSchemeElement element)
        {
            // The base copy runs first, then Reload clones the children now in Elements. When the
            // source is a DialogElement, its fields replace those clones, including the unlisted
            // button and caption templates, so all of the source's fields must be non-null.
            base.LoadPropertiesFrom(element);
            Reload();

            var other = element as DialogElement;
            if (other == null) return;
            _header = (LabelElement)other._header.Clone();
            _escCaption = (LabelElement)other._escCaption.Clone();
            _caption1 = (LabelElement)other._caption1.Clone();
            _caption2 = (LabelElement)other._caption2.Clone();
            _escButton = (UserImageElement)other._escButton.Clone();
            _button1 = (UserImageElement)other._button1.Clone();
            _button2 = (UserImageElement)other._button2.Clone();
        }
    }
}
