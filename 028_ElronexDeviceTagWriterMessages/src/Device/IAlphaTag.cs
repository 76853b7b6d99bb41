using Elronex.Device.TagWriter.Messages;

namespace Elronex.Device.TagWriter.Messages.Device;

/// <summary>
/// Contract for programming an AlphaTag. In AlphaTag, each Write call performs one Send and throws
/// TagWriterException when the device fails: a timeout on a null reply, or an error carrying the
/// code. Request returns the tag contents as message data.
/// </summary>
public interface IAlphaTag
{
    /// <summary>
    /// Send a message to the AlphaTag device
    /// </summary>
    /// <param name="message"></param>
    /// <returns></returns>
    TagWriterDeviceResponse Send(ITagWriterAlphaTagMessage message);

    /// <summary>
    /// Request the full contents of the AlphaTag
    /// </summary>
    /// <returns>the device contents</returns>
    ITagWriterAlphaTagMessageData Request();

    /// <summary>
    /// Write Firefighter's Name to the AlphaTag device
    /// </summary>
    /// <param name="firefighterName"></param>
    void WriteFirefighterName(string firefighterName);
    
    /// <summary>
    /// Write Team Name to the AlphaTag device
    /// </summary>
    /// <param name="teamName"></param>
    void WriteTeamName(string teamName);

    /// <summary>
    /// Write prefered Base Station to the AlphaTag device
    /// </summary>
    /// <param name="baseStationId"></param>
    void WritePreferredBaseStationId(int baseStationId);

    /// <summary>
    /// Write Repeater flag to the AlphaTag device
    /// </summary>
    void WriteRepeater();

    /// <summary>
    /// Write Motion Alarm flag to the AlphaTag device
    /// </summary>
    /// <param name="isActive">is the Motion Alarm enabled?</param>
    void WriteMotionAlarm(bool isActive);

    /// <summary>
    /// Write Sleep flag to the AlphaTag device
    /// </summary>
    void WriteSleep();

    /// <summary>
    /// Write Companion flag to the AlphaTag device
    /// </summary>
    void WriteCompanion();

    /// <summary>
    /// Write Pairing flag on the AlphaTag device
    /// </summary>
    void WritePairing();

    /// <summary>
    /// Write User Defined flag to the AlphaTag device
    /// </summary>
    /// <param name="primaryAlarm"></param>
    /// <param name="secondaryAlarm"></param>
    /// <param name="appearance"></param>
    void WriteUserDefined(AlphaTagUserDefined.AlarmType primaryAlarm, AlphaTagUserDefined.AlarmType secondaryAlarm,
        AlphaTagUserDefined.AppearanceType appearance);
}
