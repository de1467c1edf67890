/*
 * Requests guild information with no argument but the task Id, and relays the reply. The
 * constructor names the task and calls Next on the manager. Start sends only when its argument
 * matches StartCode. Execute returns ER_Progress for unrelated protocols and handles 11006.
 */
namespace PelveVio
{
    public class GetGuildInfoTask : TransactionTask
    {
        public GetGuildInfoTask()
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
            KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.Send(new HS_C_Packet.SND_C2HS_GUILD_GET_GUILD_INFO(Id));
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
                case 11006:
                {
                    // The reply is parsed from the same reader Execute received and handed on by
                    // ref to m_hostNet before ER_Done is returned.
                    var pkt = new HS_C_Packet.PKT_HS2C_GUILD_GET_GUILD_INFO(ref reader);
                    return HANDLE_HS2C_GUILD_GET_GUILD_INFO(ref pkt);
                }
                default:
                    return ETransactionResult.ER_Progress;
            }
        }

        public ETransactionResult HANDLE_HS2C_GUILD_GET_GUILD_INFO(ref HS_C_Packet.PKT_HS2C_GUILD_GET_GUILD_INFO pkt)
        {
            KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.RPC_HS2C_GUILD_GET_GUILD_INFO(ref pkt);

            return ETransactionResult.ER_Done;
        }
    }
}
