/*
 * Reads and edits the access-control data on a terminal (users, groups, permissions, passwords)
 * through a command block in device memory. Each exchange writes a request to the memory block's
 * address, waits, reads the block back and parses the reply. A session is opened with AMC_ENTER,
 * whose reply session id is stamped into every later request, and closed with an exit command, so
 * each loader opens and closes its own session around its run of requests. Edits are queued as
 * DelayedAction entries and sent together inside one edit session by ExecuteDelayedAction.
 */
using Melrevio.Common;
using Cfg.Modbus;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG.Version;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Arm4.Model
{
    internal class AclBuffer
    {
        /// <summary>
        /// Session id placed in every request header. It is replaced by the id from each AMC_ENTER
        /// reply and reused until the next one.
        /// </summary>
        private List<byte> _sessionId = new List<byte> { 0, 0, 0, 0, 0, 0, 0, 0 };
        /// <summary>
        /// One shared block: every request is written to its address and every reply is read back
        /// into its Data, so each exchange overwrites the previous reply.
        /// </summary>
        private MemoryBlock _memoryBlock;

        public TermConnection TermConnection { get; }
        public View.T200 t200 { get; }

        /// <summary>
        /// The loaders only append to these lists and nothing in this class clears them, so loading
        /// twice on the same instance duplicates entries.
        /// </summary>
        public List<UserTerminal> Users = new List<UserTerminal>();
        public List<GroupTerminal> Groups = new List<GroupTerminal>();
        public List<PermissionTerminal> Permissions = new List<PermissionTerminal>();

        public int ActionListCount { get => _actionList.Count; }

        public bool HasSessionLimit { get; }

        public bool HasProtected { get; }

        public bool HasPasswordExpiration { get; }

        /// <summary>
        /// Queued edits, sent in insertion order by ExecuteDelayedAction and emptied after every
        /// attempt, whether it succeeds or fails.
        /// </summary>
        private List<DelayedAction> _actionList = new List<DelayedAction>();

        public AclBuffer(MemoryBlock memoryBlock, View.T200 t200)
        {
            _memoryBlock = memoryBlock;
            this.t200 = t200;
            CZGVersion currentVersion = (CZGVersion)t200.Connection.Description.CoreVersion;
            HasSessionLimit = HasPasswordExpiration = currentVersion >= (CZGVersion)"7.1.0.9"
                && currentVersion != (CZGVersion)"8.0.0.0" && currentVersion != (CZGVersion)"8.0.0.1";
            TermConnection = t200.Connection;
            // On protected connections AmcEnter sends its mode, and stored passwords are decrypted
            // with the terminal's unique key.
            HasProtected = t200.Connection.Description.ProtectLevel != ModbusProtectLevel.None;
        }

        private void AmcEnter(AmcEnterCommandMode mode)
        {
            // On protected connections the entry mode is sent as a single ushort parameter.
            // Otherwise AMC_ENTER carries no parameters.
            var resp = HasProtected ? SendRequest(AclCommand.AMC_ENTER, (ushort)mode) : SendRequest(AclCommand.AMC_ENTER);
            _sessionId = resp.SessId;
        }

        public void AmcClose(bool enableLog = false)
        {
            // Leaves the session and drops any uncommitted edits. Failures are swallowed and
            // logged only when enableLog is set, so this can run from finally blocks without
            // replacing the outcome of the caller.
            try { SendRequest(AclCommand.AMC_EXIT_DROP_CHANGES); }
            catch (Exception ex) { if (enableLog) Logging.Error(ex); }
        }

        private void LoadUsersWithoutGroup()
        {
            // Users are walked by index from 0 to count-1, reading each name and then its password
            // by index. A password that cannot be read leaves an empty string.
            short count = SendRequest(AclCommand.AMC_GET_COUNT_OF_USERS).GetUshortData();

            for (ushort index = 0; index < count; index++)
            {
                string name = SendRequest(AclCommand.AMC_GET_USER_BY_INDEX, index).GetStringData();
                LoadPasswordByUserIdOrIndex(index, out string password, false);
                Users.Add(CreateUserTerminal(name, password));
            }
        }

        private UserTerminal CreateUserTerminal(string userName, string userPassword)
        {
            UserTerminal user;
            // The session-limit feature costs one extra request per user, and password expiration
            // a second one. The expiration reply's first value becomes PasswordExpiration and its
            // second becomes PasswordExpirationLeft.
            if (HasSessionLimit)
            {
                var params1 = SendRequest(AclCommand.AMC_GET_ACTIVE_SESSIONS_LIMIT_OF_USER, userName);
                short sessionLimit = params1.GetUshortData();
                if (HasPasswordExpiration)
                {
                    var params2 = SendRequest(AclCommand.AMC_GET_TIME_ALIVE_PASSWORD_OF_USER_IN_DAYS, userName);
                    user = new UserTerminal(userName, userPassword, (ushort)sessionLimit, (ushort)params2.GetUshortData(), (ushort)params2.GetTwoParamUshortData());
                }
                else
                {
                    user = new UserTerminal(userName, userPassword, (ushort)sessionLimit);
                }
            }
            else
            {
                user = new UserTerminal(userName, userPassword);
            }
            return user;
        }

        private bool LoadPasswordByUserIdOrIndex(int id, out string password, bool isById = true)
        {
            password = string.Empty;
            var resp = isById ? SendRequest(AclCommand.AMC_GET_PASSWORD_BY_ID, id) : SendRequest(AclCommand.AMC_GET_PASSWORD_BY_INDEX, (ushort)id);
            // The password is the second reply parameter, cut at its first zero byte. A reply with
            // fewer than two parameters counts as no password.
            var ListOfBytes = resp.Params.Count > 1 ? resp.Params[1].TakeWhile(x => x != 0).ToList() : new List<byte>();
            // An empty value, or one starting with byte 16, returns false and leaves password
            // empty.
            if (ListOfBytes.Count == 0 || ListOfBytes.ToList()[0] == 16) return false;
            // Decryption with t200.UniqueKey applies only when both AclVersion and protection are
            // on, so GetUniqueKey must already have filled the key.
            password = t200.AclVersion && HasProtected ? TermPassword.GammaDecrypt(BitConv.GetString(ListOfBytes.ToArray()), t200.UniqueKey)
                : TermPassword.GetPassword(BitConv.GetString(ListOfBytes.ToArray()));
            return true;
        }

        /// <summary>
        /// Needs a session already opened by the caller. It appends every terminal permission to
        /// Permissions. Then, for each of the user's groups, it adds the permissions the terminal
        /// lists for that group, matched by name; names not found in Permissions are skipped.
        /// Errors are logged and not rethrown, so the caller still reports success.
        /// </summary>
        public void LoadRulesOfUser(UserTerminal user)
        {
            try
            {
                short countPermissions = SendRequest(AclCommand.AMC_GET_COUNT_OF_PERMISSIONS).GetUshortData();
                for (ushort i = 0; i < countPermissions; i++)
                {
                    string permissionName = SendRequest(AclCommand.AMC_GET_PERMISSION_BY_INDEX, i).GetStringData();
                    Permissions.Add(new PermissionTerminal(permissionName));
                }

                for (int i = 0; i < user.Groups.Count; i++)
                {
                    string groupName = user.Groups[i].Name;

                    short countPermissionsOfGroup = SendRequest(AclCommand.AMC_GET_COUNT_OF_PERMISSIONS_OF_GROUP, groupName).GetUshortData();
                    for (ushort j = 0; j < countPermissionsOfGroup; j++)
                    {
                        string permissionName = SendRequest(AclCommand.AMC_GET_PERMISSION_OF_GROUP_BY_INDEX, groupName, j).GetStringData();
                        PermissionTerminal permission = Permissions.FirstOrDefault(p => p.Name.Equals(permissionName));
                        if (permission != null)
                            user.Groups[i].Permissions.Add(permission);
                    }
                }
            }
            catch (Exception ex)
            {
                Logging.Error(Cfg.Properties.Resources.ErrorGettingListOfGroupsAndPermissionsFromUser, ex);
            }
        }

        /// <summary>
        /// Needs Users loaded first. Members are matched by name to existing Users entries, each
        /// match gets this group added, and unknown names are ignored.
        /// </summary>
        private void LoadUsersOfGroup(GroupTerminal group)
        {
            short countUsersOfGroup = SendRequest(AclCommand.AMC_GET_COUNT_OF_USERS_OF_GROUP, group.Name).GetUshortData();
            for (ushort j = 0; j < countUsersOfGroup; j++)
            {
                string userName = SendRequest(AclCommand.AMC_GET_USER_OF_GROUP_BY_INDEX, group.Name, j).GetStringData();
                UserTerminal user = Users.FirstOrDefault(u => u.Name.Equals(userName));
                if (user == null) { } else
                    user.Groups.Add(group);
            }
        }

        /// <summary>
        /// Opens a read session, loads every user, and returns false if userName is not among them.
        /// Otherwise it loads all groups with their members, then the permissions of that user's
        /// groups only. The finally block closes the session after success, early return or error.
        /// </summary>
        public bool LoadUsers(string userName)
        {
            try
            {
                AmcEnter(AmcEnterCommandMode.NotEditNotLog);

                LoadUsersWithoutGroup();

                var user = Users.FirstOrDefault(_user => _user.Name == userName); // current user
                if (user == null) return false;

                short countGroups = SendRequest(AclCommand.AMC_GET_COUNT_OF_GROUPS).GetUshortData();
                for (ushort i = 0; i < countGroups; i++)
                {
                    string groupName = SendRequest(AclCommand.AMC_GET_GROUP_BY_INDEX, i).GetStringData();
                    GroupTerminal group = new GroupTerminal(groupName);
                    Groups.Add(group);
                    LoadUsersOfGroup(group);
                }

                LoadRulesOfUser(user);
                return true;
            }
            catch (Exception ex)
            {
                Logging.Error(Cfg.Properties.Resources.ErrorGettingUserList, ex);
                return false;
            }
            finally
            {
                AmcClose();
            }
        }

        public bool Authorization(string userName, string pass, ModbusProtectLevel protectLevel, out UserTerminal userTerminal)
        {
            userTerminal = null;

            try
            {
                AmcEnter(AmcEnterCommandMode.NotEditNotLog);

                userTerminal = CreateUserTerminal(userName, pass);
                // When the protect level's numeric value is above 1, the user name is sent as an
                // empty string. The reply carries the user's index as a 4-byte int in parameter 1
                // and the count of permission parts as a 2-byte value in parameter 2.
                var permParams = SendRequest(AclCommand.AMC_GET_COUNT_PART_PERMISSIONS_OF_USER, (int)protectLevel > 1 ? String.Empty : userName);
                if (!permParams.IsSuccess())
                {
                    Logging.Error(Cfg.Properties.Resources.ErrorGettingUserPermission);
                    return false;
                }
                int userIndex = BitConverter.ToInt32(permParams.Params[1].ToArray(), 0);
                // Only when protection is None is the given password checked against the one
                // stored for that index. A missing or different password fails.
                if (protectLevel == ModbusProtectLevel.None && (!LoadPasswordByUserIdOrIndex(userIndex, out string passDevice) || !passDevice.Equals(pass)))
                {
                    Logging.Error(Cfg.Properties.Resources.ErrorAuthentication);
                    return false;
                }
                short permCount = BitConverter.ToInt16(permParams.Params[2].ToArray(), 0);
                // Each part is fetched by user index and part index. Its parameter 2, cut at the
                // first zero byte, is a comma-separated list added to the user's start
                // permissions.
                for (ushort i = 0; i < permCount; i++)
                {
                    var partPerm = SendRequest(AclCommand.AMC_GET_PART_PERMISSIONS_BY_INDEX, userIndex, i);
                    userTerminal.AddStartPermission(BitConv.GetString(partPerm.Params[2].TakeWhile(x => x != 0).ToArray()));
                }
                return true;
            }
            catch (Exception ex)
            {
                Logging.Error(Cfg.Properties.Resources.ErrorGettingUserPermission, ex);
                return false;
            }
            finally
            {
                AmcClose(true); 
            }
        }

        /// <summary>
        /// Runs in its own session. Only when the reply's first value is above zero is its second
        /// value read as days left. Example: with limitDayCount 7 and 3 days left, DayCount becomes
        /// 3 and ChangePassword is set; ForceChangePassword is set only at 0 days. Failures throw
        /// AclBufferException.
        /// </summary>
        public View.AuthorizationResult CheckWarningPasswordExpiration(View.AuthorizationResult authResult, string userName, int limitDayCount)
        {
            SendRequest(() =>
            {
                AclCommandParams result = SendRequest(AclCommand.AMC_GET_TIME_ALIVE_PASSWORD_OF_USER_IN_DAYS, userName);
                if (result.IsSuccess() && result.GetUshortData() > 0)
                {
                    short dayCount = result.GetTwoParamUshortData();
                    if (dayCount <= limitDayCount)
                    {
                        authResult.DayCount = dayCount;
                        authResult.ChangePassword = true;
                        authResult.ForceChangePassword = dayCount == 0;
                    }
                }
            });
            return authResult;
        }

        public void GetUniqueKey(string passwordHash)
        {
            SendRequest(() =>
            {
                // The key reply is decrypted with passwordHash and stored on t200, where password
                // loading later reads it. An empty result is reported to the user but does not
                // throw.
                t200.UniqueKey = TermPassword.GammaDecrypt(SendRequest(AclCommand.AMC_GET_KEY_FOR_PASSWORD).GetStringData(), passwordHash);
                if (string.IsNullOrEmpty(t200.UniqueKey))
                    Logging.InfoVisible(Cfg.Properties.Resources.ErrorWhenRequestingUniqueKey);
            });
        }

        public bool CheckObsoletesPassword(string userName, string password)
        {
            bool res = false;
            SendRequest(() =>
            {
                // Returns true only when the reply's first value is 1.
                res = SendRequest(AclCommand.AMC_CHECK_OBSOLETES_PASSWORD, userName, password).GetUshortData() == 1;
            });
            return res;
        }

        public bool CheckDuplicatePassword(string password)
        {
            bool res = false;
            SendRequest(() =>
            {
                short count = SendRequest(AclCommand.AMC_GET_COUNT_OF_USERS).GetUshortData();
                // With AclVersion the candidate is hashed before it is compared with each stored
                // password loaded by index.
                password = t200.AclVersion ? TermPassword.GetPasswordHash(password) : password;
                for (ushort index = 0; index < count; index++)
                {
                    LoadPasswordByUserIdOrIndex(index, out string _password, false);
                    if (_password.Equals(password))
                    {
                        // This return leaves only the lambda, which ends the scan at the first
                        // match. The wrapper still closes the session.
                        res = true; return;
                    }
                }
            });
            return res;
        }

        /// <summary>
        /// Wraps a run of requests in their own read session: it opens the session, runs request,
        /// and always closes with logging. Any failure, including one from AmcEnter, is rethrown as
        /// AclBufferException.
        /// </summary>
        private void SendRequest(Action request)
        {
            try
            {
                AmcEnter(AmcEnterCommandMode.NotEditNotLog);
                request();
            }
            catch (Exception ex)
            {
                throw new AclBufferException(Cfg.Properties.Resources.CommandExecutionError, ex);
            }
            finally
            {
                AmcClose(true);
            }
        }

        /// <summary>
        /// Opens a logging read session and loads the whole ACL: users with passwords, all
        /// permissions, then each group with its permissions and members. Permissions must be
        /// loaded before groups, because group permissions are matched by name against that list.
        /// On any error it logs and returns false, and the session is always closed.
        /// </summary>
        public bool LoadAll()
        {
            try
            {
                AmcEnter(AmcEnterCommandMode.NotEditHasLog);

                LoadUsersWithoutGroup();

                short countPermission = SendRequest(AclCommand.AMC_GET_COUNT_OF_PERMISSIONS).GetUshortData();
                for (ushort i = 0; i < countPermission; i++)
                {
                    string permissionName = SendRequest(AclCommand.AMC_GET_PERMISSION_BY_INDEX, i).GetStringData();
                    Permissions.Add(new PermissionTerminal(permissionName));
                }

                short countGroups = SendRequest(AclCommand.AMC_GET_COUNT_OF_GROUPS).GetUshortData();
                for (ushort i = 0; i < countGroups; i++)
                {
                    string groupName = SendRequest(AclCommand.AMC_GET_GROUP_BY_INDEX, i).GetStringData();
                    GroupTerminal group = new GroupTerminal(groupName);
                    Groups.Add(group);

                    short countPermissionsOfGroup = SendRequest(AclCommand.AMC_GET_COUNT_OF_PERMISSIONS_OF_GROUP, groupName).GetUshortData();
                    for (ushort j = 0; j < countPermissionsOfGroup; j++)
                    {
                        string permissionName = SendRequest(AclCommand.AMC_GET_PERMISSION_OF_GROUP_BY_INDEX, groupName, j).GetStringData();
                        PermissionTerminal permission = Permissions.FirstOrDefault(p => p.Name.Equals(permissionName));
                        if (permission != null)
                            group.Permissions.Add(permission);
                    }
                    LoadUsersOfGroup(group);
                }

                return true;
            }
            catch (Exception ex)
            {
                Logging.Error(Cfg.Properties.Resources.ErrorLoadingAllAclbufferData, ex);
                return false;
            }
            finally
            {
                AmcClose();
            }
        }

        /// <summary>
        /// These overloads build the typed parameter list in argument order, which is also the
        /// order on the wire.
        /// </summary>
        public AclCommandParams SendRequest(AclCommand command) => SendRequest(command, new List<ICmdParam>());

        public AclCommandParams SendRequest(AclCommand command, ushort ushortParam) =>
            SendRequest(command, new List<ICmdParam> { new UshortCmdParam(ushortParam) });

        public AclCommandParams SendRequest(AclCommand command, int intParam) =>
            SendRequest(command, new List<ICmdParam> { new IntCmdParam(intParam) });

        public AclCommandParams SendRequest(AclCommand command, string stringParam) =>
            SendRequest(command, new List<ICmdParam> { new StringCmdParam(stringParam) });

        public AclCommandParams SendRequest(AclCommand command, string stringParam, ushort ushortParam) =>
            SendRequest(command, new List<ICmdParam> { new StringCmdParam(stringParam), new UshortCmdParam(ushortParam) });

        public AclCommandParams SendRequest(AclCommand command, int intParam, ushort ushortParam) =>
            SendRequest(command, new List<ICmdParam> { new IntCmdParam(intParam), new UshortCmdParam(ushortParam) });

        public AclCommandParams SendRequest(AclCommand command, string stringParam1, string stringParam2) =>
            SendRequest(command, new List<ICmdParam> { new StringCmdParam(stringParam1), new StringCmdParam(stringParam2) });


        /// <summary>
        /// Request layout: 2-byte command, 8-byte session id, 2-byte parameter count, then each
        /// parameter's own bytes (a 2-byte size in 16-bit words followed by the data). With no
        /// parameters the request is 12 bytes.
        /// </summary>
        private AclCommandParams SendRequest(AclCommand command, List<ICmdParam> parameters)
        {
            List<byte> ListBytes = new List<byte>();

            ushort commandParamCount = (ushort)parameters.Count;

            ListBytes.AddRange(BitConverter.GetBytes((ushort)command));
            ListBytes.AddRange(_sessionId);
            ListBytes.AddRange(BitConverter.GetBytes(commandParamCount));

            foreach (ICmdParam param in parameters)
            {
                ListBytes.AddRange(param.GetBytes());
            }

            if (!TermConnection.WriteMemoryLaddr(_memoryBlock.Address, ListBytes.ToArray()))
                throw new InfoException(Cfg.Properties.Resources.ErrorWritingAclcommandCommand);

            // The reply is read from the same block 10 ms after the write, with no polling or
            // retry.
            Thread.Sleep(10);
            if (!TermConnection.ReadMemoryIntoBlock(_memoryBlock))
                throw new InfoException(Cfg.Properties.Resources.ErrorReadingAclcommandCommandResults);

            // Write, read and parse failures throw InfoException. The reply's success status is
            // not checked here, so callers that care call IsSuccess themselves.
            AclCommandParams pars = ParseData(_memoryBlock.Data.ToList());
            if (pars == null)
                throw new InfoException(Cfg.Properties.Resources.ErrorParsingAclcommandCommandResults);

            return pars;
        }

        private static AclCommandParams ParseData(List<byte> data)
        {
            // Replies shorter than the 12-byte header give null, which SendRequest turns into an
            // exception.
            if (data.Count < 12) return null;
            var i = 0;
            var flag = data.Skip(i).Take(2);
            var command = BitConverter.ToUInt16(flag.ToArray(), 0);
            i += 2;
            var sessId = data.Skip(i).Take(8).ToList();
            i += 8;
            var countParams = data.Skip(i).Take(2);
            var countOfParams = BitConverter.ToUInt16(countParams.ToArray(), 0);
            i += 2;
            try
            {
                var listParams = new List<List<byte>>();
                for (ushort j = 0; j < countOfParams; j++)
                {
                    var sizeOfParam = data.Skip(i).Take(2);
                    var size = BitConverter.ToUInt16(sizeOfParam.ToArray(), 0);
                    // Sizes count 16-bit words, so the byte length is twice the size: a size of 3
                    // takes the next 6 bytes. A parameter that runs past the end of data comes
                    // back shorter.
                    var length = (Int32)(size << 1);
                    i += 2;
                    var param = data.Skip(i).Take(length).ToList();
                    listParams.Add(param);
                    i += length;
                }
                // The reply's own session id is kept so that AmcEnter can adopt it.
                return new AclCommandParams(sessId, (AclCommand)command, countOfParams, listParams);
            }
            catch (ArgumentOutOfRangeException) { return null; }
        }


        public void AddDelayedAction(AclCommand command, string message) =>
            _actionList.Add(new DelayedAction(command, new List<ICmdParam>(), message));

        public void AddDelayedAction(AclCommand command, ushort ushortParam, string message) =>
            _actionList.Add(new DelayedAction(command, new List<ICmdParam> { new UshortCmdParam(ushortParam) }, message));

        public void AddDelayedAction(AclCommand command, string stringParam, string message) =>
            _actionList.Add(new DelayedAction(command, new List<ICmdParam> { new StringCmdParam(stringParam) }, message));

        public void AddDelayedAction(AclCommand command, string stringParam, ushort ushortParam, string message, object actionObject = null) =>
            _actionList.Add(new DelayedAction(command, new List<ICmdParam> { new StringCmdParam(stringParam), new UshortCmdParam(ushortParam) }, message, actionObject));

        public void AddDelayedAction(AclCommand command, string stringParam1, string stringParam2, string message, object actionObject = null) =>
            _actionList.Add(new DelayedAction(command, new List<ICmdParam> { new StringCmdParam(stringParam1), new StringCmdParam(stringParam2) }, message, actionObject));

        /// <summary>
        /// Removes every queued action that has this command and whose ActionObject equals
        /// actionObject. Iterating over a copy allows removal during the loop.
        /// </summary>
        public void RemoveDelayedAction(AclCommand command, object actionObject)
        {
            foreach (var action in _actionList.ToList())
            {
                if (action.Command == command && action.ActionObject.Equals(actionObject))
                    _actionList.Remove(action);
            }
        }

        /// <summary>
        /// Opens an edit session, sends the queued actions in order while collecting their
        /// messages, then commits with AMC_EXIT_APPLY_CHANGES. On a failed reply the session is
        /// closed without applying, actions is emptied and the method returns false. The queue is
        /// cleared either way, so failed edits are not retried.
        /// </summary>
        public bool ExecuteDelayedAction(out List<string> actions)
        {
            actions = new List<string>();
            try
            {
                AmcEnter(AmcEnterCommandMode.IsEditNotLog);
                foreach (DelayedAction action in _actionList)
                {
                    if (!SendRequest(action.Command, action.Parameters).IsSuccess())
                    {
                        AmcClose();
                        throw new InfoException(Cfg.Properties.Resources.ErrorSaving);
                    }
                    actions.Add(action.ActionMessage);
                }
                if (!SendRequest(AclCommand.AMC_EXIT_APPLY_CHANGES).IsSuccess())
                {
                    AmcClose();
                    throw new InfoException(Cfg.Properties.Resources.ErrorSaving);
                }
                return true;
            }
            catch { actions.Clear(); return false; }
            finally { _actionList.Clear(); }
        }
    }


    /// <summary>
    /// One queued ACL command with its parameters, the message reported once it is sent, and an
    /// optional object used to find it again for removal.
    /// </summary>
    internal class DelayedAction
    {
        public AclCommand Command { get; private set; }

        public List<ICmdParam> Parameters { get; private set; }

        public string ActionMessage { get; private set; }

        public object ActionObject { get; private set; }

        public DelayedAction(AclCommand command, List<ICmdParam> parameters, string message, object actionObject = null)
        {
            Command = command;
            Parameters = parameters;
            ActionMessage = message;
            ActionObject = actionObject;
        }
    }
}
