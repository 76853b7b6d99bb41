namespace Elronex.AlphaService.Messages
{
    using global::ProtoBuf;
    
    /// <summary>
    /// Wire values equal the C# values; UNDEFINED = 0 is what an absent field reads as.
    /// </summary>
    [ProtoContract(Name = "TagWriterActivate")]
    public enum TagWriterActivate
    {
        [ProtoEnum(Name = "UNDEFINED", Value = 0)]
        UNDEFINED = 0,
        
        [ProtoEnum(Name = "G1", Value = 1)]
        G1 = 1,
        
        [ProtoEnum(Name = "M1_SLS", Value = 2)]
        M1_SLS = 2,
        
        [ProtoEnum(Name = "QUERY", Value = 3)]
        QUERY = 3,

        // Names the add-ins and the client use for the same wire values.
        Inactive = UNDEFINED,
        UP = G1, Eranio = G1,
        SLS = M1_SLS, EraX = M1_SLS,
        Query = QUERY
    }
}
