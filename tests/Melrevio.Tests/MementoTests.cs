/*
 * Tests check three kinds of memento use: snapshot-based undo and redo on an SCL container, accept
 * and decline on a configuration's IEC 61850 model, and the parameter check the model editor
 * relies on. The constructor writes a library file with only empty sections into a folder for this
 * test and installs it as the static IEDContainer.Library before any IED is built. Dispose removes
 * the folder. The library is static, so each test's constructor replaces the one the previous test
 * left.
 */
using System;
using System.IO;
using System.Linq;
using IEC61850TreeModel.Classes.IEC61850Project;
using Melrevio.CZGLib.IEC61850Model;
using Xunit;

namespace Melrevio.Tests
{
    /// <summary>
    /// 033 MementoMaster through the models that take it: 031's SCL library (undo/redo), a
    /// configuration's IEC 61850 model (accept/decline) and the model editor's parameter check.
    /// </summary>
    public class MementoTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so each test gets its own folder under a
        /// fresh Guid.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "MementoTests_" + Guid.NewGuid().ToString("N"));

        public MementoTests()
        {
            Directory.CreateDirectory(dir);
            var lib = Path.Combine(dir, "lib61850.xml");
            // The four sections exist but are empty, so the library has no types to offer.
            File.WriteAllText(lib, "<lib><enums /><daTypes /><doTypes /><lnTypes /></lib>");
            // This is static state shared by everything that uses IEDs. It is set here so it is in
            // place before the tests create their IEDs.
            IEDContainer.Library = new Lib61850(lib);
        }

        public void Dispose() => Directory.Delete(dir, true);

        [Fact]
        public void SclLibraryImportsAreUndoneAndRedone()
        {
            // as 031's SCLFileForm: each import moves its IEDs into the library and takes a snapshot
            var library = new SCLContainer("");
            var first = new IED("TERM1", true, true);
            var second = new IED("TERM2", true, true);
            library.DevContainer.AddElement(first);
            // A snapshot after each add makes each import one undo step. The container's states
            // are: empty, then TERM1, then TERM1 and TERM2.
            library.Snapshot("");
            library.DevContainer.AddElement(second);
            library.Snapshot("");

            // The first undo drops back to TERM1 only, and the second undo drops back to empty. No
            // earlier state exists, so CanUndo is false.
            library.UnDo();
            Assert.Same(first, library.DevContainer.IEDs.Single());
            library.UnDo();
            Assert.Empty(library.DevContainer.IEDs);
            Assert.False(library.CanUndo());

            library.ReDo();
            library.ReDo();
            // Two redos restore both IEDs, and the test expects them in insertion order.
            Assert.Equal(new[] { first, second }, library.DevContainer.IEDs);
            Assert.False(library.CanRedo());

            // removing an IED after an undo drops the redo branch
            library.UnDo();
            // After the undo only TERM1 is left. Removing it and taking a snapshot records a new
            // empty state, so the test expects the redo of TERM2 to be gone.
            first.Remove();
            library.Snapshot("");
            Assert.False(library.CanRedo());
            library.UnDo();
            Assert.Same(first, library.DevContainer.IEDs.Single());
        }

        [Fact]
        public void DeclinedChangesTakeTheConfigurationsIec61850ModelBackToTheAcceptedState()
        {
            var config = ReportsTests.CreateConfig();
            config.CreateIEDContainer();
            // AcceptChanges fixes the baseline that DeclineChanges later returns to, and it clears
            // IsChanged.
            config.AcceptChanges();
            Assert.False(config.IsChanged);

            var ied = config.IEDContainer.DevContainer.IEDs.Single();
            var server = ied.GetAllSubElements<Server>().Single();
            // ToList copies the logical devices now, so the comparison after the decline is made
            // against the state before "CTRL" was added.
            var lds = server.SubElements.OfType<LogicalDevice>().ToList();
            server.AddLD("CTRL");
            ied.Manufacturer = "Other";
            Assert.True(config.IsChanged);

            config.DeclineChanges();
            Assert.False(config.IsChanged);
            // The manufacturer is expected to return to the value the created configuration had.
            Assert.Equal("SYBENOR", ied.Manufacturer);
            // The added "CTRL" device is gone, and the original devices are back in the same
            // order.
            Assert.Equal(lds, server.SubElements.OfType<LogicalDevice>());
        }

        [Fact]
        public void ModelEditorFindsTheParameterWhoseRuleRefusesItsValue()
        {
            // as 031's CidModelEditorForm lists the parameters whose Verify() is not empty
            var ied = new IED("TERM1", true, true);
            // An empty string from Verify means the value is accepted. A freshly created IED has
            // no refused parameter.
            Assert.DoesNotContain(ied.Parameters, p => p.Verify() != "");
            // Zero is refused by this parameter's rule. Single proves it is the only parameter
            // that fails.
            ied.OriginalSclReleaseParam.Value = 0;
            Assert.Same(ied.OriginalSclReleaseParam, ied.Parameters.Single(p => p.Verify() != ""));
        }
    }
}
