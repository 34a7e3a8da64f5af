/*
 * Scrolls a material's texture vertically. Every five seconds the phase grows by 0.1; past 1 it
 * wraps to 0 and the offset drops by one whole unit. AWE.Fade then adjusts the offset by reference
 * from the phase.
 */
using UnityEngine;

public class Spam : MonoBehaviour {
	float reklamaOffset = 0;
	float reklOfsTimer = 0;
	float reklamaOffsetPhase = 0;
	public Material rekl;

	void Start () {
	
	}
	
	void FixedUpdate () {
		rekl.mainTextureOffset = new Vector2 (0, reklamaOffset);
		reklOfsTimer += Time.deltaTime;
		
		if (reklOfsTimer > 5)
		{
			reklOfsTimer = 0;
			reklamaOffsetPhase += 0.1f;
			
			if (reklamaOffsetPhase > 1)
			{
				reklamaOffsetPhase = 0;
				reklamaOffset -= 1;
			}
		}
		
		AWE.Fade (ref reklamaOffset, reklamaOffsetPhase, 0.1f);
	}
}
