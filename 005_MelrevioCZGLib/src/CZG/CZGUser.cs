/*
 * Configuration component named "User" that owns one CZGOwnerUser and one CZGOwnerConfig, both
 * created with the same configuration owner and registered as its child entities in the
 * constructor.
 */
using System;

namespace Melrevio.CZGLib.CZG
{
    [Serializable]
    public class CZGUser : CZGComponent
    {
        public const string _ComponentName = "User";

        private readonly CZGOwnerUser m_CZGOwnerUser;
        public CZGOwnerUser OwnerUser
        {
            get { return m_CZGOwnerUser; }
        }

        private readonly CZGOwnerConfig m_CZGOwnerConfig;
        public CZGOwnerConfig OwnerConfig
        {
            get { return m_CZGOwnerConfig; }
        }


        public override string ComponentName
        {
            get { return _ComponentName; }
        }

        public CZGUser(CzgConfigBase owner):base(owner)
        {
            // Each child is assigned to its readonly field inside the RegisterChildEntities call,
            // so the field and the registered child are the same object.
            RegisterChildEntities(m_CZGOwnerUser = new CZGOwnerUser(owner));
            RegisterChildEntities(m_CZGOwnerConfig = new CZGOwnerConfig(owner));
        }
    }
}
