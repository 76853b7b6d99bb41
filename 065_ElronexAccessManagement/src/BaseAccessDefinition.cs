/*
 * Base for access definitions: subclasses set ID and Right in their constructors and supply the
 * resource key that AccessManager uses to fill Name.
 */
using Elronex.AccessManagement.Enums;
using Elronex.AccessManagement.Interfaces;
using System;


namespace Elronex.AccessManagement
{
    public abstract class BaseAccessDefinition : IAccessDefinition
    {

        public Guid ID { get; protected set; }
        public AccessRight Right { get; protected set; }

        public string Name { get; set; }

        public abstract string GetResourceIdentifier();

        /// <summary>
        /// Returns null until a name is assigned.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }
}
