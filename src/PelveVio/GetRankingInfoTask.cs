/*
 * Asks for one page of ranking data, chosen by a rank type and a starting rank, then relays the
 * reply. The constructor keeps both numbers and calls Next on the manager. Start, gated on
 * StartCode, sends them with the task Id. Execute waits for 4502, then parses the reply and
 * forwards it to m_hostNet.
 */
namespace PelveVio
{
    public class GetRankingInfoTask : TransactionTask
    {
        private int m_beginRank;
        private int m_rankType;

        /// <summary>
        /// The arguments arrive as rankType then beginRank and are sent in that same order after
        /// Id; for example (2, 51) sends Id, 2, 51.
        /// </summary>
        public GetRankingInfoTask(int rankType, int beginRank)
                : base(6000)
        {
            SetName(GetType().Name);
            m_beginRank = beginRank;
            m_rankType = rankType;
            Singleton<TransactionTaskManager>.Instance.Next();
        }

        public override void Start(int DoNotCallThisFunction)
        {
            if (Singleton<TransactionTaskManager>.Instance.StartCode != DoNotCallThisFunction)
            {
                return;
            }
            base.Start(DoNotCallThisFunction);
            KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.Send(new HS_C_Packet.SND_C2HS_GET_RANKING(Id, m_rankType, m_beginRank));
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
                case 4502:
                {
                    var pkt = new HS_C_Packet.PKT_HS2C_GET_RANKING(ref reader);
                    return HANDLE_HS2C_GET_RANKING(ref pkt);
                }
                default:
                    return ETransactionResult.ER_Progress;
            }
        }

        public ETransactionResult HANDLE_HS2C_GET_RANKING(ref HS_C_Packet.PKT_HS2C_GET_RANKING pkt)
        {
            KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.RPC_HS2C_GET_RANKING(ref pkt);

            return ETransactionResult.ER_Done;
        }
    }
}
