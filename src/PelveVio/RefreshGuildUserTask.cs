/*
 * Sends a guild user refresh request carrying only the task Id and relays the reply. The
 * constructor names the task and calls Next on the manager. Start sends only when its argument
 * matches StartCode. Execute returns ER_Progress for other protocols.
 */
namespace PelveVio
{
    class RefreshGuildUserTask : TransactionTask
    {
        public RefreshGuildUserTask()
                : base(6000)
        {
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
            KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.Send(new HS_C_Packet.SND_C2HS_GUILD_REFRESH_USER(Id));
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
                // Only this protocol is parsed; the reply goes to m_hostNet and ER_Done is
                // returned.
                case 11037:
                {
                    var pkt = new HS_C_Packet.PKT_HS2C_GUILD_REFRESH_USER(ref reader);
                    // The parsed reply is handed to m_hostNet and ER_Done is returned.
                    return HANDLE_HS2C_GUILD_REFRESH_USER(ref pkt);
                }
                default:
                    return ETransactionResult.ER_Progress;
            }
        }

        public ETransactionResult HANDLE_HS2C_GUILD_REFRESH_USER(ref HS_C_Packet.PKT_HS2C_GUILD_REFRESH_USER pkt)
        {
            KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.RPC_HS2C_GUILD_REFRESH_USER(ref pkt);

            return ETransactionResult.ER_Done;
        }
    }
}
