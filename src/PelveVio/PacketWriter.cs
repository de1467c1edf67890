/*
 * Serializes a packet into a SendBuffer. PreBuild reserves the header, the Write overloads append
 * values at the cursor, and PostBuild stamps the total length into the header and copies it over
 * the reserved bytes. All values go through BitConverter in machine byte order, and strings use
 * the length-prefixed UTF-16 layout that PacketReader reads. Being a struct, copies share the
 * buffer but not the cursor, so writes made through a copy do not count in the original's index.
 */
using System;
using System.Text;

namespace PelveVio
{
    public struct PacketWriter
    {
        // Packet Buffer (자동으로 pool로부터 할당)
        private SendBuffer m_buffer;
        // 쓰기 Data 의 Packet Buffer Index
        private int m_index;

        // packet header
        public NetHeader m_netHeader;

        //////////////////////////////////////////////////////////////////////////
        public int CurrentIndex
        {
            get { return m_index; }
        }
        public SendBuffer GetBuffer
        {
            get { return m_buffer; }
        }
        public SendBuffer SetBuffer
        {
            set { m_buffer = value; }
        }

        //////////////////////////////////////////////////////////////////////////
        public PacketWriter(SendBuffer buffer = null)
        {
            // Without a buffer argument, one is taken from ObjPoolMgr.sendBufferPool. If that
            // yields null, the constructor throws.
            if (null != buffer)
            {
                m_buffer = buffer;
            }
            else
            {
                m_buffer = ObjPoolMgr.sendBufferPool.Allocate();
            }

            m_index = 0;

            if (null == m_buffer)
                throw new System.Exception("Write Packet: Buffer is null");

            m_netHeader = new NetHeader();
        }
        /// <summary>
        /// Must be the first write, because PostBuild copies the header to the buffer's Offset
        /// rather than to wherever PreBuild put it.
        /// </summary>
        public void PreBuild()
        {
            this.Write(m_netHeader.GetBytes(), NetHeader.GetSizeOf());
        }
        public void PostBuild()
        {
            // m_length becomes the cursor, which is the whole packet size including the header. A
            // header plus one int and the string "Hi" (2 + 4 bytes) gives the header size + 10.
            // The value is stored as UInt16.
            m_netHeader.m_length = (UInt16)m_index;
            Buffer.BlockCopy(m_netHeader.GetBytes(), 0, m_buffer.StreamBuffer, m_buffer.Offset, NetHeader.GetSizeOf());
        }

        public void Write(bool param)
        {
            this.Write(BitConverter.GetBytes(param), sizeof(bool));
        }
        public void Write(char param)
        {
            this.Write(BitConverter.GetBytes(param), sizeof(char));
        }

        public void Write(byte param)
        {
            // Widened to Int16, so BitConverter yields two bytes, of which only the first is
            // copied. On a little-endian machine that first byte is the value.
            this.Write(BitConverter.GetBytes((Int16)param), sizeof(byte));
        }
        public void Write(sbyte param)
        {
            this.Write(BitConverter.GetBytes((Int16)param), sizeof(sbyte));
        }
        
        public void Write(Int16 param)
        {
            this.Write(BitConverter.GetBytes(param), sizeof(Int16));
        }
        public void Write(UInt16 param)
        {
            this.Write(BitConverter.GetBytes(param), sizeof(UInt16));
        }

        public void Write(int param)
        {
            this.Write(BitConverter.GetBytes(param), sizeof(int));
        }
        public void Write(UInt32 param)
        {
            this.Write(BitConverter.GetBytes(param), sizeof(UInt32));
        }

        public void Write(Int64 param)
        {
            this.Write(BitConverter.GetBytes(param), sizeof(Int64));
        }
        public void Write(UInt64 param)
        {
            this.Write(BitConverter.GetBytes(param), sizeof(UInt64));
        }

        public void Write(float param)
        {
            this.Write(BitConverter.GetBytes(param), sizeof(float));
        }
        public void Write(double param)
        {
            this.Write(BitConverter.GetBytes(param), sizeof(double));
        }
        public void Write(string param)
        {
            // The prefix is 2 bytes per char, matching Encoding.Unicode: "Hi" writes 4, then 4
            // bytes. An empty string writes only the zero prefix.
            UInt16 len = (UInt16)(2 * param.Length);
            this.Write(len);
            
            if (0 < len)
                this.Write(Encoding.Unicode.GetBytes(param), (int)len);
        }
        
        public void Write(Byte[] src, int length)
        {
            if (0 == length)
                throw new System.Exception("Write Packet: Zero Byte To Write");

            // The bound is m_buffer.Size, and data is copied at m_buffer.Offset + m_index.
            // m_buffer.Length follows the cursor after every write. On failure nothing is copied
            // and the cursor stays where it was.
            if (m_buffer.Size >= length + m_index)
            {
                Buffer.BlockCopy(src, 0, m_buffer.StreamBuffer, m_buffer.Offset + m_index, length);
                m_index += length;

                m_buffer.Length = m_index;
            }
            else
                throw new System.Exception(string.Format("Write Packet: Out Of Bounds. m_buffer.Size({0}), m_index({1}), src length({2})", m_buffer.Size, m_index, length));
        }
    };
}
