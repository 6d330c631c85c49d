/*
 * Payload with a fixed sync type that carries hero GameObjects and the camera that renders them.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcSyncSendInfo_VisitInfo : fcSyncSendInfoBase
{
	public	List<GameObject>	_heroObjs = new List<GameObject>();
	public	Camera				_renderViewCam;

	public	override fcE_SyncSpecific	p_type	{ get { return fcE_SyncSpecific.Hero_Lobby_ReturnCharacterObj; } }

	public	void SetInfo(List<GameObject> lst, Camera renderCam)
	{
		// AddRange appends, so calling SetInfo twice collects both lists; a null list throws
		// ArgumentNullException.
		_heroObjs.AddRange(lst);
		_renderViewCam = renderCam;
	}
}
