/*
 * Checks that DataProviderContainer passes a message sent by one linked view to the other views of
 * its group, and to no one else. AttachOrLink builds the groups, and a view joins the group of a
 * view it shares. Each View test double raises its DataProviderHandler event to send and records
 * every message handed to ReceiveMessage. The container is static, so the single test runs in a
 * fixed order: link, send, check, link again, unlink, send, and it finally unlinks every view so
 * no group outlives the test.
 */
using System.Collections.Generic;
using ProjectDataProvider.Classes;
using ProjectDataProvider.Enums;
using ProjectDataProvider.Interfices;
using Xunit;

namespace Melrevio.Tests
{
    /// <summary>007 ProjectDataProvider: messages relayed between linked views of one project.</summary>
    public class DataProviderTests
    {
        /// <summary>
        /// Send only raises DataProviderHandler, so an unlinked or ungrouped view's message reaches
        /// nobody. Received keeps every delivery in arrival order, which the assertions count and
        /// compare by reference.
        /// </summary>
        private class View : IDataProvider
        {
            public readonly List<DataProviderMessage> Received = new List<DataProviderMessage>();
            public event DataProviderEventHandler DataProviderHandler;
            public void ReceiveMessage(DataProviderMessage message) => Received.Add(message);
            public void Send(DataProviderMessage message) => DataProviderHandler?.Invoke(this, message);
            /// <summary>
            /// Unlinking from the shared container is what stops this view from sending and
            /// receiving later in the test.
            /// </summary>
            public void Dispose() => DataProviderContainer.UnLink(this);
        }

        [Fact]
        public void A_message_from_one_view_reaches_the_other_views_of_its_group_only()
        {
            View tree = new View(), table = new View(), editor = new View(), other = new View(), lonely = new View();
            DataProviderContainer.AttachOrLink(tree, table);
            DataProviderContainer.AttachOrLink(table, editor, null); // shares table: joins that group
            DataProviderContainer.AttachOrLink(other);

            var message = new DataProviderMessage(MessageType.UpdateDataParameters, (int)Section.Chain, "chain 1", 5.0);
            tree.Send(message);

            // The sender never gets its own message back.
            Assert.Empty(tree.Received);
            Assert.Same(message, Assert.Single(table.Received));
            Assert.Same(message, Assert.Single(editor.Received));
            Assert.Empty(other.Received);
            lonely.Send(message); // not linked: nobody hears it
            Assert.Single(table.Received);

            DataProviderContainer.AttachOrLink(tree, table); // linking again must not deliver twice
            editor.Dispose(); // unlinked views stop sending and receiving
            editor.Send(new DataProviderMessage(MessageType.Command, (int)Commands.FillModel));
            table.Send(new DataProviderMessage(MessageType.RemoveElement, 3));
            // Table still holds only the first message and tree now holds the RemoveElement, so 1
            // + 1 = 2. A second copy from the repeated link, or any delivery of the editor's
            // command, would push this above 2.
            Assert.Equal(2, table.Received.Count + tree.Received.Count);
            Assert.Single(editor.Received);
            Assert.Equal(MessageType.RemoveElement, Assert.Single(tree.Received).Type);

            // Every view is unlinked so the static container keeps no groups from this test.
            tree.Dispose(); table.Dispose(); other.Dispose();
        }
    }
}
