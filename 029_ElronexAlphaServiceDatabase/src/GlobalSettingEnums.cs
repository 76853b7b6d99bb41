using System;

namespace Elronex.AlphaService.Database
{
    /// <summary>
    /// Diese <see cref="Enum" /> beschreibt die Art der Element.
    /// </summary>
    public enum GlobalSettingCategory
    {
        /// <summary>
        /// No explicit numbers: values follow declaration order (0, 1, 2), so inserting a member
        /// shifts every later value.
        /// </summary>
        Global,
        MachineNames,
        BaseStationNames
    };

    /// <summary>
    /// enum defines display user name options.
    /// </summary>
    public enum GlobalSettingDisplayUserName
    {
        /// <summary>
        /// lastname, firstname
        /// </summary>
        LastNameCommaFirstName = 0,

        /// <summary>
        /// firstname lastname
        /// </summary>
        FirstNameLastName = 1,

        /// <summary>
        /// lastname
        /// </summary>
        LastName = 2,

        /// <summary>
        /// username
        /// </summary>
        UserName = 3
    };
}
