// Stand-in for PUN's PhotonView and Photon.MonoBehaviour: RPCs are recorded and reach only local objects.
using System.Collections.Generic;
using UnityEngine;

public class PhotonView : UnityEngine.MonoBehaviour
{
	public static PhotonView Get(Component component) { return component.GetComponent<PhotonView>(); }

	public void RPC(string methodName, PhotonTargets target, params object[] parameters)
	{
		PhotonNetwork.SentRPCs.Add(new KeyValuePair<string, object[]>(methodName, parameters));
		// Unlike PUN, which sends the call over the network, this stub passes on only All and
		// AllBuffered calls, and only locally.
		if (target == PhotonTargets.All || target == PhotonTargets.AllBuffered) PhotonNetwork.Deliver(gameObject, methodName, parameters);
	}
}

namespace Photon
{
	public class MonoBehaviour : UnityEngine.MonoBehaviour
	{
		public PhotonView photonView { get { return PhotonView.Get(this); } }
	}
}
