/*
 * Checks that a base station added to the local node of a fresh telemetry handler shows up in the
 * state that handler broadcasts. Each test passes its setup to
 * TelemetryWrapper.GetBroadcastedState and inspects the first node of the captured message.
 */
namespace Elronex.AlphaService.Telemetry.IntegrationTests.BroadcastLocalState
{
  using System;
  using System.Linq;
  using Devices.BaseStations;
  using Microsoft.VisualStudio.TestTools.UnitTesting;
  using Elronex.AlphaService.Telemetry.IntegrationTests.Helper;
  using Telemetry.Messages;

  [TestClass]
  public class BaseStationTests
  {
    [TestMethod]
    public void BaseStation_IsInState()
    {
      // Arrange
      var baseStation = new VirtualBaseStation();
      // The lambda runs before the broadcast, so the added station is part of the local state
      // sent.
      var state = TelemetryWrapper.GetBroadcastedState((handler) =>
        handler.LocalNode.BaseStations.Add(baseStation));

      // Assert
      Assert.AreEqual(1, state.nodes[0].bases.Count());
    }

    [TestMethod]
    public void BaseStation_HasSameId()
    {
      // Arrange
      var baseStation = new VirtualBaseStation();
      var state = TelemetryWrapper.GetBroadcastedState((handler) =>
        handler.LocalNode.BaseStations.Add(baseStation));

      // Assert
      Assert.AreEqual(baseStation.Id, state.nodes[0].bases[0].Guid);
    }


  }
}
