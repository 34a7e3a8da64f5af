/*
 * Declares one callback taking a PhotonStream and PhotonMessageInfo for implementers.
 */
using UnityEngine;

#pragma warning disable 1591

public interface IPunObservable
{
	void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info);
}
