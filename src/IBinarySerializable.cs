/// <summary>
/// A pair of hooks that write an object to, and read it from, a BinarySerializer.
/// </summary>
public interface IBinarySerializable
{
	void Serialize(BinarySerializer a_serializer);

	void Deserialize(BinarySerializer a_deserializer);
}
