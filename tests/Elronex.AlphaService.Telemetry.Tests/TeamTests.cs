/*
 * Round-trips a team through its protobuf form to check that applying a peer's state takes the
 * peer's devices and version but keeps a notification marked IsLocal.
 */
namespace Elronex.AlphaService.Telemetry.Tests
{
    using System;
    using System.Linq;
    using Elronex.AlphaService.Telemetry.Devices.Handhelds;
    using Microsoft.VisualStudio.TestTools.UnitTesting;

    /// <summary>
    /// A team as a peer's telemetry state updates it.
    /// </summary>
    [TestClass]
    public class TeamTests
    {
        [TestMethod]
        public void TeamStateFromPeer_KeepsTheLocalParTimerNotification()
        {
            var team = new Team { Name = "Alpha" };
            var parTimer = new TeamNotification { Id = Guid.NewGuid(), IsLocal = true, NotificationType = TeamNotificationType.ParTimerElapsed };
            team.Notifications.Add(parTimer);
            var fromPeer = new Team { Id = team.Id, Name = "Alpha" };
            fromPeer.Devices.Add(Guid.NewGuid());

            // The peer's copy has no notifications, yet the local par-timer notification must
            // remain as the same instance.
            team.FromProtoBuf(fromPeer.ToProtoBuf());

            CollectionAssert.AreEqual(fromPeer.Devices.ToList(), team.Devices.ToList());
            Assert.AreSame(parTimer, team.Notifications.Single());
            Assert.AreEqual(fromPeer.Version, team.Version);
        }
    }
}
