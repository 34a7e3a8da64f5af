// Stand-in for the Photon3Unity3D types src names: the Hashtable of room properties.
using System.Collections.Generic;

namespace ExitGames.Client.Photon
{
	public class Hashtable : Dictionary<object, object> { }
}

namespace ExitGames.Client.Photon.Lite { }
