/*
 * Describes the delete-record right that AccessManager registers and labels from resources.
 */
using Elronex.AccessManagement.Enums;
using System;

namespace Elronex.AccessManagement
{
    public class DeleteAccessRight : BaseAccessDefinition
    {
        public DeleteAccessRight()
        {
            // Same GUID as the DeleteRecord attribute and its IncidentAdministration alias, so
            // GUID-based checks agree with Right.
            ID = new Guid("00000000-0000-0000-0000-000000000004");
            Right = AccessRight.DeleteRecord;
        }

        public override string GetResourceIdentifier()
        {
            return @"AccessRight_DeleteRecord";
        }
    }
}
