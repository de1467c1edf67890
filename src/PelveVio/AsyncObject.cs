/*
 * Carries the socket and event type for an asynchronous network operation. Each subclass fixes its
 * event type in its constructor, and the receive variant also tracks a buffer and offset.
 */
using System.Net.Sockets;

namespace PelveVio
{
    public class AsyncObject
    {
        protected ENetEventType m_netType;
        protected Socket m_socket;


        public AsyncObject()
        {
        }


        public ENetEventType EventType
        {
            get { return m_netType; }
            set { m_netType = value; }
        }
        public Socket WorkSocket
        {
            get { return m_socket; }
            set { m_socket = value; }
        }

        public virtual void Set(Socket socket)
        {
            m_socket = socket;
        }

        public virtual void Clear()
        {

        }
    }


    public class ConnectAsyncObject : AsyncObject
    {
        public ConnectAsyncObject()
        {
            m_netType = ENetEventType.NE_Connected;
        }
    }


    public class RecvAsyncObject : AsyncObject
    {
        protected byte[] m_buffer;
        protected int m_offset;


        public RecvAsyncObject()
        {
            m_netType = ENetEventType.NE_Recv;
            // Calling Clear here gives a new object no buffer and an offset of 0.
            Clear();
        }

        public byte[] RecvBuffer
        {
            get { return m_buffer; }
            set { m_buffer = value; }
        }
        public int Offset
        {
            get { return m_offset; }
            set { m_offset = value; }
        }

        /// <summary>
        /// This overload also stores the buffer and offset. The base one-argument Set leaves them
        /// unchanged.
        /// </summary>
        public void Set(Socket socket, byte[] buffer, int offset)
        {
            base.Set(socket);
            m_buffer = buffer;
            m_offset = offset;
        }

        /// <summary>
        /// Resets only the buffer and offset. The socket stays as it was, because the base Clear
        /// does nothing.
        /// </summary>
        public override void Clear()
        {
            base.Clear();

            m_buffer = null;
            m_offset = 0;
        }
    }
}
