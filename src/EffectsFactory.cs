using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Gives effects by name from the prefabs in Prefabs/Effects, reusing the stopped ones.
/// </summary>
public class EffectsFactory
{
    private static EffectsFactory instance;

    public static EffectsFactory Instance
    {
        get
        {
            if (instance == null)
                instance = new EffectsFactory();
            return instance;
        }
    }

    private Dictionary<string, List<PoolableParticles>> pools = new Dictionary<string, List<PoolableParticles>>();

    /// <summary>
    /// A playing effect, or null when there is no such prefab.
    /// </summary>
    public PoolableParticles GetEffect(string name)
    {
        var pool = GetPool(name);
        // Effects destroyed with their parent are dropped.
        pool.RemoveAll(p => p == null);
        PoolableParticles effect;
        if (pool.Count > 0)
        {
            effect = pool[pool.Count - 1];
            pool.RemoveAt(pool.Count - 1);
        }
        else
        {
            var prefab = Resources.Load<GameObject>("Prefabs/Effects/" + name);
            if (prefab == null)
                return null;
            var go = Object.Instantiate(prefab) as GameObject;
            effect = go.GetComponent<PoolableParticles>();
            effect.effectName = name;
        }
        effect.Play();
        return effect;
    }

    internal void Recycle(PoolableParticles effect)
    {
        if (effect.effectName != null)
            GetPool(effect.effectName).Add(effect);
    }

    private List<PoolableParticles> GetPool(string name)
    {
        List<PoolableParticles> pool;
        if (!pools.TryGetValue(name, out pool))
        {
            pool = new List<PoolableParticles>();
            pools[name] = pool;
        }
        return pool;
    }
}
