/*
 * Requests community recommendations carrying just the task Id, then relays the answer. The
 * constructor names the task after its class and calls Next on the manager. Start proceeds only
 * when its argument equals StartCode, running base.Start before the send. Execute waits for
 * protocol 2004.
 */
namespace PelveVio
{
    public class GetRecommendCommunityTask : TransactionTask
    {                        
        public GetRecommendCommunityTask()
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
            KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.Send(new HS_C_Packet.SND_C2HS_GET_RECOMMEND_COMMUNITY(Id));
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
                // Only this case consumes the reader: it builds the reply from it, the handler
                // forwards it to m_hostNet, and ER_Done is returned.
                case 2004:
                {
                    var pkt = new HS_C_Packet.PKT_HS2C_GET_RECOMMEND_COMMUNITY(ref reader);
                    return HANDLE_HS2C_GET_RECOMMEND_COMMUNITY(ref pkt);
                }
                default:
                    return ETransactionResult.ER_Progress;
            }
        }

        public ETransactionResult HANDLE_HS2C_GET_RECOMMEND_COMMUNITY(ref HS_C_Packet.PKT_HS2C_GET_RECOMMEND_COMMUNITY pkt)
        {
            KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.RPC_HS2C_GET_RECOMMEND_COMMUNITY(ref pkt);

            return ETransactionResult.ER_Done;
        }
    }
}
