/*
 * Defines the predefined rights, each tagged with a GUID attribute so AccessManager.CanAccess can
 * turn stored GUIDs into enum values; the later names are aliases that reuse existing values.
 */
using Elronex.AccessManagement.Attributes;

namespace Elronex.AccessManagement.Enums
{
    /// <summary>
    /// All predefined access rights
    /// </summary>
    public enum AccessRight
    {  
        /// <summary>
        /// Value 0 is also the default, so a definition whose constructor never sets Right reports
        /// ModuleAccess.
        /// </summary>
        [AccessRight("00000000-0000-0000-0000-000000000001", "Allows a user to generally access a module")]
        ModuleAccess = 0,
        [AccessRight("00000000-0000-0000-0000-000000000002", "Allows a user to add a new data set")]
        AddRecord = 1,
        [AccessRight("00000000-0000-0000-0000-000000000003", "Allows a user to change existing data sets")]
        EditRecord = 2,
        [AccessRight("00000000-0000-0000-0000-000000000004", "Allows a user to delete existing data sets")]
        DeleteRecord = 3,
        [AccessRight("00000000-0000-0000-0000-000000000005", "Allows a user to print data sets")]
        PrintRecord = 4,
        [AccessRight("00000000-0000-0000-0000-000000000006", "Edit user defined lists and store data inside of dropdown lists")]
        EditDropDownLists = 5,
        // Names the client uses; each alias carries its right's GUID, since an alias value may print as either name.
        [AccessRight("00000000-0000-0000-0000-000000000003", "Allows a user to change existing data sets")] Edit = EditRecord,
        /// <summary>
        /// Aliases share their target's number, so Enum.GetValues yields value 2 once per name and
        /// CanAccess may add EditRecord to its list more than once, which does not change what
        /// Contains finds.
        /// </summary>
        [AccessRight("00000000-0000-0000-0000-000000000003", "Allows a user to change existing data sets")] Save = EditRecord,
        [AccessRight("00000000-0000-0000-0000-000000000004", "Allows a user to delete existing data sets")] IncidentAdministration = DeleteRecord,
        /// <summary>
        /// An alias must repeat its target's GUID exactly, or CanAccess would give different
        /// results depending on which name ToString returns for that value.
        /// </summary>
        [AccessRight("00000000-0000-0000-0000-000000000005", "Allows a user to print data sets")] Print = PrintRecord,
        [AccessRight("00000000-0000-0000-0000-000000000005", "Allows a user to print data sets")] DataPrinting = PrintRecord,
        [AccessRight("00000000-0000-0000-0000-000000000005", "Allows a user to print data sets")] Reports = PrintRecord,
        [AccessRight("00000000-0000-0000-0000-000000000005", "Allows a user to print data sets")] G1 = PrintRecord
    }
}
