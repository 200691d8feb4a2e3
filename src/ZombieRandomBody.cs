/*
 * Shows one randomly chosen body variant, deactivating every other variant.
 */
using UnityEngine;
using System.Collections.Generic;

public class ZombieRandomBody : MonoBehaviour {
	
	public List<GameObject> bodyVariants;
	
	#region Public Methods
	
	public void reset() {
		
		// Max is exclusive: three variants give id 0, 1 or 2.
		int randID = Random.Range(0, bodyVariants.Count);
		
		setBody(randID);
		
	}
	
	public void setBody(int id) {
		
		int i = 0;
		
		foreach(GameObject body in bodyVariants) {
			if(i == id) {
				body.SetActive(true);
			} else {
				body.SetActive(false);
			}
			i++;
		}
		
	}
	
	#endregion
}
