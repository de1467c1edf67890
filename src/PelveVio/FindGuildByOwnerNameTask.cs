/*
 * Looks up guilds by owner name and relays the result. The constructor keeps the name and calls
 * Next on the manager. Start is gated on the manager's StartCode, runs base.Start, then sends the
 * task Id with the name. Execute waits for protocol 11025, parses that reply, hands it to
 * m_hostNet and returns ER_Done.
 */
namespace PelveVio
{
    public class FindGuildByOwnerNameTask : TransactionTask
    {
        private string m_ownerName;

        public FindGuildByOwnerNameTask(string ownerName)
                : base(6000)
        {
            m_ownerName = ownerName;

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
            KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.Send(new HS_C_Packet.SND_C2HS_GUILD_FIND_GUILD_BY_OWNERNAME(Id, m_ownerName));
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
                // Only 11025 reads from the reader; for every other protocol the reader is left
                // untouched and ER_Progress keeps the task waiting.
                case 11025:
                {
                    var pkt = new HS_C_Packet.PKT_HS2C_GUILD_FIND_GUILD_BY_OWNERNAME(ref reader);
                    return HANDLE_HS2C_GUILD_FIND_GUILD_BY_OWNERNAME(ref pkt);
                }
                default:
                    return ETransactionResult.ER_Progress;
            }
        }

        public ETransactionResult HANDLE_HS2C_GUILD_FIND_GUILD_BY_OWNERNAME(ref HS_C_Packet.PKT_HS2C_GUILD_FIND_GUILD_BY_OWNERNAME pkt)
        {
            KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.RPC_HS2C_GUILD_FIND_GUILD_BY_OWNERNAME(ref pkt);

            return ETransactionResult.ER_Done;
        }
    }
}
