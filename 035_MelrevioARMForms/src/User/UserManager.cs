using System.Collections.Generic;
using System.Data.OleDb;
using System.Linq;
using Melrevio.ARMLib.Data;

namespace Melrevio.ARMForms.User
{
    /// <summary>
    /// The user administration's data: the ARM layer's users, groups, right categories, rights and
    /// group accesses, read from the ARM database when the manager is made. Access changes are
    /// written back through UpdateAccessRights.
    /// </summary>
    public class UserManager
    {
        public UserManager(OleDbConnection connection)
        {
            Connection = connection;
            ARMUser = new UserRights(connection);
        }

        /// <summary> Open connection to the ARM database </summary>
        public OleDbConnection Connection { get; private set; }

        /// <summary> Users and rights of the ARM </summary>
        public UserRights ARMUser { get; private set; }

        /// <summary> Users and rights of a terminal; not read by the ARM (null) </summary>
        public UserRights TermUser { get; private set; }

        /// <summary> Writes the access flags of the records to the database. </summary>
        public void UpdateAccessRights(AccessRightsRecord[] accesses)
        {
            AccessRight.UpdateChanges(Connection, accesses);
        }
    }

    /// <summary> Users, user groups, right categories, rights and accesses of one layer </summary>
    public class UserRights
    {
        private readonly OleDbConnection _connection;

        public UserRights(OleDbConnection connection)
        {
            _connection = connection;
            UsersList = new UserList(connection, ListLayer.ARM, null);
            UserGroupsList = new UserGroupList(connection, ListLayer.ARM, null);
            RightGroupsList = RightGroup.GetRightGroups(connection, RightGroupFields.All).ToList();
            AccessRightsList = new AccessRightsList(AccessRight.GetAccessRights(connection, AccessRightFields.All));
            UpdateRightListFromDb();
        }

        public UserList UsersList { get; private set; }
        public UserGroupList UserGroupsList { get; private set; }
        public List<GroupRightsRecord> RightGroupsList { get; private set; }
        public RightList RightsList { get; private set; }
        public AccessRightsList AccessRightsList { get; private set; }

        /// <summary> Reads the rights again after one was added, changed or deleted. </summary>
        public void UpdateRightListFromDb()
        {
            RightsList = new RightList(Right.GetRights(_connection, RightFields.All));
        }
    }

    /// <summary> Rights by id </summary>
    public class RightList
    {
        private readonly List<RightsRecord> _rights;

        public RightList(IEnumerable<RightsRecord> rights)
        {
            _rights = rights.ToList();
        }

        /// <summary> The right with that id, or null </summary>
        public RightsRecord GetRightByID(int id)
        {
            return _rights.FirstOrDefault(right => right.Id == id);
        }
    }

    /// <summary> Access records of all user groups </summary>
    public class AccessRightsList
    {
        private readonly List<AccessRightsRecord> _accesses;

        public AccessRightsList(IEnumerable<AccessRightsRecord> accesses)
        {
            _accesses = accesses.ToList();
        }

        /// <summary> Adds a record written to the database after the list was read </summary>
        public void Add(AccessRightsRecord access)
        {
            _accesses.Add(access);
        }

        /// <summary> Accesses of a user group </summary>
        public AccessRightsRecord[] GetAccessRightsByGroupID(int userGroupId)
        {
            return _accesses.Where(access => access.UserGroupID == userGroupId).ToArray();
        }

        /// <summary> Accesses of a user group to the rights of one category </summary>
        public AccessRightsRecord[] GetAccessRightsByUserGroupIDForRightGroup(int userGroupId, int rightGroupId, RightList rights)
        {
            return _accesses.Where(access => access.UserGroupID == userGroupId &&
                                             rights.GetRightByID(access.RightID)?.RightGroupID == rightGroupId).ToArray();
        }
    }
}
