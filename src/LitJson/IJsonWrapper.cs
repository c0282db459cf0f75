/*
 * JsonType tags which kind of JSON value a wrapper holds. IJsonWrapper combines list access and
 * ordered-dictionary access with typed checks, getters and setters, including a getter and setter
 * for the kind itself. One object can therefore stand for an array, an object or a scalar. ToJson
 * either returns text or writes to a JsonWriter.
 */
using System.Collections;
using System.Collections.Specialized;

namespace LitJson
{
    public enum JsonType
    {
        None,
        Object,
        Array,
        String,
        Int,
        Long,
        Single,
        Double,
        Boolean
    }

    //--------------------------------------------------

    public interface IJsonWrapper : IList, IOrderedDictionary
    {
        bool IsArray   { get; }
        bool IsBoolean { get; }
        bool IsSingle  { get; }
        bool IsDouble  { get; }
        bool IsInt     { get; }
        bool IsLong    { get; }
        bool IsObject  { get; }
        bool IsString  { get; }

        bool     GetBoolean();
        float    GetSingle();
        double   GetDouble();
        int      GetInt();
        JsonType GetJsonType();
        long     GetLong();
        string   GetString();

        void SetBoolean(bool val);
        void SetSingle(float val);
        void SetDouble(double val);
        void SetInt(int val);
        void SetJsonType(JsonType type);
        void SetLong(long val);
        void SetString(string val);

        string ToJson();
        void ToJson(JsonWriter writer);
    }
}
