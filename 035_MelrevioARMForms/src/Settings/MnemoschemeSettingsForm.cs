/*
 * Lets the user rename the text labels of a terminal's mnemonic scheme and, on OK, writes the
 * labels back and regenerates one background bitmap file per scheme page. Assigning Term binds the
 * grid to a list of label wrappers built from the terminal's configuration, and UpdateConfig
 * rebuilds that list when the configuration changes. Edits stay in the wrappers until OK copies
 * them into the label elements. Rendering then draws each page's static elements into a
 * black-and-white BMP in the terminal directory.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Syrotec.AltFXtension;
using Melrevio.ARMLib;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.MnemoScheme;
using Melrevio.CZGLib.CZG2.MnemoScheme.Elements;
using System.Windows.Media.Imaging;
using Melrevio.Common;
using Melrevio.Common.Properties;
using static Melrevio.Common.Types;
using Melrevio.CZGLib.LZG2;
using Melrevio.MnemoArt.MnemoSchemeDrawing;

namespace Melrevio.ARMForms.Settings
{
    public partial class MnemoschemeSettingsForm : Form, ITerminalSupport
    {
        #region Paricats

        /// <summary>
        /// Holds an edited copy of one label's text, so grid edits reach the LabelElement only
        /// through SaveNewLabel; cancelling the dialog leaves the elements unchanged.
        /// </summary>
        class MnemoLabelInfo
        {
            #region Propepries

            private LabelElement labelElement
            {
                get; set;
            }

            private string newLabelName
            {
                get; set;
            }

            #endregion
            #region Propepries
            public string LabelName
            {
                get { return newLabelName; }
                set { newLabelName = value; }
            }
            #endregion
            #region Constructor

            /// <summary>
            /// A null element yields an empty name, and SaveNewLabel then does nothing.
            /// </summary>
            public MnemoLabelInfo(LabelElement LabelElement)
            {
                labelElement = LabelElement;
                newLabelName = labelElement != null ? labelElement.Text : string.Empty;
            }

            #endregion
            #region Methods

            public void SaveNewLabel()
            {
                if (labelElement != null)
                {
                    labelElement.Text = newLabelName;
                }
            }

            #endregion
        }

        #endregion


        #region ITerminalSupport Members

        private Terminal _terminal;

        public Terminal Term
        {
            get
            {
                return _terminal;
            }
            // Assigning the same terminal again does nothing; assigning null keeps the rows
            // already bound.
            set
            {
                if (_terminal == value)
                    return;
                _terminal = value;

                if (_terminal == null)
                    return;
                // The item type is set before InitializeConfig adds the wrappers to the binding
                // source.
                InitializeForm();
                InitializeConfig(_terminal.Config as CzgConfig2);
            }
        }

        #endregion
        #region Config Members

        /// <summary>
        /// Only newconfig is used; anything that is not a CzgConfig2 becomes null and leaves the
        /// rows as they are.
        /// </summary>
        public void UpdateConfig(Terminal terminal, CzgConfigBase newconfig)
        {
            InitializeConfig(newconfig as CzgConfig2);
        }

        #endregion
        #region Constructor

        public MnemoschemeSettingsForm()
            : base()
        {
            InitializeComponent();
        }

        #endregion


        #region Private methods
        #region binding
        private void InitializeConfig(CzgConfig2 config)
        {
            if (config == null)
                return;
            // Clearing first stops a repeated call from duplicating rows.
            bindingSource.Clear();
            // Keeps only label elements that are not LinkElement instances.
            foreach (LabelElement element in config.MnemoSchemeElements.Where(element => element is LabelElement && !(element is LinkElement)).Cast<LabelElement>())
            {
                bindingSource.Add(new MnemoLabelInfo(element));
            }
        }
        private void InitializeForm()
        {
            bindingSource.DataSource = typeof(MnemoLabelInfo);
        }
        #endregion
        #region save
        private void buttonOK_Click(object sender, EventArgs e)
        {
           // Labels are written back first, so any label drawn into the background uses the edited
           // text.
           SaveNewLabels();
           SaveMnemoSchemeBackground(Term.Config91);
        }
        private void SaveNewLabels()
        {
            bindingSource.OfType<MnemoLabelInfo>().Each(x => x.SaveNewLabel());
        }

        private void SaveMnemoSchemeBackground(CzgConfig2 config)
        {            
            foreach (var page in config.MnemoSchemeElements.Pages)
            {
                var index = page.Index;
                // Page 0 always maps to "Mnemo.bmp" and page 2 to "Mnemo2" plus
                // Features.BmpFileExtension. The lcd_disp subfolder is used only when it exists
                // and the configuration version is at least 4.4.0.0.
                var bmpFileName = Directory.Exists(Path.Combine(Term.FullTerminalDir, "lcd_disp")) && config.CzgVersion >= (Melrevio.CZGLib.CZG.Version.CZGVersion)"4.4.0.0"
                    ? Path.Combine(Term.FullTerminalDir, "lcd_disp", index == 0 ? "Mnemo.bmp" : "Mnemo" + index + Features.BmpFileExtension)                      
                    : Path.Combine(Term.FullTerminalDir, index == 0 ? "Mnemo.bmp" : "Mnemo" + index + Features.BmpFileExtension);

                // A page with no static elements still gets a file, holding a single zero byte.
                if (page.ContainsStaticElements())
                {
                    // Without an indication block the region defaults to left 0 and top 40, which
                    // gives width 240 - 0 = 240 and height 320 - 40 = 280.
                    var left = config.BlockList.IndicationBlock == null ? 0 : config.BlockList.IndicationBlock.LzgBlock.SchemeOffsetX;
                    var top = config.BlockList.IndicationBlock == null ? 40 : config.BlockList.IndicationBlock.LzgBlock.SchemeOffsetY;
                    var width = config.BlockList.IndicationBlock == null ? 240 - left : config.BlockList.IndicationBlock.LzgBlock.SchemeWidth;
                    var height = config.BlockList.IndicationBlock == null ? 320 - top : config.BlockList.IndicationBlock.LzgBlock.SchemeHeight;
                    using (var stream = new FileStream(bmpFileName, FileMode.Create, FileAccess.Write))
                    {
                        SaveMnemoSchemeBackgroundAsBmp(config, stream, left, top, width, height, index);
                    }
                    // Reopens the finished file and overwrites the two 4-byte header fields at
                    // offset 46 with zero.
                    using (var stream = new FileStream(bmpFileName, FileMode.Open, FileAccess.Write))
                    {
                        stream.Seek(46, SeekOrigin.Begin);
                        stream.Write(BitConverter.GetBytes(0), 0, 4);
                        stream.Write(BitConverter.GetBytes(0), 0, 4);
                    }
                }
                else
                {
                    using (var stream = new FileStream(bmpFileName, FileMode.Create, FileAccess.Write))
                    {
                        stream.WriteByte(0);
                    }
                }
            }
        }      

        /// <summary>
        /// Draws only the elements on pageIndex that MnemoSchemeElementList.ElementIsStatic
        /// accepts, cropped to the given region.
        /// </summary>
        public static void SaveMnemoSchemeBackgroundAsBmp(CzgConfig2 config, Stream stream, int left, int top, int width, int height, int pageIndex)
        {
            var elements = config.MnemoSchemeElements.Where(x => x.PageIndex == pageIndex).Where(MnemoSchemeElementList.ElementIsStatic);
            var bitmap = MnemoSchemeBmpPainter.GetSchemeBlackAndWhiteBitmap(elements, left, top, width, height);

            var encoder = new BmpBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(bitmap));
            // Under Wine the bitmap is written by Common.SaveBmp to the stream as a FileStream
            // instead of by the WPF encoder.
            if (Common.Common.IsWineSystem)
                Common.Common.SaveBmp(stream as FileStream, bitmap);
            else
                encoder.Save(stream);
        }
        #endregion

        #endregion
    }
}
