/*
 * Sends telemetry states from the external bus into the handler and checks how it adds the
 * received nodes and reads their base stations. Each test builds a TelemetryState by hand, sends
 * it, and asserts right after Send with no wait.
 */
namespace Elronex.AlphaService.Telemetry.IntegrationTests.ReceiveExternalState
{
  using System;
  using Devices.BaseStations;
  using Messages;
  using Microsoft.VisualStudio.TestTools.UnitTesting;
  using IntegrationTests.Helper;
  using Telemetry.Messages;

  [TestClass]
  public class NodeTests
  {
    [TestMethod]
    public void Node_AddsAdditionalNode() 
    {
      // Arrange
      var id = Guid.NewGuid();
      var state = new TelemetryState();
      state.nodes.Add(new TelemetryStateNode{guid = id.ToByteArray()});

      // Act
      using (var wrapper = new TelemetryWrapper())
      {
        // The handler already holds one node before the message, so the received node makes two.
        wrapper.ExternalServiceBus.Send(state);

        // Assert
        Assert.AreEqual(2, wrapper.TelemetryHandler.Nodes.Count);
      }
    }

    [TestMethod]
    public void Node_AddsAdditionalNode_WithValidId()
    {
      // Arrange
      var id = Guid.NewGuid();
      var state = new TelemetryState();
      state.nodes.Add(new TelemetryStateNode { guid = id.ToByteArray() });


      // Act
      using (var wrapper = new TelemetryWrapper())
      {
        // Node ids travel as Guid byte arrays, and the received node sits at index 1, after the
        // node that was already held.
        wrapper.ExternalServiceBus.Send(state);

        // Assert
        Assert.AreEqual(id, wrapper.TelemetryHandler.Nodes[1].Id);
      }
    }

    [TestMethod]
    public void Node_LunarFromVersion3_3_TakesItsValidLocation()
    {
      var state = new TelemetryState();
      var node = new TelemetryStateNode { guid = Guid.NewGuid().ToByteArray() };
      node.bases.Add(new TelemetryStateBaseStation
      {
        lunar = new TelemetryStateBaseStationLunar
        {
          base_station = new TelemetryStateBaseStationBase { guid = Guid.NewGuid().ToByteArray() },
          software_version_major = 3,
          software_version_minor = 3,
          location = new Telemetry.Messages.Location { latitude = 481234567, longitude = 115678901, valid = true }
        }
      });
      state.nodes.Add(node);

      using (var wrapper = new TelemetryWrapper())
      {
        wrapper.ExternalServiceBus.Send(state);

        // The cast relies on a base station with a lunar part being exposed as ILunar.
        var lunar = (ILunar)wrapper.TelemetryHandler.Nodes[1].BaseStations[0];
        Assert.IsNotNull(lunar.Location, "a valid location is shown");
        // The test expects the integer latitude 481234567 to come out as 48.1234567, within a
        // tolerance of 1e-7.
        Assert.AreEqual(48.1234567, lunar.Location.Latitude, 1e-7);
      }
    }
  }
}
