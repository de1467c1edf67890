// Plain stand-in for the A* Pathfinding Project's AstarData: keeps the serialized graphs it is
// given; nothing reads them.
namespace Pathfinding
{
	public class AstarData
	{
		private byte[] m_graphBytes;

		public void DeserializeGraphs(byte[] bytes)
		{
			m_graphBytes = bytes;
		}
	}
}
