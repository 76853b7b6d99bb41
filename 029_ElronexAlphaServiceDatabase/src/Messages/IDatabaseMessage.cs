namespace Elronex.AlphaService.Database.Messages
{
    /// <summary>
    /// Marker of the database messages: the database bus subscribes by it, and its assembly is the one whose
    /// protobuf contracts are registered.
    /// </summary>
    public interface IDatabaseMessage
    {
    }
}
