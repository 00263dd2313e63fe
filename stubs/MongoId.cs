// Stand-in for the game server's MongoId: a 24-hex-digit item or template id. Not the server itself.
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace SPTarkov.Server.Core.Models.Common;

[JsonConverter(typeof(MongoIdJsonConverter))]
public readonly record struct MongoId
{
    private readonly string _value;

    /// <summary>A fresh, random id.</summary>
    public MongoId() => _value = RandomNumberGenerator.GetHexString(24, lowercase: true);

    public MongoId(string value)
    {
        if (value is not { Length: 24 } || !value.All(char.IsAsciiHexDigit))
            throw new ArgumentException($"Not a 24-hex-digit id: '{value}'", nameof(value));
        _value = value;
    }

    public override string ToString() => _value;
}

/// <summary>Reads and writes a MongoId as a JSON string, also as a dictionary key.</summary>
public sealed class MongoIdJsonConverter : JsonConverter<MongoId>
{
    public override MongoId Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        => new(reader.GetString()!);

    public override void Write(Utf8JsonWriter writer, MongoId value, JsonSerializerOptions options)
        => writer.WriteStringValue(value.ToString());

    public override MongoId ReadAsPropertyName(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        => Read(ref reader, typeToConvert, options);

    public override void WriteAsPropertyName(Utf8JsonWriter writer, MongoId value, JsonSerializerOptions options)
        => writer.WritePropertyName(value.ToString());
}
