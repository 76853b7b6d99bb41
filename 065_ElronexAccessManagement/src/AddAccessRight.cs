/*
 * Describes the add-record right that AccessManager registers and labels from its resource key.
 */
using Elronex.AccessManagement.Enums;
using System;


namespace Elronex.AccessManagement
{
    public class AddAccessRight : BaseAccessDefinition
    {
        public AddAccessRight()
        {
            ID = new Guid("00000000-0000-0000-0000-000000000002");
            Right = AccessRight.AddRecord;
        }

        public override string GetResourceIdentifier()
        {
            // AccessManager passes this key to ResourceManager.GetString, and a missing entry
            // leaves Name null.
            return "AccessRight_AddRecord";
        }
    }
}
