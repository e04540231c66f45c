namespace Melrevio.ARMLib.ACLBuffer
{
    /// <summary>
    /// Access-control commands written to the terminal's ACL buffer (ACLBuffer.SendRequest); the value
    /// is the command code on the wire and the client id of the reply.
    /// </summary>
    public enum Command : ushort
    {
        OP_Enter = 0,
        OP_Apply = 1,
        OP_Drop = 2,
        OP_GetGroupNames = 6,
        OP_GetGroupName = 7,
        OP_SetActivation = 9,
        OP_AddNewGroup = 10,
        OP_DeleteGroup = 11,
        OP_RenameGroup = 12,
        OP_SetGroupActivationState = 13,
        OP_GetUsersNames = 14,
        OP_GetUserName = 15,
        OP_AddNewUser = 16,
        OP_DeleteUser = 17,
        OP_ChangePassword = 18,
        OP_ChangeUserLogin = 19,
        OP_SetUserActivationState = 20,
        OP_AddUserToGroup = 21,
        OP_RemoveUserFromGroup = 22,
        OP_GetPermissionsAmount = 23,
        OP_GetPermission = 24,
        OP_AddPermissionToGroup = 25,
        OP_DelPermissionToGroup = 26,
        OP_GetGroupUsersNames = 30,
        OP_GetGroupUsersName = 31,
        OP_GetPassword = 32
    }
}
