/*
 * Generic pool observer; the constraint requires T to be a MonoBehaviour that pools itself.
 */
using UnityEngine;

public interface PoolListener<T> where T : MonoBehaviour, PoolableObject<T>
{
	void OnObjectRetrieved(PoolableObject<T> obj);
	void OnObjectReturned(PoolableObject<T> obj);
}
