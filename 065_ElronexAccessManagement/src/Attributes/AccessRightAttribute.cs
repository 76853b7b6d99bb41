/*
 * Tags AccessRight members with a GUID and a description, and AccessManager.CanAccess reads GUID
 * to map stored GUIDs back to enum rights.
 */
using System;

namespace Elronex.AccessManagement.Attributes
{
    [AttributeUsage(AttributeTargets.Field)]
    class AccessRightAttribute: Attribute
    {
        private readonly Guid _guid;
        private readonly string _description;

        public AccessRightAttribute(string guid, string description)
        {
            // Malformed text throws FormatException once the attribute is read through reflection.
            _guid = new Guid(guid);
            _description = description;
        }

        public Guid GUID { get { return _guid; } }
        public string Description { get { return _description; } }
    }
}
