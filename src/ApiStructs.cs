/*
 * Handles the update-list exchange with the update server: ReqUpdateList sends this client's
 * version code, channel and source, and RecvUpdateList passes the first returned package's version
 * and URL to the update manager, or 0 and an empty string when none.
 */
using QWLib;

public class RecvUpdateList : RecvMsgBase
{
	protected override bool OnRecv()
	{
		FishStructs.UpdateListResponse val = new FishStructs.UpdateListResponse(msgdata);
		if (val.pkg_list.Count == 0)
		{
			MonoManagerBase<UpdateManager, IUpdateManager>.Instance.UpateVersion(0u, string.Empty);
			return true;
		}
		// Only the first entry is used; any further packages in the list are ignored.
		FishStructs.PkgVersionList val2 = val.pkg_list[0];
		MonoManagerBase<UpdateManager, IUpdateManager>.Instance.UpateVersion(val2.version, val2.furl);
		return true;
	}
}
public class ReqUpdateList : ReqMsgBase
{
	public void req()
	{
		FishStructs.UpdateListRequest val = new FishStructs.UpdateListRequest();
		val.version = Singleton<ClientInfo>.Instance.verCode;
		val.channel = Singleton<ClientInfo>.Instance.channel;
		val.source = Singleton<ClientInfo>.Instance.source;
		Send(val, ServerType.UPDATE_SERVER);
	}
}
