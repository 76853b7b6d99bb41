/*
 * Describes the edit-record right that AccessManager registers and labels from resources.
 */
using Elronex.AccessManagement.Enums;
using System;


namespace Elronex.AccessManagement
{
    public class EditAccessRight : BaseAccessDefinition
    {
        public EditAccessRight()
        {
            // Same GUID as the EditRecord attribute and its Edit and Save aliases, so GUID-based
            // checks agree with Right.
            ID = new Guid("00000000-0000-0000-0000-000000000003");
            Right = AccessRight.EditRecord;
        }

        public override string GetResourceIdentifier()
        {
            return @"AccessRight_EditRecord";
        }
    }

}
