/*
 * Builds a mnemonic-scheme view: a toolbox docked on the left beside an editor inside a
 * horizontally scrolling viewer. The editor is bound to the configuration's scheme elements when
 * the view initializes, and UpdateView refreshes it.
 */
using System.IO;
using System.Windows.Controls;
using Melrevio.MnemoArt.Views;

namespace Melrevio.CZGWpfPresentation.Views
{
    /// <summary>
    /// Представление мнемосхемы конфигурации: редактор мнемосхемы MnemoArt с панелью элементов,
    /// привязанный к элементам мнемосхемы конфигурации (CzgConfig2.MnemoSchemeElements).
    /// </summary>
    public class MnemoSchemeView : WpfView
    {
        protected readonly MnemoSchemeEditor Editor;
        protected readonly MnemoSchemeToolBox ToolBox;

        public MnemoSchemeView()
        {
            Editor = new MnemoSchemeEditor();
            ToolBox = new MnemoSchemeToolBox();
            Editor.MnemoSchemeToolBox = ToolBox;
            var panel = new DockPanel();
            // The toolbox is docked and added before the scroll viewer because a DockPanel's last
            // child fills the remaining space by default.
            DockPanel.SetDock(ToolBox, Dock.Left);
            panel.Children.Add(ToolBox);
            panel.Children.Add(new ScrollViewer
            {
                HorizontalScrollBarVisibility = ScrollBarVisibility.Auto,
                Content = Editor
            });
            Content = panel;
        }

        protected override void Initializing()
        {
            // The editor gets the configuration's element collection only here, during
            // initialization.
            Editor.MnemoSchemeElements = CzgConfig.MnemoSchemeElements;
        }

        public override void UpdateView()
        {
            // The editor is refreshed before the base view runs its own update.
            Editor.UpdateView();
            base.UpdateView();
        }

        /// <summary>
        /// Запись фона (статических элементов) страницы pageIndex в поток в формате BMP.
        /// </summary>
        public void SaveMnemoSchemeBackgroundAsBmp(Stream stream, int left, int top, int width, int height, int pageIndex)
        {
            Editor.SaveMnemoSchemeBackgroundAsBmp(stream, left, top, width, height, pageIndex);
        }
    }
}
