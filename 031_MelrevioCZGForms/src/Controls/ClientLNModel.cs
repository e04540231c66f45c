/*
 * Wraps a ClientLN so its string fields can be edited through bindable properties. Each setter
 * writes through to the wrapped object and calls the snapshot delegate only when the value really
 * changes. IpAddress always reads as empty and ignores anything assigned to it.
 */
using IEC61850TreeModel.Classes.IEC61850Project;

namespace Melrevio.CZGForms.Controls
{
    public class ClientLNModel
    {
        private ClientLN _clientLn;

        /// <summary>
        /// Called after every change that is applied; the setters call it directly rather than
        /// through Snapshot, so it must be non-null whenever a different value is assigned.
        /// </summary>
        public SnapshotDelegate OnSnapshot;

        private void Snapshot()
        {
            OnSnapshot?.Invoke();
        }

        public string Name
        {
            get { return _clientLn.Name; }
            set
            {
                // Assigning the current value returns early, so setting the same name twice
                // records only one snapshot.
                if (_clientLn.Name == value) return;
                _clientLn.Name = value;
                OnSnapshot();
            }
        }

        public string IedName
        {
            get { return _clientLn.IedName; }
            set
            {
                if (_clientLn.IedName == value) return;
                _clientLn.IedName = value;
                OnSnapshot();
            }
        }

        public string ApRef
        {
            get { return _clientLn.ApRef; }
            set
            {
                if (_clientLn.ApRef == value) return;
                _clientLn.ApRef = value;
                OnSnapshot();
            }
        }

        public string LdInst
        {
            get { return _clientLn.LdInst; }
            set
            {
                if (_clientLn.LdInst == value) return;
                _clientLn.LdInst = value;
                OnSnapshot();
            }
        }

        public string Prefix
        {
            get { return _clientLn.Prefix; }
            set
            {
                if (_clientLn.Prefix == value) return;
                _clientLn.Prefix = value;
                OnSnapshot();
            }
        }

        public string LnClass
        {
            get { return _clientLn.LnClass; }
            set
            {
                if (_clientLn.LnClass == value) return;
                _clientLn.LnClass = value;
                OnSnapshot();
            }
        }

        public string LnInst
        {
            get { return _clientLn.LnInst; }
            set
            {
                if (_clientLn.LnInst == value) return;
                _clientLn.LnInst = value;
                OnSnapshot();
            }
        }

        public string Desc
        {
            get { return _clientLn.Desc; }
            set
            {
                if (_clientLn.Desc == value) return;
                _clientLn.Desc = value;
                OnSnapshot();
            }
        }

        /// <summary>
        /// Not backed by ClientLN: it always reads as an empty string, and writes are discarded
        /// without a snapshot.
        /// </summary>
        public string IpAddress
        {
            get { return string.Empty; }
            set { }
        }

        /// <summary>
        /// The wrapper keeps a reference to clientLn, so every write changes the caller's object
        /// directly.
        /// </summary>
        public ClientLNModel(ClientLN clientLn, SnapshotDelegate snapshotDelegate)
        {
            _clientLn = clientLn;
            OnSnapshot = snapshotDelegate;
        }
    }
}
