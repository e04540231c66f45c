namespace Arm4.Model
{
    /// <summary>
    /// Access-control command codes sent to the terminal. Numbers follow the device protocol and
    /// are not contiguous, since 8 and 18 are absent, so never renumber them.
    /// </summary>
    public enum AclCommand
    {
        /// <summary>
        /// Opens an access-control session. The mode is given by AmcEnterCommandMode.
        /// </summary>
        AMC_ENTER = 0, // Command MEK
        /// <summary>
        /// Ends the session and applies the changes made during it.
        /// </summary>
        AMC_EXIT_APPLY_CHANGES = 1, // Command MEK
        /// <summary>
        /// Ends the session and discards the changes made during it.
        /// </summary>
        AMC_EXIT_DROP_CHANGES = 2, // Command MEK
        AMC_NOP = 3, // Command MEK
        AMC_GET_COUNT_OF_PERMISSIONS = 4, // Command MEK
        AMC_GET_PERMISSION_BY_INDEX = 5, // Command MEK
        AMC_GET_COUNT_OF_GROUPS = 6, // Command MEK
        AMC_GET_GROUP_BY_INDEX = 7, // Command MEK
        AMC_CREATE_GROUP = 9, // Command MEK
        AMC_DELETE_GROUP = 10, // Command MEK
        AMC_RENAME_GROUP = 11, // Command MEK
        AMC_ADD_PERMISSION_TO_GROUP = 12, // Command MEK
        AMC_REMOVE_PERMISSION_FROM_GROUP = 13, // Command MEK
        AMC_GET_COUNT_OF_USERS = 14, // Command MEK
        AMC_GET_USER_BY_INDEX = 15, // Command MEK
        AMC_CREATE_USER = 16, // Command MEK
        AMC_DELETE_USER = 17, // Command MEK
        AMC_RENAME_USER = 19, // Command MEK
        AMC_SET_USER_PASSWORD = 20, // Command MEK
        AMC_ADD_USER_TO_GROUP = 21, // Command MEK
        AMC_REMOVE_USER_FROM_GROUP = 22, // Command MEK
        /// <summary>
        /// The codes from here on jump from 24 to 30 and keep device-defined values.
        /// </summary>
        AMC_GET_COUNT_OF_PERMISSIONS_OF_GROUP = 23,
        AMC_GET_PERMISSION_OF_GROUP_BY_INDEX = 24,
        AMC_GET_COUNT_OF_USERS_OF_GROUP = 30,
        AMC_GET_USER_OF_GROUP_BY_INDEX = 31,
        AMC_GET_PASSWORD_BY_INDEX = 32,
        AMC_GET_ACTIVE_SESSIONS_LIMIT_OF_USER = 33,
        AMC_SET_ACTIVE_SESSIONS_LIMIT_OF_USER = 34,
        AMC_GET_COUNT_PART_PERMISSIONS_OF_USER = 35,
        AMC_GET_PART_PERMISSIONS_BY_INDEX = 36,
        AMC_GET_PASSWORD_BY_ID = 37,
        AMC_CHECK_OBSOLETES_PASSWORD = 38,
        AMC_SET_TIME_ALIVE_PASSWORD_OF_USER_IN_DAYS = 39,
        AMC_GET_TIME_ALIVE_PASSWORD_OF_USER_IN_DAYS = 40,
        AMC_GET_KEY_FOR_PASSWORD = 41
    }
}
