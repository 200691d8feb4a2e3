using UnityEngine;

/// <summary>
/// Base of the objects a pool reuses; init() readies one each time it is taken out.
/// </summary>
public class PoolObject : MonoBehaviour {

	public virtual void init() {
	}
}
