/*
 * Defines shared types for JSON mapping: parse context conditions, export and import delegates in
 * untyped internal and typed public forms, per-member metadata, and a wrapper factory.
 */
using System;
using System.Reflection;

namespace LitJson
{
    internal enum Condition
    {
        InArray,
        InObject,
        NotAProperty,
        Property,
        Value
    }

    internal delegate void ExporterFunc(object obj, JsonWriter writer);
    public delegate void ExporterFunc<T>(T obj, JsonWriter writer);

    internal delegate object ImporterFunc(object input);
    public delegate TValue ImporterFunc<TJson, TValue>(TJson input);

    internal struct PropertyMetadata
    {
        public MemberInfo Info;
        /// <summary>
        /// Tells a field apart from a property, since both arrive as MemberInfo.
        /// </summary>
        public bool IsField;
        public Type Type;
    }

    public delegate IJsonWrapper WrapperFactory();
}
