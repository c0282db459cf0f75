/*
 * Kinds of item a JSON reader reports: container bounds, property names, numbers by type, strings,
 * booleans and null.
 */
namespace LitJson
{
    public enum JsonToken
    {
        None,

        ObjectStart,
        PropertyName,
        ObjectEnd,

        ArrayStart,
        ArrayEnd,

        Int,
        Long,
        Single,
        Double,

        String,

        Boolean,
        Null
    }
}
