/*
 * Readies a pooled zombie for reuse: random body, restarted fall animation, fixed starting x.
 */
using UnityEngine;

public class ZombiePoolObject : PoolObject {
	
	public ZombieRandomBody variableBody;
	
	public string animationName = "zombie_fallen";
	
	public float appearingCoordinateX = 5;
	
	public override void init() {
		
		variableBody.reset();
		
		// Rewinding first makes a reused zombie replay from the start.
		gameObject.animation.Rewind(animationName);
		gameObject.animation.Play(animationName);
		
		Vector3 position = gameObject.transform.position;
		
		position.x = appearingCoordinateX;
		
		gameObject.transform.position = position;
		
	}
	
}
