/*
 * Cycles the MeshFilter through 38 meshes, one every 0.04 seconds, each instance starting from a
 * random frame 0 to 29.
 */
using UnityEngine;

public class Flagger : MonoBehaviour
{
	public	Mesh[]	Anim = new Mesh[38];


	private	int	frm;
	private	float frmcnt;

	void	Awake()
	{
		frm = Random.Range(0,30);
	}

	void	Update()
	{
		frmcnt += Time.deltaTime;

		if	(frmcnt > 0.04f)
		{
			frmcnt -= 0.04f;

			frm++;

			if	(frm == 38)
			{
				frm = 0;
			}

			GetComponent<MeshFilter>().mesh = Anim[frm];
		}
	}
}
