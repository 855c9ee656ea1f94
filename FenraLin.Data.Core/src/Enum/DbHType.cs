namespace FenraLin.Data.Core.Enum
{
    /// <summary>Tipo di una colonna letta dai metadati</summary>
    public enum DbHType
    {
        Text,
        ByteString,
        ByteArray,
        Date,
        DateTime,
        Short,
        Integer,
        Long,
        Decimal,
        Double,
        Object
    }
}
