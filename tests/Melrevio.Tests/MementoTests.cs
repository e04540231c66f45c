using System;
using System.Linq;
using MementoMaster.Classes;
using MementoMaster.Interfaces;
using Xunit;

namespace Melrevio.Tests
{
    /// <summary>033 MementoMaster: undo/redo of a project tree, accept/decline, parameter rules.</summary>
    public class MementoTests
    {
        /// <summary>A project root as 005's IEDContainer and SCLContainer build theirs.</summary>
        private class Project : Root
        {
            public readonly SubThingList<Bay> Bays = new SubThingList<Bay>();
            public readonly ThingList<Bay> Favourites = new ThingList<Bay>();

            public Project(string name) : base(name)
            {
                RegisterSubParticle(Bays);
                RegisterSubParticle(Favourites);
            }
        }

        private class Bay : Unit
        {
            public readonly Parameter<int> Number;
            public readonly Parameter<string> Title;

            public Bay(int number)
            {
                Number = CreateParameter(number);
                Title = CreateParameter("bay", (VerifyDelegate)((object v, out string m) =>
                {
                    m = ((string)v).Length > 8 ? "too long" : string.Empty;
                    return m.Length == 0;
                }));
            }
        }

        [Fact]
        public void Transactions_are_undone_and_redone()
        {
            var project = new Project("Substation");
            TransactionServer.SetRoot(project);
            project.Snapshot("open");

            Assert.True(TransactionServer.StartTransaction());
            project.Name = "Substation 2";
            var bay = new Bay(1);
            project.Bays.Add(bay);
            TransactionServer.Commit("add bay");

            TransactionServer.StartTransaction();
            bay.Number.Value = 7;
            TransactionServer.Commit("renumber");

            project.UnDo();
            Assert.Equal(1, bay.Number.Value);
            project.UnDo();
            Assert.Equal("Substation", project.Name);
            Assert.Empty(project.Bays);
            Assert.False(project.CanUndo());

            project.ReDo();
            project.ReDo();
            Assert.Equal("Substation 2", project.Name);
            Assert.Same(bay, project.Bays.Single());
            Assert.Equal(7, bay.Number.Value);
            Assert.False(project.CanRedo());
            Assert.Equal(3, project.Snapshots.Count);
            Assert.EndsWith(" - renumber", project.Snapshots[2]);

            // commit without a started transaction records nothing
            bay.Number.Value = 9;
            TransactionServer.Commit("lost");
            Assert.Equal(3, project.Snapshots.Count);
            // and reset brings back the current snapshot
            project.ResetChanges();
            Assert.Equal(7, bay.Number.Value);
            TransactionServer.SetRoot(null);
        }

        [Fact]
        public void A_new_snapshot_after_undo_drops_the_redo_branch()
        {
            var project = new Project("P");
            project.Snapshot("1");
            project.Name = "Q";
            project.Snapshot("2");
            project.UnDo();
            project.Name = "R";
            project.Snapshot("3");

            Assert.False(project.CanRedo());
            Assert.Equal(new[] { "1", "3" }, project.Snapshots.Select(s => s.Substring(s.LastIndexOf(' ') + 1)).ToArray());
            project.UnDo();
            Assert.Equal("P", project.Name);
        }

        [Fact]
        public void Plain_thing_lists_restore_membership_but_not_the_items_state()
        {
            var project = new Project("P");
            var bay = new Bay(1);
            project.Favourites.Add(bay);
            project.Snapshot();
            project.Favourites.Clear();
            bay.Number.Value = 5;
            project.Snapshot();

            project.UnDo();
            Assert.Same(bay, project.Favourites.Single());
            Assert.Equal(5, bay.Number.Value); // only a SubThingList keeps the items' own state
        }

        [Fact]
        public void Declined_changes_go_back_to_the_last_accepted_state()
        {
            var project = new Project("P");
            var bay = new Bay(1);
            project.Bays.Add(bay);
            project.AcceptChanges();
            Assert.False(project.IsChanged);

            bay.Title.Value = "Line 1";
            project.Bays.Add(new Bay(2));
            Assert.True(project.IsChanged);

            project.DeclineChanges();
            Assert.False(project.IsChanged);
            Assert.Same(bay, project.Bays.Single());
            Assert.Equal("bay", bay.Title.Value);
        }

        [Fact]
        public void Parameters_verify_values_guard_read_only_and_keep_groups()
        {
            var bay = new Bay(1);
            bay.Title.Value = "Very long title";
            Assert.Equal("too long", bay.Title.Verify());
            bay.Title.Value = "Short";
            Assert.Equal(string.Empty, bay.Title.Verify());

            bay.Number.ReadOnly = true;
            Assert.Throws<InvalidOperationException>(() => bay.Number.Value = 2);
            bay.Number.ReadOnly = false;

            bay.Number.ValuesCount = 2;
            bay.Number.SetValue(1, 20);
            bay.Number.ValuesCount = 4; // new groups copy the active value
            Assert.Equal(new[] { 1, 20, 1, 1 }, Enumerable.Range(0, 4).Select(bay.Number.GetValue).ToArray());
            Assert.Equal(1, bay.Number.GetValue(9)); // out of range reads group 0
            bay.Number.ValuesCount = 0; // ignored
            Assert.Equal(4, bay.Number.ValuesCount);
        }
    }
}
