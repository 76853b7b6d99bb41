using Elronex.Device.TagWriter.Messages;

namespace Elronex.Device.TagWriter.Messages.Device;

/// <summary>
/// Base for AlphaTag writers. A subclass supplies the transport through Send and Request, and every
/// Write method builds one message and sends it as a single round trip.
/// </summary>
public abstract class AlphaTag : TagWriter, IAlphaTag
{
    /// <summary>
    /// Send a message to the AlphaTag device
    /// </summary>
    /// <param name="message"></param>
    /// <returns></returns>
    public abstract TagWriterDeviceResponse Send(ITagWriterAlphaTagMessage message);

    /// <summary>
    /// Request the full contents of the AlphaTag
    /// </summary>
    /// <returns>the device contents</returns>
    public abstract ITagWriterAlphaTagMessageData Request();
    
    /// <summary>
    /// Write Firefighter's Name to the AlphaTag device
    /// </summary>
    /// <param name="firefighterName"></param>
    public void WriteFirefighterName(string firefighterName)
    {
        AlphaTagFirefighterName message = new AlphaTagFirefighterName() { name = firefighterName };
        // A null name is passed to the message unchecked. The device reply decides whether it is
        // accepted.
        ThrowExceptionOnInvalidResponse(Send(message));
    }

    /// <summary>
    /// Write Team Name to the AlphaTag device
    /// </summary>
    /// <param name="teamName"></param>
    public void WriteTeamName(string teamName)
    {
        AlphaTagTeamName message = new AlphaTagTeamName() { name = teamName };
        ThrowExceptionOnInvalidResponse(Send(message));
    }

    /// <summary>
    /// Write prefered Base Station to the AlphaTag device
    /// </summary>
    /// <param name="baseStationId"></param>
    public void WritePreferredBaseStationId(int baseStationId)
    {
        // The id is sent as given. No range check happens here.
        AlphaTagPreferredBaseStation message = new AlphaTagPreferredBaseStation() { basestation_id = baseStationId };
        ThrowExceptionOnInvalidResponse(Send(message));
    }

    /// <summary>
    /// Write Repeater flag to the AlphaTag device
    /// </summary>
    public void WriteRepeater()
    {
        // Flag messages such as this one carry no fields. Sending the message is itself the
        // command.
        AlphaTagRepeater message = new AlphaTagRepeater();
        ThrowExceptionOnInvalidResponse(Send(message));
    }

    /// <summary>
    /// Write Motion Alarm flag to the AlphaTag device
    /// </summary>
    /// <param name="isActive">is the Motion Alarm enabled?</param>
    public void WriteMotionAlarm(bool isActive)
    {
        AlphaTagMotionAlarm message = new AlphaTagMotionAlarm() { active = isActive };
        ThrowExceptionOnInvalidResponse(Send(message));
    }

    /// <summary>
    /// Write Sleep flag to the AlphaTag device
    /// </summary>
    public void WriteSleep()
    {
        AlphaTagSleep message = new AlphaTagSleep();
        ThrowExceptionOnInvalidResponse(Send(message));
    }

    /// <summary>
    /// Write Companion flag to the AlphaTag device
    /// </summary>
    public void WriteCompanion()
    {
        AlphaTagCompanion message = new AlphaTagCompanion();
        ThrowExceptionOnInvalidResponse(Send(message));
    }

    /// <summary>
    /// Write Pairing flag on the AlphaTag device
    /// </summary>
    public void WritePairing()
    {
        AlphaTagPairing message = new AlphaTagPairing();
        ThrowExceptionOnInvalidResponse(Send(message));
    }

    /// <summary>
    /// Write User Defined flag to the AlphaTag device
    /// </summary>
    /// <param name="primaryAlarm"></param>
    /// <param name="secondaryAlarm"></param>
    /// <param name="alarmAppearance"></param>
    public void WriteUserDefined(AlphaTagUserDefined.AlarmType primaryAlarm, AlphaTagUserDefined.AlarmType secondaryAlarm, AlphaTagUserDefined.AppearanceType alarmAppearance)
    {
        // All three settings travel in one message, so they are applied together or rejected
        // together.
        AlphaTagUserDefined message = new AlphaTagUserDefined() { primary_alarm = primaryAlarm, secondary_alarm = secondaryAlarm, appearance = alarmAppearance };
        ThrowExceptionOnInvalidResponse(Send(message));
    }

    /// <summary>
    /// Test if the response is valid
    /// Throw an exception if not
    /// </summary>
    /// <param name="response"></param>
    /// <exception cref="TagWriterTimoutException"></exception>
    /// <exception cref="TagWriterErrorException"></exception>
    protected void ThrowExceptionOnInvalidResponse(object response)
    {
        // A null reply is taken to mean the device did not answer, which is why it becomes a
        // timeout and not an error code.
        if (response == null)
        {
            throw new TagWriterTimoutException();
        }

        // The parameter is object, so a reply of another type is not a TagWriterDeviceResponse.
        // The cast then yields null and the reply passes without a check.
        TagWriterDeviceResponse message = response as TagWriterDeviceResponse;

        if (message != null && message.error_code != TagWriterDeviceResponse.ErrorCode.NONE)
        {
            throw new TagWriterErrorException(message.error_code);
        }
        
        // Any other type is valid
    }
}
