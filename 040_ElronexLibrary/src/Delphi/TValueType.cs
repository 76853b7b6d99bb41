namespace Elronex.Library.Delphi
{
    /// <summary>
    /// Value tags of the Delphi binary stream format; the ordinals are on the wire.
    /// </summary>
    public enum TValueType : byte
    {
        vaNull, vaList, vaInt8, vaInt16, vaInt32, vaExtended, vaString, vaIdent, vaFalse, vaTrue, vaBinary,
        vaSet, vaLString, vaNil, vaCollection, vaSingle, vaCurrency, vaDate, vaWString, vaInt64, vaUTF8String, vaDouble
    }
}
