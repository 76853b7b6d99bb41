/*
 * Checks AccessManager.CanAccess with two granted GUIDs. The result is true only when every named
 * right is covered, false when one named right is not granted, and false when no rights are named.
 * Several names for one right are expected to pass alike.
 */
using System;
using Elronex.AccessManagement.Enums;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Elronex.AccessManagement.Tests
{
    [TestClass]
    public class AccessManagerTests
    {
        [TestMethod]
        public void GrantedGuidsGiveTheirRightUnderEveryNameTheClientUses()
        {
            var printAndEdit = new[] { new Guid("00000000-0000-0000-0000-000000000005"), new Guid("00000000-0000-0000-0000-000000000003") };

            Assert.IsTrue(AccessManager.CanAccess(printAndEdit, AccessRight.PrintRecord, AccessRight.Print, AccessRight.Reports, AccessRight.G1, AccessRight.DataPrinting));
            Assert.IsTrue(AccessManager.CanAccess(printAndEdit, AccessRight.EditRecord, AccessRight.Edit, AccessRight.Save));
            Assert.IsFalse(AccessManager.CanAccess(printAndEdit, AccessRight.Print, AccessRight.IncidentAdministration));
            Assert.IsFalse(AccessManager.CanAccess(printAndEdit));
        }
    }
}
