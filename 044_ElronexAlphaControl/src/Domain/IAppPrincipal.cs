/*
 * Application principal built on IPrincipal. It adds the app identity, an administrator flag, a
 * startup menu action, a language and account permission flags. Identity, roles and access rights
 * are replaced through the Change methods.
 */
using System;
using System.Collections.Generic;
using System.Security.Principal;
using Elronex.AlphaControl.Application.ViewModels;
using Elronex.AccessManagement.Enums;

namespace Elronex.AlphaControl.Domain
{
    public interface IAppPrincipal : IPrincipal
    {
        IAppIdentity AppIdentity { get; }
        bool IsAdministrator { get; set; }

        /// <summary>
        /// Takes no arguments and returns nothing.
        /// </summary>
        void Reset();
        void ChangeIdentity(IAppIdentity identity);
        void ChangeRoles(string[] roles);
        /// <summary>
        /// Rights are passed in as Guids here, but HasAccessRight checks them as AccessRight
        /// values.
        /// </summary>
        void ChangeAccessRights(IEnumerable<Guid> accessRights);

        /// <summary>
        /// params lets callers pass any number of AccessRight values, including none.
        /// </summary>
        bool HasAccessRight(params AccessRight[] accessRights);

        MainMenuActionItem StartupAction { get; set; }

        /// <summary>
        /// The account flags below are all settable.
        /// </summary>
        bool IsDeactivated { get; set; }
        bool IsAllowedToChangePassword { get; set; }
        bool IsAllowedToLoginWithoutPassword { get; set; }
        bool IsChangeOfPasswordRequired { get; set; }
        bool IsAllowedToChangeUser { get; set; }
        bool IsA2Controller { get; set; }

        string Language { get; set; }
    }
}
