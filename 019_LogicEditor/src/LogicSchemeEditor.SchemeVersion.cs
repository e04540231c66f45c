using System.Linq;
using System.Windows.Forms;

namespace LogicEditor
{
    // The scheme version choice: the versions the editor offers for a new or opened scheme and
    // the dialog that sets one of them.
    public partial class LogicSchemeEditor
    {
        /// <summary>
        /// Версии схемы, для которых LogicSchemeCompilerFactory выбирает свой компилятор и
        /// инициализатор адресов; Version_0 (версия новой схемы) компилируют базовые.
        /// </summary>
        public static readonly LogicSchemeVersion[] SchemeVersions =
        {
            LogicSchemeVersion.Version_0, LogicSchemeVersion.Version_3, LogicSchemeVersion.Version_4,
            LogicSchemeVersion.Version_4_1, LogicSchemeVersion.Version_4_2, LogicSchemeVersion.Version_4_3,
            LogicSchemeVersion.Version_4_4, LogicSchemeVersion.Version_4_5, LogicSchemeVersion.Version_4_6,
            LogicSchemeVersion.Version_5_0,
        };

        /// <summary>
        /// Версия конфигурации схемы, когда конфигурации нет (автономный редактор): та, для
        /// которой программа показывает библиотеку элементов.
        /// </summary>
        public Melrevio.CZGLib.CZG.Version.CZGVersion ConfigVersion { get; set; }

        /// <summary>
        /// Спрашивает у пользователя версию логической схемы и задаёт её главной схеме.
        /// </summary>
        public void SelectSchemeVersionByAskingUser()
        {
            var mainScheme = LogicScheme as MainLogicScheme;
            if (mainScheme == null)
                return;
            using (var form = new Form { Text = Text, FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterParent, ClientSize = new System.Drawing.Size(260, 70), MinimizeBox = false, MaximizeBox = false })
            using (var versions = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Left = 10, Top = 10, Width = 240 })
            using (var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Left = 175, Top = 40 })
            {
                versions.Items.AddRange(SchemeVersions.Cast<object>().ToArray());
                versions.SelectedItem = mainScheme.LogicSchemeVersion;
                form.Controls.AddRange(new Control[] { versions, ok });
                form.AcceptButton = ok;
                if (form.ShowDialog(this) == DialogResult.OK && versions.SelectedItem != null)
                    mainScheme.LogicSchemeVersion = (LogicSchemeVersion)versions.SelectedItem;
            }
        }
    }
}
