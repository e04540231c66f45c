using System;
using Melrevio.CZGWpfPresentation.Commands;
using Xunit;

namespace Melrevio.Tests
{
    /// <summary>
    /// Non-UI logic of the WPF libraries (010): the commands' CanExecute/Execute flow.
    /// </summary>
    public class WpfPresentationTests
    {
        [Fact]
        public void DelegateCommand_AsksCanExecuteEachTime_AndRunsExecute()
        {
            var allowed = false;
            var runs = 0;
            var command = new DelegateCommand(() => runs++, () => allowed);

            Assert.False(command.CanExecute(null));
            allowed = true;
            Assert.True(command.CanExecute(null));
            command.Execute(null);
            Assert.Equal(1, runs);
        }

        [Fact]
        public void DelegateCommand_WithoutCanExecute_IsAlwaysEnabled_AndRefusesNoAction()
        {
            Assert.True(new DelegateCommand(() => { }).CanExecute(null));
            Assert.Throws<ArgumentNullException>(() => new DelegateCommand(null));
        }

        [Fact]
        public void GenericDelegateCommand_TakesXamlStringParameterAsInt()
        {
            // A CommandParameter written in XAML arrives as a string.
            var added = -1;
            var command = new DelegateCommand<int>(type => added = type, type => type > 0);

            Assert.False(command.CanExecute("0"));
            Assert.True(command.CanExecute("2"));
            command.Execute("2");
            Assert.Equal(2, added);
            command.Execute(null);
            Assert.Equal(0, added);
        }

        [Fact]
        public void CheckBoxesTreeViewNode_ChildMixMakesParentPartial_AndParentCheckReachesAll()
        {
            // Built as the InGOOSE import tree: IED -> packet -> entries.
            var ied = new Melrevio.CZGWpfPresentation.ViewModels.CheckBoxesTreeViewNode { Text = "IED" };
            var packet = new Melrevio.CZGWpfPresentation.ViewModels.CheckBoxesTreeViewNode { Text = "GOOSE 1" };
            var a = new Melrevio.CZGWpfPresentation.ViewModels.CheckBoxesTreeViewNode { Text = "a" };
            var b = new Melrevio.CZGWpfPresentation.ViewModels.CheckBoxesTreeViewNode { Text = "b" };
            foreach (var entry in new[] { a, b })
            {
                entry.Parent.Add(packet);
                packet.Children.Add(entry);
            }
            packet.Parent.Add(ied);
            ied.Children.Add(packet);

            a.IsChecked = true;
            Assert.Null(packet.IsChecked);
            Assert.Null(ied.IsChecked);

            b.IsChecked = true;
            Assert.True(packet.IsChecked);
            Assert.True(ied.IsChecked);

            ied.IsChecked = false;
            Assert.False(a.IsChecked);
            Assert.False(b.IsChecked);
        }
    }
}
