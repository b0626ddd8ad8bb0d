// Stand-in for the UnitySerializer message serializer: a plain binary writer and reader.
using System.IO;
using UnityEngine;

public class UnitySerializer
{
	readonly MemoryStream stream;
	readonly BinaryWriter writer;
	readonly BinaryReader reader;

	public UnitySerializer()
	{
		stream = new MemoryStream();
		writer = new BinaryWriter(stream);
	}

	public UnitySerializer(byte[] data)
	{
		stream = new MemoryStream(data);
		reader = new BinaryReader(stream);
	}

	public byte[] ByteArray
	{
		get { writer.Flush(); return stream.ToArray(); }
	}

	public void Serialize(string value) { writer.Write(value ?? string.Empty); }
	public void Serialize(int value) { writer.Write(value); }
	public void Serialize(bool value) { writer.Write(value); }
	public void Serialize(float value) { writer.Write(value); }
	public void Serialize(Vector3 value)
	{
		writer.Write(value.x);
		writer.Write(value.y);
		writer.Write(value.z);
	}

	public string DeserializeString() { return reader.ReadString(); }
	public int DeserializeInt() { return reader.ReadInt32(); }
	public bool DeserializeBool() { return reader.ReadBoolean(); }
	public float DeserializeFloat() { return reader.ReadSingle(); }
	public Vector3 DeserializeVector3()
	{
		float x = reader.ReadSingle();
		float y = reader.ReadSingle();
		return new Vector3(x, y, reader.ReadSingle());
	}
}
