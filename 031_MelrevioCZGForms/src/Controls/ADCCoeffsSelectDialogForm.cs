/*
 * Reads an ADC parameter text file into one ADCChannel per bracketed section, then lets the user
 * pick a section by name from a list box. Parsing keeps only the first two values of each channel
 * line. Once the whole file is read, each section's values go either all to zero offsets or all to
 * coefficients. The constructor throws ARMException on a malformed line or a file with no
 * sections. ADCNumber and AdcChannel both read the list box selection, whose positions match the
 * order of _adcChannels.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Melrevio.Common;

namespace Melrevio.CZGForms.Controls
{
    /// <summary>
    /// Параметры каналов одного АЦП из файла: по два значения на выход датчика (грубый, точный канал).
    /// </summary>
    public class ADCChannel
    {
        public string Name { get; set; }

        public List<string> AdcChannelCoeffs { get; } = new List<string>();

        public List<string> AdcChannelZeroOffset { get; } = new List<string>();
    }

    /// <summary>
    /// Выбор АЦП из текстового файла параметров АЦП, который выгружает АРМ (коэффициенты или смещения нуля):
    /// разделы "[имя блока АЦП]", в разделе строка на канал "имя = грубый; точный; ..." (первая пара -
    /// первый диапазон). Файл целых значений - смещения нуля, иначе - коэффициенты.
    /// </summary>
    public class ADCCoeffsSelectDialogForm : Form
    {
        private readonly List<ADCChannel> _adcChannels = new List<ADCChannel>();
        private readonly ListBox _lstBxAdc;

        public ADCCoeffsSelectDialogForm(string fileName)
        {
            ADCChannel current = null;
            var values = new List<List<string>>();
            // Lines are trimmed before any check, so indentation and blank lines do not matter.
            foreach (string line in File.ReadAllLines(fileName, Encoding.UTF8).Select(l => l.Trim()).Where(l => l.Length > 0))
            {
                if (line[0] == '[' && line[line.Length - 1] == ']')
                {
                    _adcChannels.Add(current = new ADCChannel { Name = line.Substring(1, line.Length - 2) });
                    // values grows in step with _adcChannels, so values[i] belongs to section i
                    // and the last entry always belongs to current.
                    values.Add(new List<string>());
                    continue;
                }
                // With LastIndexOf, a channel name containing '=' stays in the name part. With no
                // '=', eq is -1 and the whole line is split, but the line is then rejected below.
                int eq = line.LastIndexOf('=');
                string[] tokens = line.Substring(eq + 1).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(t => t.Trim()).Where(t => t.Length > 0).ToArray();
                // Rejects value lines before any section, lines without '=', and lines with fewer
                // than two values.
                if (current == null || eq < 0 || tokens.Length < 2)
                    throw new ARMException(string.Format(CultureInfo.CurrentCulture, "Неверный формат файла параметров АЦП: {0}", line));
                // Only the first pair is kept: "K1 = 1.02; 0.98; 1.1; 0.9" adds 1.02 and 0.98.
                values[values.Count - 1].AddRange(tokens.Take(2));
            }
            if (_adcChannels.Count == 0)
                throw new ARMException("В файле нет параметров АЦП");
            for (int i = 0; i < _adcChannels.Count; i++)
            {
                // Decided per section: "12; -3" gives zero offsets, while "1.02; 0.98" gives
                // coefficients. A section without value lines passes All with no values and gets
                // an empty offset list.
                bool offsets = values[i].All(v => int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out _));
                (offsets ? _adcChannels[i].AdcChannelZeroOffset : _adcChannels[i].AdcChannelCoeffs).AddRange(values[i]);
            }

            _lstBxAdc = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
            _lstBxAdc.Items.AddRange(_adcChannels.Select(a => (object)a.Name).ToArray());
            // At least one item exists here, because an empty file has already thrown.
            _lstBxAdc.SelectedIndex = 0;
            // Setting DialogResult closes a form shown with ShowDialog, so a double-click works
            // like OK.
            _lstBxAdc.DoubleClick += (s, e) => { DialogResult = DialogResult.OK; };
            var btnOk = new Button { Text = "OK", DialogResult = DialogResult.OK };
            var btnCancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
            buttons.Controls.Add(btnCancel);
            buttons.Controls.Add(btnOk);
            Controls.Add(_lstBxAdc);
            Controls.Add(buttons);
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            Text = Path.GetFileName(fileName);
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            Width = 320;
            Height = 300;
        }

        /// <summary>
        /// Номер АЦП (раздела файла), выбранный при открытии; номер вне файла не меняет выбор.
        /// </summary>
        public int ADCNumber
        {
            get { return _lstBxAdc.SelectedIndex; }
            set { if (value >= 0 && value < _lstBxAdc.Items.Count) _lstBxAdc.SelectedIndex = value; }
        }

        /// <summary>
        /// Параметры выбранного АЦП.
        /// </summary>
        public ADCChannel AdcChannel => _lstBxAdc.SelectedIndex < 0 ? null : _adcChannels[_lstBxAdc.SelectedIndex];
    }
}
