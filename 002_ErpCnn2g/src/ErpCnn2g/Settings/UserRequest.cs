/*
 * Serializable settings holder for user requests: flags for enabling them, limiting them to
 * released entities and requiring user group membership, plus the user group as a
 * VaultConfigIdentity, all plain field-backed properties.
 */
using System;

namespace ErpCnn2g.Settings
{
    [Serializable]
    public class UserRequest
    {
        private bool _enabled;
        private bool _onlyForReleasedEntity;
        private bool _userGroupMembershipRequired;
        private VaultConfigIdentity _userGroup;

        public bool Enabled { get => _enabled; set => _enabled = value; }
        public bool OnlyForReleasedEntity { get => _onlyForReleasedEntity; set => _onlyForReleasedEntity = value; }
        public bool UserGroupMembershipRequired { get => _userGroupMembershipRequired; set => _userGroupMembershipRequired = value; }
        /// <summary>
        /// UserGroup may be left null; nothing in this class links it to
        /// UserGroupMembershipRequired.
        /// </summary>
        public VaultConfigIdentity UserGroup { get => _userGroup; set => _userGroup = value; }
    }
}
