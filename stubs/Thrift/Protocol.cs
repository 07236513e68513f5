// Stand-in for the synchronous C# runtime of Apache Thrift (the old lib/csharp API) that the
// generated protocol structs call. Binary protocol only, with the members the code calls.
using System;
using System.Text;
using Thrift.Transport;

namespace Thrift
{
    public class TException : Exception
    {
        public TException(string message) : base(message) { }
    }
}

namespace Thrift.Protocol
{
    public interface TBase
    {
        void Read(TProtocol iprot);
        void Write(TProtocol oprot);
    }

    public enum TType : byte
    {
        Stop = 0, Bool = 2, Byte = 3, Double = 4, I16 = 6, I32 = 8, I64 = 10,
        String = 11, Struct = 12, Map = 13, Set = 14, List = 15
    }

    public struct TField
    {
        public TField(string name, TType type, short id) { Name = name; Type = type; ID = id; }
        public string Name { get; set; }
        public TType Type { get; set; }
        public short ID { get; set; }
    }

    public struct TStruct
    {
        public TStruct(string name) { Name = name; }
        public string Name { get; set; }
    }

    public struct TList
    {
        public TList(TType elementType, int count) { ElementType = elementType; Count = count; }
        public TType ElementType { get; set; }
        public int Count { get; set; }
    }

    public struct TMap
    {
        public TMap(TType keyType, TType valueType, int count) { KeyType = keyType; ValueType = valueType; Count = count; }
        public TType KeyType { get; set; }
        public TType ValueType { get; set; }
        public int Count { get; set; }
    }

    public class TProtocolException : TException
    {
        public const int INVALID_DATA = 1, NEGATIVE_SIZE = 2, DEPTH_LIMIT = 6;
        public int Type { get; }
        public TProtocolException(int type, string message) : base(message) { Type = type; }
    }

    public abstract class TProtocol
    {
        const int DefaultRecursionLimit = 64;
        int m_iDepth;
        protected TTransport trans;

        protected TProtocol(TTransport trans) { this.trans = trans; }

        public void IncrementRecursionDepth()
        {
            if (++m_iDepth > DefaultRecursionLimit)
                throw new TProtocolException(TProtocolException.DEPTH_LIMIT, "Depth limit exceeded");
        }

        public void DecrementRecursionDepth() { --m_iDepth; }

        public abstract void WriteStructBegin(TStruct struc);
        public abstract void WriteStructEnd();
        public abstract void WriteFieldBegin(TField field);
        public abstract void WriteFieldEnd();
        public abstract void WriteFieldStop();
        public abstract void WriteMapBegin(TMap map);
        public abstract void WriteMapEnd();
        public abstract void WriteListBegin(TList list);
        public abstract void WriteListEnd();
        public abstract void WriteByte(sbyte b);
        public abstract void WriteI16(short i16);
        public abstract void WriteI32(int i32);
        public abstract void WriteI64(long i64);
        public abstract void WriteDouble(double d);
        public abstract void WriteString(string s);

        public abstract TStruct ReadStructBegin();
        public abstract void ReadStructEnd();
        public abstract TField ReadFieldBegin();
        public abstract void ReadFieldEnd();
        public abstract TMap ReadMapBegin();
        public abstract void ReadMapEnd();
        public abstract TList ReadListBegin();
        public abstract void ReadListEnd();
        public abstract bool ReadBool();
        public abstract sbyte ReadByte();
        public abstract short ReadI16();
        public abstract int ReadI32();
        public abstract long ReadI64();
        public abstract double ReadDouble();
        public abstract byte[] ReadBinary();
        public string ReadString() { return Encoding.UTF8.GetString(ReadBinary()); }
    }

    /// <summary>
    /// The Thrift binary protocol: big-endian numbers, strict (versioned) framing is not used since
    /// only bare structs are exchanged.
    /// </summary>
    public class TBinaryProtocol : TProtocol
    {
        readonly byte[] m_buf = new byte[8];

        public TBinaryProtocol(TTransport trans) : base(trans) { }

        void WriteRaw(int count) { trans.Write(m_buf, 0, count); }

        void ReadRaw(int count) { trans.ReadAll(m_buf, 0, count); }

        public override void WriteStructBegin(TStruct struc) { }
        public override void WriteStructEnd() { }
        public override void WriteFieldBegin(TField field) { WriteByte((sbyte)field.Type); WriteI16(field.ID); }
        public override void WriteFieldEnd() { }
        public override void WriteFieldStop() { WriteByte((sbyte)TType.Stop); }
        public override void WriteMapBegin(TMap map) { WriteByte((sbyte)map.KeyType); WriteByte((sbyte)map.ValueType); WriteI32(map.Count); }
        public override void WriteMapEnd() { }
        public override void WriteListBegin(TList list) { WriteByte((sbyte)list.ElementType); WriteI32(list.Count); }
        public override void WriteListEnd() { }
        public override void WriteByte(sbyte b) { m_buf[0] = (byte)b; WriteRaw(1); }

        public override void WriteI16(short i16)
        {
            m_buf[0] = (byte)(i16 >> 8); m_buf[1] = (byte)i16;
            WriteRaw(2);
        }

        public override void WriteI32(int i32)
        {
            for (int i = 0; i < 4; i++) m_buf[i] = (byte)(i32 >> (24 - 8 * i));
            WriteRaw(4);
        }

        public override void WriteI64(long i64)
        {
            for (int i = 0; i < 8; i++) m_buf[i] = (byte)(i64 >> (56 - 8 * i));
            WriteRaw(8);
        }

        public override void WriteDouble(double d) { WriteI64(BitConverter.DoubleToInt64Bits(d)); }

        public override void WriteString(string s)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(s);
            WriteI32(bytes.Length);
            trans.Write(bytes, 0, bytes.Length);
        }

        /// <summary>
        /// The name here is an empty string, while Thrift's binary protocol, which sends no struct
        /// names, gives a TStruct whose name is null.
        /// </summary>
        public override TStruct ReadStructBegin() { return new TStruct(string.Empty); }
        public override void ReadStructEnd() { }

        public override TField ReadFieldBegin()
        {
            TField field = new TField();
            field.Type = (TType)ReadByte();
            if (field.Type != TType.Stop)
                field.ID = ReadI16();
            return field;
        }

        public override void ReadFieldEnd() { }

        public override TMap ReadMapBegin()
        {
            TType keyType = (TType)ReadByte();
            TType valueType = (TType)ReadByte();
            return new TMap(keyType, valueType, ReadSize());
        }

        public override void ReadMapEnd() { }

        public override TList ReadListBegin()
        {
            TType elementType = (TType)ReadByte();
            return new TList(elementType, ReadSize());
        }

        public override void ReadListEnd() { }
        public override bool ReadBool() { return ReadByte() == 1; }
        public override sbyte ReadByte() { ReadRaw(1); return (sbyte)m_buf[0]; }
        public override short ReadI16() { ReadRaw(2); return (short)((m_buf[0] << 8) | m_buf[1]); }

        public override int ReadI32()
        {
            ReadRaw(4);
            return (m_buf[0] << 24) | (m_buf[1] << 16) | (m_buf[2] << 8) | m_buf[3];
        }

        public override long ReadI64()
        {
            ReadRaw(8);
            long value = 0;
            for (int i = 0; i < 8; i++) value = (value << 8) | m_buf[i];
            return value;
        }

        public override double ReadDouble() { return BitConverter.Int64BitsToDouble(ReadI64()); }

        public override byte[] ReadBinary()
        {
            int size = ReadSize();
            byte[] bytes = new byte[size];
            trans.ReadAll(bytes, 0, size);
            return bytes;
        }

        int ReadSize()
        {
            int size = ReadI32();
            if (size < 0)
                throw new TProtocolException(TProtocolException.NEGATIVE_SIZE, "Negative size " + size);
            return size;
        }
    }

    public static class TProtocolUtil
    {
        /// <summary>Reads past one value of the given type, nested values included.</summary>
        public static void Skip(TProtocol prot, TType type)
        {
            prot.IncrementRecursionDepth();
            try
            {
                switch (type)
                {
                    case TType.Bool: prot.ReadBool(); break;
                    case TType.Byte: prot.ReadByte(); break;
                    case TType.I16: prot.ReadI16(); break;
                    case TType.I32: prot.ReadI32(); break;
                    case TType.I64: prot.ReadI64(); break;
                    case TType.Double: prot.ReadDouble(); break;
                    case TType.String: prot.ReadBinary(); break;
                    case TType.Struct:
                        prot.ReadStructBegin();
                        while (true)
                        {
                            TField field = prot.ReadFieldBegin();
                            if (field.Type == TType.Stop) break;
                            Skip(prot, field.Type);
                            prot.ReadFieldEnd();
                        }
                        prot.ReadStructEnd();
                        break;
                    case TType.Map:
                        TMap map = prot.ReadMapBegin();
                        for (int i = 0; i < map.Count; i++) { Skip(prot, map.KeyType); Skip(prot, map.ValueType); }
                        prot.ReadMapEnd();
                        break;
                    case TType.Set:
                    case TType.List:
                        TList list = prot.ReadListBegin();
                        for (int i = 0; i < list.Count; i++) Skip(prot, list.ElementType);
                        prot.ReadListEnd();
                        break;
                    default:
                        throw new TProtocolException(TProtocolException.INVALID_DATA, "Unknown type " + type);
                }
            }
            finally
            {
                prot.DecrementRecursionDepth();
            }
        }
    }
}

namespace Thrift.Transport
{
    public class TTransportException : TException
    {
        public TTransportException(string message) : base(message) { }
    }

    public abstract class TTransport : IDisposable
    {
        public abstract int Read(byte[] buf, int off, int len);
        public abstract void Write(byte[] buf, int off, int len);

        public int ReadAll(byte[] buf, int off, int len)
        {
            int got = 0;
            while (got < len)
            {
                int ret = Read(buf, off + got, len - got);
                if (ret <= 0)
                    throw new TTransportException("Cannot read, remote side has closed");
                got += ret;
            }
            return got;
        }

        public virtual void Close() { }
        public void Dispose() { Close(); }
    }

    /// <summary>A transport over a pair of streams; either may be null when unused.</summary>
    public class TStreamTransport : TTransport
    {
        protected System.IO.Stream inputStream;
        protected System.IO.Stream outputStream;

        public TStreamTransport(System.IO.Stream inputStream, System.IO.Stream outputStream)
        {
            this.inputStream = inputStream;
            this.outputStream = outputStream;
        }

        public override int Read(byte[] buf, int off, int len)
        {
            if (inputStream == null)
                throw new TTransportException("Cannot read from null inputstream");
            return inputStream.Read(buf, off, len);
        }

        public override void Write(byte[] buf, int off, int len)
        {
            if (outputStream == null)
                throw new TTransportException("Cannot write to null outputstream");
            outputStream.Write(buf, off, len);
        }

        /// <summary>
        /// This only flushes the output stream and leaves it open, and both references are kept.
        /// Thrift's TStreamTransport closes both streams instead.
        /// </summary>
        public override void Close()
        {
            inputStream?.Close();
            outputStream?.Flush();
        }
    }
}
