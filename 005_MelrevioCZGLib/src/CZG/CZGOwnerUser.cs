/*
 * Two plain data holders tied to a configuration owner: CZGOwnerUser keeps an application name,
 * application version and user name, and CZGOwnerConfig keeps a user name and a device ID.
 */
using System;

namespace Melrevio.CZGLib.CZG
{
    [Serializable]
    public class CZGOwnerUser : CZGObject
    {
        public string AppName { get; set; }
        public string AppVersion { get; set; }
        public string UserName { get; set; }

        public CZGOwnerUser(CzgConfigBase owner) : base(owner)
        {}
    }

    [Serializable]
    public class CZGOwnerConfig : CZGObject
    {
        public string UserName { get; set; }

        ///<summary>
        /// ID устройства
        ///</summary>
        public string DeviceID { get; set; }

        public CZGOwnerConfig(CzgConfigBase owner) : base(owner)
        {}
    }
}
