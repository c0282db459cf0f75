/*
 * Internal token codes numbered from 65536, one above the largest char value, so no code equals a
 * char code.
 */
namespace LitJson
{
    internal enum ParserToken
    {
        None = 65536,
        Number,
        True,
        False,
        Null,
        CharSeq,
        Char,

        Text,
        Object,
        ObjectPrime,
        Pair,
        PairRest,
        Array,
        ArrayPrime,
        Value,
        ValueRest,
        String,

        End,
        Epsilon
    }
}
