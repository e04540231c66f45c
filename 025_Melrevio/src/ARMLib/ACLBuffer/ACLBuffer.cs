/*
 * Runs an access-control dialogue through one memory block. Each request is a frame of command
 * code, 8-byte session id and length-prefixed parameters, written into the block; once the write
 * completes, the whole block is read back and parsed as the reply. Writes and reads carry the
 * command code as their tag, and the read handler dispatches on that tag, so each reply can issue
 * the next request. Entering with load callbacks chains group names, then user names, then
 * passwords; GetGroupData chains a group's permissions, then its users. Callbacks and counters are
 * single fields, so only one chain runs at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.LZG.Memory;
using Melrevio.ARMLib.MemoryMap;
using NLog;
using Melrevio.Common;
using Melrevio.ARMLib.Terminals.TerminalE3;

namespace Melrevio.ARMLib.ACLBuffer
{
    /// <summary>
    /// Base type for request parameters; SendRequest writes payloads only for the ushort and string
    /// subclasses.
    /// </summary>
    public abstract class CmdParam
    {
        protected CmdParam() { }
    }

    public class StringCmdParam : CmdParam
    {
        public string Value { get; private set; }

        public StringCmdParam(string val)
        {
            Value = val;
        }
    }

    public class UshortCmdParam : CmdParam
    {
        public ushort Value { get; private set; }

        public UshortCmdParam(ushort val)
        {
            Value = val;
        }
    }

    /// <summary>
    /// Pairs a command with its parameters for ExecuteTransaction; the command is sent as its
    /// ushort value.
    /// </summary>
    public class Transaction
    {
        public Command Command;
        public List<CmdParam> Params;
    }

    public class ACLBuffer : ISubscriber, ISubscriberWrite
    {
        private readonly Logger Log = LogManager.GetLogger("Melrevio.ACL");

        private readonly Terminal terminal;
        private readonly LZGMemoryBlock aclBuffer;

        /// <summary>
        /// Session id sent in every request; it starts as 8 zero bytes and is replaced by the id
        /// parsed from the reply to command 0.
        /// </summary>
        private List<byte> _sessionId = new List<byte>(8);

        /// <summary>
        /// Results of the current loading chain; each list is cleared when its count reply arrives
        /// and then filled one index at a time.
        /// </summary>
        private readonly List<string> _groupNames = new List<string>();
        private readonly List<string> _userNames = new List<string>();
        private readonly List<string> _userPasswords = new List<string>();

        /// <summary>
        /// Exposes the live password list, which is refilled during the password pass and emptied
        /// when the terminal reports no password data.
        /// </summary>
        public List<string> Passwords { get { return _userPasswords; } }
        private readonly List<string> _permissionNames = new List<string>();

        /// <summary>
        /// Count reported by the terminal and the index of the next element to request; a chain
        /// stops requesting when the index reaches the count.
        /// </summary>
        private int _groupsCount;
        private ushort _currentReadingGroupIdx;

        private int _usersCount;
        private ushort _currentReadingUserIdx;
        /// <summary>
        /// The password index runs apart from the user index and is set back to 0 when the password
        /// pass ends.
        /// </summary>
        private ushort _currentReadingPasswordIdx;

        /// <summary>
        /// Group name resent with every request of the GetGroupData chain, for both permissions and
        /// group users.
        /// </summary>
        private string _groupNameOfRequestingData = string.Empty;

        private int _permissionsCount;
        private ushort _currentReadingPermissionIdx;

        /// <summary>
        /// Completion callbacks start as no-ops, so a reply that arrives before a caller set them
        /// does not throw; each public entry point replaces the ones it needs.
        /// </summary>
        private Action<List<string>> groupsLoadComplete = names => { };
        private Action<List<string>> usersLoadComplete = names => { };
        private Action<List<string>> permissionsLoadComplete = names => { };
        private Action<bool> enterComplete = ok => { };
        private Action<bool> requestComplete = ok=>{};

        /// <summary>
        /// Invoked with the command of a failed write or read; no completion callback runs after a
        /// failure, so the chain stops there.
        /// </summary>
        public Action<Command> writeError = cmd=> { };
        public Action<Command> readError = cmd => { };

        /// <summary>
        /// Chooses what the reply to command 0 does next: true goes on to load groups and users,
        /// false ends after enterComplete.
        /// </summary>
        private bool loadDataOnEnter = false;

        public ACLBuffer(Terminal term)
        {
            terminal = term;
            aclBuffer = terminal.MemMapManager[MemMapRegisterType.ACLBuffer];
            // Fills the session id with zero bytes up to its capacity of 8, so requests sent
            // before a session exists still carry an 8-byte session field.
            _sessionId.Capacity.Times(()=>_sessionId.Add(0));
        }

        /// <summary>
        /// Builds the request frame and queues it for writing, tagged with the command code so the
        /// write handler and the following read handler know which reply is expected. Frame:
        /// command code (2 bytes), session id (8 bytes), parameter count (2 bytes), then for each
        /// parameter a length in 16-bit words followed by the payload, all integers in BitConverter
        /// byte order.
        /// </summary>
        private void SendRequest(ushort commandCode, List<CmdParam> parameters)
        {
            var bytesList = new List<byte>();

            var cnt = (ushort)parameters.Count;
            bytesList.AddRange(BitConverter.GetBytes(commandCode));
            bytesList.AddRange(_sessionId);
            bytesList.AddRange(BitConverter.GetBytes(cnt));
            foreach (var param in parameters)
            {
                // A ushort parameter is always one word long: length 1, then the value.
                var pusshort = param as UshortCmdParam;
                if (pusshort != null)
                {
                    bytesList.AddRange(BitConverter.GetBytes((ushort)1));
                    bytesList.AddRange(BitConverter.GetBytes(pusshort.Value));
                    continue;
                }
                var pstr = param as StringCmdParam;
                if (pstr != null)
                {
                    // Strings use the terminal's encoding and are null-terminated and padded to an
                    // even byte count so the length can be given in words; a two-byte name becomes
                    // 2 + 1 terminator + 1 pad = 4 bytes, length 2.
                    var list = terminal.Encoding.GetBytes(pstr.Value).ToList();
                    list.Add(0);
                    if (list.Count%2 > 0)
                        list.Add(0);
                    var length = list.Count/2;
                    bytesList.AddRange(BitConverter.GetBytes((ushort) length));
                    bytesList.AddRange(list);
                }
            }

            // Every part of the frame has an even byte count, so halving the total gives the exact
            // word count for the write.
            var ask = new MemWriterInfo(aclBuffer.Address, bytesList.Count / 2, bytesList);
            terminal.MemoryWriter.Add(ask, this, commandCode);
        }

        /// <summary>
        /// Opens a session and then loads groups and users: the reply to command 0 requests group
        /// names (6), and after the last group the chain moves to user names (14) and then
        /// passwords (32). enterComplete is not set here and keeps whatever it last held.
        /// </summary>
        public void Enter(Action<List<string>> groupsLoadedCallback, 
                          Action<List<string>> usersLoadedCallback)
        {
            loadDataOnEnter = true;
            groupsLoadComplete = groupsLoadedCallback;
            usersLoadComplete = usersLoadedCallback;
            SendRequest(0, new List<CmdParam>());
        }
        
        /// <summary>
        /// Opens a session only; the reply to command 0 passes true to the callback when the result
        /// word equals 1.
        /// </summary>
        public void Enter(Action<bool> enteredCallback)
        {
            loadDataOnEnter = false;
            enterComplete = enteredCallback;
            SendRequest(0, new List<CmdParam>());
        }

        /// <summary>
        /// Sends command 1 with no parameters; its reply is read back but calls no callback.
        /// </summary>
        public void Apply()
        {
            SendRequest(1, new List<CmdParam>());
        }

        /// <summary>
        /// Sends command 2 with no parameters; as with Apply, the reply calls no callback.
        /// </summary>
        public void Drop()
        {
            SendRequest(2, new List<CmdParam>());
        }

        /// <summary>
        /// Loads a group's permissions and then its users: command 23 returns the permission count,
        /// 24 reads each permission, then 30 returns the user count and 31 reads each user. The
        /// group name is kept in a field because every step resends it.
        /// </summary>
        public void GetGroupData(string groupName,
                                 Action<List<string>> permissionsLoadedCallback,
                                 Action<List<string>> usersLoadedCallBack)
        {
            permissionsLoadComplete = permissionsLoadedCallback;
            usersLoadComplete = usersLoadedCallBack;

            _groupNameOfRequestingData = groupName;
            var parameters = new List<CmdParam> { new StringCmdParam(_groupNameOfRequestingData) };
            SendRequest(23, parameters);
        }

        /// <summary>
        /// Sends any command with the caller's parameters; the callback receives result == 1 only
        /// for the command codes the read handler maps to requestComplete, and is not called for
        /// other codes.
        /// </summary>
        public void ExecuteTransaction(Transaction transaction, Action<bool> transactionCompleteCallBack)
        {
            requestComplete = transactionCompleteCallBack;
            SendRequest((ushort)transaction.Command,transaction.Params);
        }
        
        /// <summary>
        /// After the request is written, reads the whole block back with the same tag, so the read
        /// handler dispatches on the command that was sent rather than on the parsed command field.
        /// </summary>
        void ISubscriberWrite.Handle(List<byte> data, MemWriterInfo memwriterinfo, int clientid)
        {
            Log.Info("WRITE. Command: {0}", (Command)clientid);
            var ask = new MemReaderInfo(aclBuffer.Address, aclBuffer.Size);
            terminal.MemoryReader.Add(ask, this, clientid);
        }

        void ISubscriberWrite.HandleError(List<byte> data, MemWriterInfo memwriterinfo, int clientid)
        {
            Log.Error("WRITE ERROR! Command: {0}", (Command)clientid);
            if (writeError != null)
                writeError((Command)clientid);
        }

        /// <summary>
        /// Dispatches on the tag, which is the command code that was sent. Count replies reset the
        /// matching list and index, then either complete at once on zero or request element 0;
        /// element replies append one name, advance the index, and request the next element or move
        /// on to the next stage.
        /// </summary>
        void ISubscriber.Handle(List<byte> data, MemReaderInfo memreaderinfo, int clientid)
        {
            var command = ParseHandledData(data);

            // An unparseable reply is only logged; no callback runs, so a waiting chain stops.
            if (command == null)
            {
                Log.Error("ERROR in parsing data!");
                return;
            }

            // The first reply parameter is the result word; 1 means success for every command that
            // reports one.
            var result = BitConverter.ToInt16(command.Params[0].ToArray(), 0);
            Log.Error("READ. Command: {0}. Result: {1}", command.Command, result);
            switch (clientid)
            {
                case 0:
                    // Adopts the session id from the reply so all following requests carry it.
                    _sessionId = command.SessId;
                    enterComplete(result == 1);
                    if (loadDataOnEnter)
                    {
                        SendRequest(6, new List<CmdParam>());
                    }
                    
                    break;
                case 1://apply
                    break;
                case 2://drop
                    break;
                case 6://GroupNames
                    _groupNames.Clear();
                    _currentReadingGroupIdx = 0;
                    // The count is the second parameter read as a 16-bit value; a reply without it
                    // counts as 0 groups.
                    _groupsCount = command.Params.Count > 1 ? BitConverter.ToInt16(command.Params[1].ToArray(), 0) : 0;
                    // With no groups the groups callback gets an empty list and loading goes
                    // straight on to user names.
                    if (_groupsCount == 0)
                    {
                        groupsLoadComplete(_groupNames);
                        SendRequest(14, new List<CmdParam>());
                    }
                    else
                    {
                        var parameters = new List<CmdParam> { new UshortCmdParam(_currentReadingGroupIdx) };
                        SendRequest(7, parameters);
                    }

                    break;
                case 7://GroupName
                    // A name is the second parameter up to its first zero byte, which drops the
                    // terminator and anything after it; a missing parameter gives an empty name.
                    var bytes = command.Params.Count > 1
                                    ? command.Params[1].TakeWhile(x => x != 0)
                                    : new List<byte>();
                    var name = terminal.Encoding.GetString(bytes.ToArray());
                    _groupNames.Add(name);
                    _currentReadingGroupIdx++;
                    // With 3 groups, requests for indexes 0, 1 and 2 follow each other; after the
                    // third name the index is 3, so the callback fires and command 14 starts the
                    // users.
                    if (_currentReadingGroupIdx < _groupsCount)
                    {
                        var parameters = new List<CmdParam> { new UshortCmdParam(_currentReadingGroupIdx) };
                        SendRequest(7, parameters);
                    }
                    else
                    {
                        groupsLoadComplete(_groupNames);
                        SendRequest(14, new List<CmdParam>());
                    }
                    break;
                case 14://UsersNames
                    _userNames.Clear();
                    _userPasswords.Clear();
                    // User and password indexes both restart at 0 because this reply begins the
                    // user and password pass.
                    _currentReadingUserIdx = _currentReadingPasswordIdx = 0;
                    _usersCount = command.Params.Count > 1 ? BitConverter.ToInt16(command.Params[1].ToArray(), 0) : 0;
                    // With no users the pass ends here and no passwords are requested.
                    if (_usersCount == 0)
                    {
                        usersLoadComplete(_userNames);
                    }
                    else
                    {
                        var parameters = new List<CmdParam>{ new UshortCmdParam(_currentReadingUserIdx)};
                        SendRequest(15,parameters);
                    }
                    break;
                case 15://UserName

                    bytes = command.Params.Count > 1
                                    ? command.Params[1].TakeWhile(x => x != 0)
                                    : new List<byte>();
                    name = terminal.Encoding.GetString(bytes.ToArray());
                    _userNames.Add(name);
                    _currentReadingUserIdx++;
                    if (_currentReadingUserIdx < _usersCount)
                    {
                        var parameters = new List<CmdParam> { new UshortCmdParam(_currentReadingUserIdx) };
                        SendRequest(15, parameters);
                    }
                    else
                    {//теперь пароли запросим
                        // All names are in; passwords are requested from index 0 with command 32,
                        // one per user.
                        var p = new List<CmdParam> { new UshortCmdParam(_currentReadingPasswordIdx) };
                        SendRequest(32, p);
                    }

                    break;
                case 32://Password
                    bytes = command.Params.Count > 1
                                    ? command.Params[1].TakeWhile(x => x != 0)
                                    : new List<byte>();
                    // An empty reply, or one whose first byte is 16, ends the pass at once with an
                    // empty password list, and the users callback still receives all names.
                    if (bytes.Count() == 0 || bytes.ToList()[0] == 16)
                    {//данных о паролях нет, так что их никто не задал. пользователь без пароля
                        _currentReadingPasswordIdx = 0;
                        _userPasswords.Clear();
                        usersLoadComplete(_userNames);
                        break;
                    }
                    var password = Arm4.Model.TermPassword.GetPassword(terminal.Encoding.GetString(bytes.ToArray()).ToString());
                    _userPasswords.Add(password);
                    _currentReadingPasswordIdx++;
                    // Passwords are requested until one per user has been read; the users callback
                    // then receives the name list, while the passwords stay reachable through
                    // Passwords.
                    if (_currentReadingPasswordIdx < _usersCount)
                    {
                        var p = new List<CmdParam> { new UshortCmdParam(_currentReadingPasswordIdx) };
                        SendRequest(32, p);
                    }
                    else
                    {
                        _currentReadingPasswordIdx = 0;
                        usersLoadComplete(_userNames);
                    }
                    break;
                // Single-step commands report to the transaction callback only whether the result
                // word is 1.
                case 9://SetActivation
                case 10://GroupCreate
                case 11://GroupDelete
                case 12://GroupRename
                case 13://GroupActivationStateSet
                case 16://UserCreate
                case 17://UserDelete
                case 19://UserRename
                case 20://UserActivationStateSet
                case 21://UserAddToGroup
                case 22://UserRemoveFromGroup
                    requestComplete(result == 1);
                    break;
                case 23://GetPermissionsAmount
                    _permissionNames.Clear();
                    _currentReadingPermissionIdx = 0;
                    // With no permissions the permissions callback gets an empty list and the
                    // chain continues with the group's users (30).
                    _permissionsCount = command.Params.Count > 1 ? BitConverter.ToInt16(command.Params[1].ToArray(), 0) : 0;
                    if (_permissionsCount == 0)
                    {
                        permissionsLoadComplete(_permissionNames);
                        var parameters1 = new List<CmdParam> { new StringCmdParam(_groupNameOfRequestingData) };
                        SendRequest(30, parameters1);
                    }
                    else
                    {
                        // Permission requests carry the group name first and the index second.
                        var parameters = new List<CmdParam> { new StringCmdParam(_groupNameOfRequestingData), new UshortCmdParam(_currentReadingPermissionIdx) };
                        SendRequest(24, parameters);
                    }
                    break;
                case 24://GetPermission
                    bytes = command.Params.Count > 1
                                    ? command.Params[1].TakeWhile(x => x != 0)
                                    : new List<byte>();
                    name = terminal.Encoding.GetString(bytes.ToArray());
                    _permissionNames.Add(name);
                    _currentReadingPermissionIdx++;
                    if (_currentReadingPermissionIdx < _permissionsCount)
                    {
                        var parameters = new List<CmdParam> { new StringCmdParam(_groupNameOfRequestingData), new UshortCmdParam(_currentReadingPermissionIdx) };
                        SendRequest(24, parameters);
                    }
                    else
                    {
                        permissionsLoadComplete(_permissionNames);
                        var parameters = new List<CmdParam> { new StringCmdParam(_groupNameOfRequestingData) };
                        SendRequest(30, parameters);
                    }
                    break;
                case 30://GetGroupUsersNames
                    // Only the name list is reset here; passwords from an earlier user load are
                    // kept.
                    _userNames.Clear();
                    _currentReadingUserIdx = 0;
                    _usersCount = command.Params.Count > 1 ? BitConverter.ToInt16(command.Params[1].ToArray(), 0) : 0;
                    if (_usersCount == 0)
                    {
                        usersLoadComplete(_userNames);
                    }
                    else
                    {
                        var parameters = new List<CmdParam>{new StringCmdParam(_groupNameOfRequestingData), new UshortCmdParam(_currentReadingUserIdx)};
                        SendRequest(31, parameters);
                    }
                    break;
                case 31://GetGroupUsersName
                    bytes = command.Params.Count > 1
                                    ? command.Params[1].TakeWhile(x => x != 0)
                                    : new List<byte>();
                    name = terminal.Encoding.GetString(bytes.ToArray());
                    _userNames.Add(name);
                    _currentReadingUserIdx++;
                    if (_currentReadingUserIdx < _usersCount)
                    {
                        var parameters = new List<CmdParam> { new StringCmdParam(_groupNameOfRequestingData), new UshortCmdParam(_currentReadingUserIdx) };
                        SendRequest(31, parameters);
                    }
                    else
                    {
                        usersLoadComplete(_userNames);
                    }
                    break;
                // Tags without a case are ignored and call no callback.
                default:
                    break;
            }
        }

        /// <summary>
        /// A failed read reports the tag through readError; the chain stops because no further
        /// request is sent.
        /// </summary>
        void ISubscriber.HandleError(List<byte> data, MemReaderInfo memreaderinfo, int clientid)
        {
            Log.Error("READ ERROR! Command: {0}.", (Command)clientid);
            if (readError != null)
                readError((Command)clientid);
        }

        /// <summary>
        /// Parses a reply: 4-byte address, 2-byte command, 8-byte session id, 2-byte parameter
        /// count, then for each parameter a length in 16-bit words and that many words of data.
        /// Returns null when the data is shorter than the 16-byte header.
        /// </summary>
        private static ACLcommandParams ParseHandledData(List<byte> data)
        {
            if (data.Count < 16)
                return null;
            var offset = 0;

            var adress = data.Take(4).ToList();
            var adr = BitConverter.ToUInt32(adress.ToArray(), 0);
            offset += 4;

            var commandnum = data.Skip(offset).Take(2).ToList();
            var cmd = BitConverter.ToUInt16(commandnum.ToArray(), 0);
            offset += 2;

            var sessId = data.Skip(offset).Take(8).ToList();
            offset += 8;

            var paramsCnt = data.Skip(offset).Take(2).ToList();
            var parCnt = BitConverter.ToUInt16(paramsCnt.ToArray(), 0);
            offset += 2;

            // If the data ends where a parameter length is expected, converting the empty slice
            // throws ArgumentOutOfRangeException and the reply is treated as unparseable.
            try
            {
                var parameters = new List<List<byte>>();

                for (var i = 0; i < parCnt; i++)
                {
                
                    // A length of 1 is shifted to 2 bytes, so a reply with one ushort parameter is
                    // 16 + 2 + 2 = 20 bytes long.
                    var plen = data.Skip(offset).Take(2).ToList();
                    var parlen = BitConverter.ToUInt16(plen.ToArray(), 0);
                    var bytlen = parlen << 1;
                    offset += 2;
                
                    // Take stops at the end of the data, so a truncated payload yields a shorter
                    // parameter rather than an exception.
                    var par = data.Skip(offset).Take(bytlen).ToList();
                    parameters.Add(par);
                    offset += bytlen;
                }

                var res = new ACLcommandParams(adr, sessId, (Command) cmd, parCnt, parameters);
                return res;
            }
            catch (ArgumentOutOfRangeException)
            {
                 return null;
            }
        }
    }

    /// <summary>
    /// Parsed reply; Params holds the raw bytes of each parameter, with the result word first for
    /// the commands handled above.
    /// </summary>
    class ACLcommandParams
    {
        public uint Adress { get; private set; }
        public Command Command { get; private set; }
        public List<byte> SessId { get; private set; }
        public ushort ParamsCount { get; private set; }
        public List<List<byte>> Params { get; private set; }

        public ACLcommandParams(uint adress, List<byte> sessId, Command command, ushort paramsCount, List<List<byte>> parameters)
        {
            Adress = adress;
            SessId = sessId;
            Command = command;
            ParamsCount = paramsCount;
            Params = parameters;
        }
    }
}
