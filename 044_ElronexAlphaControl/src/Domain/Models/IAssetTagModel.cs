/*
 * Holds read-only asset tag data: production site, shift, build date, part, serial and sales order
 * numbers, and component type.
 */
namespace Elronex.AlphaControl.Domain.Models
{
    using System;

    public interface IAssetTagModel
    {
        string ProductionSite { get; }

        string ShiftNumber { get; }

        DateTime BuildDate { get; }

        string PartNumber { get; }

        string SerialNumber { get; }

        string SalesOrderNumber { get; }

        string ComponentType { get; }
    }
}
