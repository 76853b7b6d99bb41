/*
 * Marks add-in classes with their ordering and the types they export. AddinSortAttribute holds a
 * sort index that is read in ascending order, and AddinExportAttribute may be applied several
 * times to one class to list each exported type with its own singleton flag.
 */
using System;

namespace Elronex.AlphaService.Contracts.Attributes
{
    //Sort the addins Ascending
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class AddinSortAttribute : Attribute
    {
        /// <summary>
        /// With no index given, the value is int.MaxValue, so an unnumbered add-in sorts after
        /// every one that has an explicit index.
        /// </summary>
        public AddinSortAttribute() : this(int.MaxValue)
        {
        }

        public AddinSortAttribute(int index)
        {
            Index = index;
        }

        public int Index { get; set; }
    }

    //Export which items the addin exports
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class AddinExportAttribute : Attribute
    {
        public AddinExportAttribute() : this(null) { }
        public AddinExportAttribute(Type exportedType)
        {
            ExportedType = exportedType;
            // Exports default to singleton, and the parameterless constructor also leaves
            // ExportedType null.
            Singleton = true;
        }

        public Type ExportedType { get; set; }

        public bool Singleton { get; set; }
    }
}
