/*
 * Sends a guild dungeon leave request with one integer flag and relays the answer. The constructor
 * stores the flag and calls Next on the manager. Start is gated on StartCode and sends Id with the
 * flag after base.Start. Execute waits for protocol 11035.
 */
namespace PelveVio
{
    class LeaveGuildDungeonTask : TransactionTask
    {
        /// <summary>
        /// Held as an int rather than a bool and sent unchanged, so any value the caller passes,
        /// not only 0 or 1, reaches the request.
        /// </summary>
        private int m_isAlive;

        public LeaveGuildDungeonTask(int isAlive)
                : base(6000)
        {
            m_isAlive = isAlive;

            SetName(GetType().Name);
            Singleton<TransactionTaskManager>.Instance.Next();
        }

        public override void Start(int DoNotCallThisFunction)
        {
            if (Singleton<TransactionTaskManager>.Instance.StartCode != DoNotCallThisFunction)
            {
                return;
            }

            base.Start(DoNotCallThisFunction);
            KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.Send(new HS_C_Packet.SND_C2HS_LEAVE_GUILD_DUNGEON(Id, m_isAlive));
        }

        public override void Success()
        {
            base.Success();
        }

        public override void Error()
        {
        }

        public override ETransactionResult Execute(ushort protocol, ref PacketReader reader)
        {
            switch (protocol)
            {
                case 11035:
                {
                    var pkt = new HS_C_Packet.PKT_HS2C_LEAVE_GUILD_DUNGEON(ref reader);
                    return HANDLE_HS2C_LEAVE_GUILD_DUNGEON(ref pkt);
                }
                default:
                    return ETransactionResult.ER_Progress;
            }
        }

        public ETransactionResult HANDLE_HS2C_LEAVE_GUILD_DUNGEON(ref HS_C_Packet.PKT_HS2C_LEAVE_GUILD_DUNGEON pkt)
        {
            KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.RPC_HS2C_LEAVE_GUILD_DUNGEON(ref pkt);

            return ETransactionResult.ER_Done;
        }
    }
}
