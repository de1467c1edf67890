/*
 * Reads typed values in order from a window of a byte array. The window starts at offset and is
 * size bytes long, and m_index is a cursor inside it. Each Read checks that the value fits within
 * size, decodes it with BitConverter in the machine's byte order, and advances the cursor only on
 * success. Strings are a 2-byte byte count followed by UTF-16 little-endian bytes, the layout
 * PacketWriter produces. As a struct, a copy carries its own cursor, so reading through a copy
 * does not advance the original.
 */
using System;
using System.Text;

namespace PelveVio
{
    public struct PacketReader
    {
        private byte[] m_buffer;
        private int m_index;
        
        private int m_offset;
        private int m_size;
        
        /// <summary>
        /// size is measured from offset and is not checked against buffer.Length. Only a null
        /// buffer is rejected here.
        /// </summary>
        public PacketReader(ref byte[] buffer, int offset, int size)
        {
            if (buffer == null)
                throw new System.Exception("Read Packet: Buffer is null");

            m_buffer = buffer;
            m_offset = offset;
            m_size = size;
            m_index = 0;
        }

        public void Read(out bool param)
        {
            // Each bound compares the end of the read with size. With size 6 and index 4, a 2-byte
            // value fits, but a 4-byte int would end at 8 and throws.
            if (m_size >= sizeof(bool) + m_index)
            {
                param = BitConverter.ToBoolean(m_buffer, m_offset + m_index);
                m_index += sizeof(bool);
            }
            else
                throw new System.Exception("Read Packet: Out Of Bounds");
        }

        public void Read(out char param)
        {
            if (m_size >= sizeof(char) + m_index)
            {
                // A char is 2 bytes, one UTF-16 code unit.
                param = BitConverter.ToChar(m_buffer, m_offset + m_index);
                m_index += sizeof(char);
            }
            else
                throw new System.Exception("Read Packet: Out Of Bounds");
        }

        public void Read(out byte param)
        {
            if (m_size >= sizeof(byte) + m_index)
            {
                param = (byte)m_buffer[m_offset + m_index];
                m_index += sizeof(byte);
            }
            else
                throw new System.Exception("Read Packet: Out Of Bounds");
        }
        public void Read(out sbyte param)
        {
            if (m_size >= sizeof(sbyte) + m_index)
            {
                // Reinterprets the raw byte, so 0xFF reads as -1.
                param = (sbyte)m_buffer[m_offset + m_index];
                m_index += sizeof(sbyte);
            }
            else
                throw new System.Exception("Read Packet: Out Of Bounds");
        }

        public void Read(out Int16 param)
        {
            if (m_size >= sizeof(Int16) + m_index)
            {
                param = BitConverter.ToInt16(m_buffer, m_offset + m_index);
                m_index += sizeof(Int16);
            }
            else
                throw new System.Exception("Read Packet: Out Of Bounds");
        }
        public void Read(out UInt16 param)
        {
            if (m_size >= sizeof(UInt16) + m_index)
            {
                param = BitConverter.ToUInt16(m_buffer, m_offset + m_index);
                m_index += sizeof(UInt16);
            }
            else
                throw new System.Exception("Read Packet: Out Of Bounds");
        }

        public void Read(out int param)
        {
            if (m_size >= sizeof(int) + m_index)
            {
                param = BitConverter.ToInt32(m_buffer, m_offset + m_index);
                m_index += sizeof(int);
            }
            else
                throw new System.Exception("Read Packet: Out Of Bounds");
        }
        public void Read(out uint param)
        {
            if (m_size >= sizeof(uint) + m_index)
            {
                param = BitConverter.ToUInt32(m_buffer, m_offset + m_index);
                m_index += sizeof(uint);
            }
            else
                throw new System.Exception("Read Packet: Out Of Bounds");
        }
        public void Read(out Int64 param)
        {
            if (m_size >= sizeof(Int64) + m_index)
            {
                param = BitConverter.ToInt64(m_buffer, m_offset + m_index);
                m_index += sizeof(Int64);
            }
            else
                throw new System.Exception("Read Packet: Out Of Bounds");
        }
        public void Read(out UInt64 param)
        {
            if (m_size >= sizeof(UInt64) + m_index)
            {
                param = BitConverter.ToUInt64(m_buffer, m_offset + m_index);
                m_index += sizeof(UInt64);
            }
            else
                throw new System.Exception("Read Packet: Out Of Bounds");
        }

        public void Read(out float param)
        {
            if (m_size >= sizeof(float) + m_index)
            {
                param = BitConverter.ToSingle(m_buffer, m_offset + m_index);
                m_index += sizeof(float);
            }
            else
                throw new System.Exception("Read Packet: Out Of Bounds");
        }
        public void Read(out double param)
        {
            if (m_size >= sizeof(double) + m_index)
            {
                param = BitConverter.ToDouble(m_buffer, m_offset + m_index);
                m_index += sizeof(double);
            }
            else
                throw new System.Exception("Read Packet: Out Of Bounds");
        }

        /// <summary>
        /// A prefix of 4 followed by 4 bytes decodes to a two-character string and moves the cursor
        /// by 6. A zero prefix yields an empty string. If the prefix fits but the body does not,
        /// the cursor has already moved past the prefix when the exception is thrown.
        /// </summary>
        public void Read(out string param)
        {
            UInt16 len = 0;
            this.Read(out len);

            if (0 <= len)
            {
                if (m_size >= len + m_index)
                {
                    param = Encoding.Unicode.GetString(m_buffer, m_offset + m_index, len);
                    m_index += len;
                }
                else
                    throw new System.Exception("Read Packet: Out Of Bounds");
            }
            else
                throw new System.Exception("Read Packet: Zero String Length");
        }

        /// <summary>
        /// Copies into buffer from its index 0, so buffer must hold at least length bytes. A zero
        /// length throws before any bounds check.
        /// </summary>
        public void Read(ref byte[] buffer, int length)
        {
            if (0 == length)
                throw new System.Exception("Read Packet: Zero Byte To Read");

            if (m_size >= length + m_index)
            {
                Buffer.BlockCopy(m_buffer, m_offset + m_index, buffer, 0, length);
                m_index += length;
            }
            else
                throw new System.Exception("Read Packet: Out Of Bounds");
        }
    }
}
