/*
 * Keeps the signed-in user's state: the current identity, a role list, a list of access right
 * Guids, and a set of flags and preferences. Callers swap pieces in with ChangeIdentity,
 * ChangeRoles and ChangeAccessRights. Reset returns the identity, roles and rights to an empty
 * state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Security.Principal;
using Elronex.AccessManagement;
using Elronex.AccessManagement.Enums;
using Elronex.AlphaControl.Application.ViewModels;
using Elronex.AlphaControl.Domain.Models;

namespace Elronex.AlphaControl.Domain
{
    [PartCreationPolicy(CreationPolicy.Shared)]
    internal sealed class AppPrincipal : IAppPrincipal
    {
        private readonly List<Guid> _listAccessRights = new List<Guid>();
        private string[] _roles;

        public AppPrincipal()
        {
            Reset();
        }

        public bool IsInRole(string role)
        {
            // Matching ignores case. Before ChangeRoles is called, or after Reset, there are no
            // roles, so every check returns false.
            return _roles != null && _roles.Any(r => r.Equals(role, StringComparison.OrdinalIgnoreCase));
        }

        public bool IsAdministrator { get; set; }

        public IIdentity Identity { get; private set; }

        public MainMenuActionItem StartupAction { get; set; }

        public bool IsDeactivated { get; set; }

        public bool IsAllowedToChangePassword { get; set; }

        public bool IsAllowedToLoginWithoutPassword { get; set; }

        public bool IsChangeOfPasswordRequired { get; set; }

        public bool IsAllowedToChangeUser { get; set; }

        public bool IsA2Controller { get; set; }

        public string Language { get; set; }

        public IAppIdentity AppIdentity => Identity as IAppIdentity;

        /// <summary>
        /// Leaves IsAdministrator, the other flags, StartupAction and Language as they are; only
        /// the identity, roles and rights are cleared.
        /// </summary>
        public void Reset()
        {
            Identity = global::Elronex.AlphaControl.Domain.AppIdentity.Empty();
            _roles = null;
            _listAccessRights.Clear();
        }

        public void ChangeIdentity(IAppIdentity identity)
        {
            Identity = identity;
        }

        public void ChangeRoles(string[] roles)
        {
            // The caller's array is stored without copying, so later edits to that array change
            // what IsInRole sees.
            _roles = roles;
        }

        public void ChangeAccessRights(IEnumerable<Guid> accessRights)
        {
            // The list is cleared first, so a null or empty argument leaves the principal with no
            // rights. Otherwise each Guid is copied in, duplicates included.
            _listAccessRights.Clear();
            if (accessRights == null) return;
            if (accessRights.Any()) accessRights.ToList().ForEach(right => _listAccessRights.Add(right));
        }

        public bool HasAccessRight(params AccessRight[] requiredRights)
        {
            // The decision is left to AccessManager.CanAccess, which receives the stored Guids and
            // the requested rights.
            return AccessManager.CanAccess(_listAccessRights, requiredRights);
        }
    }
}
