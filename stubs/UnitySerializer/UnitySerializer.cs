// Stands in for the UnitySerializer script: a sequential byte writer/reader. Values are read back
// in the order they were written: int and float as 4 little-endian bytes, bool as 1 byte, string
// as an int length (-1 for null) and its UTF-8 bytes.
using System.IO;
using System.Text;

public class UnitySerializer
{
	MemoryStream m_cStream;
	BinaryWriter m_cWriter;
	BinaryReader m_cReader;

	public UnitySerializer()
	{
		m_cStream = new MemoryStream();
		m_cWriter = new BinaryWriter(m_cStream);
	}

	public UnitySerializer(byte[] bytes)
	{
		m_cStream = new MemoryStream(bytes, false);
		m_cReader = new BinaryReader(m_cStream);
	}

	public byte[] ByteArray { get { return m_cStream.ToArray(); } }

	public void Serialize(int value) { m_cWriter.Write(value); }
	public void Serialize(float value) { m_cWriter.Write(value); }
	public void Serialize(bool value) { m_cWriter.Write(value); }

	public void Serialize(string value)
	{
		if (value == null)
		{
			m_cWriter.Write(-1);
			return;
		}
		byte[] arr = Encoding.UTF8.GetBytes(value);
		m_cWriter.Write(arr.Length);
		m_cWriter.Write(arr);
	}

	public int DeserializeInt() { return m_cReader.ReadInt32(); }
	public float DeserializeFloat() { return m_cReader.ReadSingle(); }
	public bool DeserializeBool() { return m_cReader.ReadBoolean(); }

	public string DeserializeString()
	{
		int len = m_cReader.ReadInt32();
		return len < 0 ? null : Encoding.UTF8.GetString(m_cReader.ReadBytes(len));
	}
}
