using Elronex.AccessManagement.Attributes;
using Elronex.AccessManagement.Enums;
using Elronex.AccessManagement.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;

namespace Elronex.AccessManagement
{
    /// <summary>
    /// Manager for access permissions. AccessManager is a singleton
    /// </summary>
    public class AccessManager
    {
        /// <summary>
        /// Singleton instance of the AccessManager
        /// </summary>
        private static AccessManager _instance;
        /// <summary>
        /// The registered application rights
        /// </summary>
        private List<IAccessDefinition> _applicationRights;
        /// <summary>
        /// The resource manager for multilanguage labels
        /// </summary>
        private ResourceManager resourceManager;

        /// <summary>
        /// Gets the (static) instance of the AccessManager
        /// </summary>
        public static AccessManager Instance
        {
            get {
                // Lazy creation without a lock; two threads hitting this first could each build an
                // instance.
                if (_instance == null)
                    _instance = new AccessManager();

                return _instance;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AccessManager"/> class.
        /// </summary>
        private AccessManager()
        {
            _applicationRights = new List<IAccessDefinition>();
        }

        /// <summary>
        /// Gets the registered application rights
        /// </summary>
        public List<IAccessDefinition> ApplicationRights 
        {
            // Returns the live list, so callers can add or remove entries without going through
            // AddApplicationRight.
            get { return _applicationRights; }
        }

        /// <summary>
        /// Gets or sets the resource manager for multilanguage labels
        /// </summary>
        public ResourceManager ResourceManager 
        {
            get { return resourceManager; }
            set { resourceManager = value; }
        }

        /// <summary>
        /// Refreshes the access right names.
        /// </summary>
        public void RefreshAccessRightNames() 
        {
            // Without a ResourceManager the names are left as they are rather than cleared.
            if (ResourceManager != null)
            {
                foreach (var item in ApplicationRights)
                    item.Name = ResourceManager.GetString(item.GetResourceIdentifier());
            }

        }

        /// <summary>
        /// Adds the application right.
        /// </summary>
        /// <param name="definition">The definition.</param>
        public void AddApplicationRight(IAccessDefinition definition)
        {
            // Contains uses Equals, which BaseAccessDefinition does not override, so two separate
            // instances of the same right are both added.
            if (!ApplicationRights.Contains(definition))
            {
                // A right added before the ResourceManager is set keeps a null Name until
                // RefreshAccessRightNames runs.
                if (ResourceManager != null)
                    definition.Name = ResourceManager.GetString(definition.GetResourceIdentifier());
                _applicationRights.Add(definition);
            }
        }

        /// <summary>
        /// Determines weather a user with the given permissions can access the requested permission
        /// </summary>
        /// <param name="source">The acces right the user has</param>
        /// <param name="required">Weather a user is allowed to perform an action</param>
        public static bool CanAccess(IEnumerable<AccessRight> source, params AccessRight[] required)
        {
            // An empty required list yields false, so an action with no requirements is denied.
            bool retVal = false;
            if (required.Any())
            {
                foreach (var item in required)
                {
                    // Every required right must be present; the loop stops at the first one
                    // missing.
                    retVal = source.Contains(item);
                    if (!retVal) { break; }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Determines weather a user has anccess to the given permissions
        /// </summary>
        /// <param name="source">The acces right the user has </param>
        /// <param name="required">the other permission(s) to check access for</param>
        public static bool CanAccess(IEnumerable<System.Guid> source, params AccessRight[] required)
        {
            List<AccessRight> rights = new List<AccessRight>();

            Type type = typeof(AccessRight);
            // Maps granted GUIDs back to enum members through their AccessRight attributes; GUIDs
            // with no matching member are ignored.
            foreach (var value in Enum.GetValues(typeof(AccessRight)))
            {             
                // GetMember by name is safe here because every AccessRight value has its own named
                // member.
                var custAttributes = type.GetMember(value.ToString())[0].GetCustomAttributes(typeof(AccessRightAttribute), false);
                foreach (var att in custAttributes)
                {
                    if (source.Contains(((AccessRightAttribute)att).GUID))
                        rights.Add((AccessRight)value);
                }
            }
            
            return CanAccess(rights, required);
        }
    }
}
