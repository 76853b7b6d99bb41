/*
 * Describes the print-record right that AccessManager registers and labels from its resource key.
 */
using Elronex.AccessManagement.Enums;
using System;


namespace Elronex.AccessManagement
{
    public class PrintAccessRight : BaseAccessDefinition
    {
        public PrintAccessRight()
        {
            // Same GUID as the PrintRecord attribute, which each of its aliases repeats.
            ID = new Guid("00000000-0000-0000-0000-000000000005");
            Right = AccessRight.PrintRecord;
        }

        public override string GetResourceIdentifier()
        {
            return @"AccessRight_PrintRecord";
        }
    }
}
