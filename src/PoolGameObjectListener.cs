/// <summary>
/// Notified when a PoolGameObject is retrieved from or returned to a pool.
/// </summary>
public interface PoolGameObjectListener
{
	void OnRetrieve(PoolGameObject go);
	void OnReturn(PoolGameObject go);
}
