/*
 * The self-referencing constraint ties T to PoolableObject<T>, so OnRetrieve receives a pool typed
 * for T.
 */
using UnityEngine;

public interface PoolableObject<T> where T : MonoBehaviour, PoolableObject<T>
{
	void OnRetrieve(ExtendablePool<T> pool);
	void OnReturn();
}
