/*
 * Contract that AccessManager registers: a fixed ID and Right, and a Name it fills through
 * GetResourceIdentifier.
 */
using Elronex.AccessManagement.Enums;
using System;

namespace Elronex.AccessManagement.Interfaces
{
    public interface IAccessDefinition
    {
        Guid ID { get; }
        AccessRight Right { get; }
        string Name { get; set; }

        string GetResourceIdentifier();

    }
}
