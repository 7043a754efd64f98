/*
 * Takes the dole claim reply and returns true without reading it.
 */
using QWLib;

namespace QWPacket
{
	public class RecvGetDole : RecvMsgBase
	{
		protected override bool OnRecv()
		{
			return true;
		}
	}
}
