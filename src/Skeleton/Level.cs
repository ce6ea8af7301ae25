// SKELETON (temporary): compile-only declarations of the level-items area; each is replaced by its real class and deleted from here.
using System;
using UnityEngine;

public class RuntimeItemRoot : MonoBehaviour
{
    public Bounds itemBounds;
    public virtual void Initialize() => throw new NotImplementedException();
}

public class ItemRootProperties<T> : MonoBehaviour where T : RuntimeItemRoot
{
    public virtual void SetProperties(T root) => throw new NotImplementedException();
}

public abstract class ItemLayoutMetadata : MonoBehaviour
{
    public abstract ItemLayoutController GetController();
}

public class ItemLayoutController
{
    public virtual int GetWeight() => throw new NotImplementedException();
}

public abstract class ItemReferenceMetadata : MonoBehaviour
{
    public abstract ItemReferenceController GetController();
}

public class ItemReferenceController
{
    public virtual float GetProbability() => throw new NotImplementedException();
}

public enum Difficulty { Easy, Medium, Hard }

public class ItemFactory : MonoBehaviorSingleton<ItemFactory>
{
    public RuntimeItemRoot BuildItem(Quaternion rotation, Vector3 forward, Vector3 lightDir, string rootItemId) => throw new NotImplementedException();
    public void RecycleGameObject(DynamicObjectPoolable poolable) => throw new NotImplementedException();
}

public class LevelRandomManager : MonoBehaviorSingleton<LevelRandomManager>
{
    public int GetWeightForDiffInCurrentLevel(int difficulty) => throw new NotImplementedException();
    public void SetConnectorsToInstantiate(int count) => throw new NotImplementedException();
    public void SetCurrentSurvivalLocation(int id) => throw new NotImplementedException();
    public void reset(bool a, bool b) => throw new NotImplementedException();
    /// <summary>The placed chunk whose bounds hold the position (height ignored), or null. Used by MissionManager.IsCurrentChunkEnd.</summary>
    public ChunkItemRoot GetChunkAt(Vector3 position) => throw new NotImplementedException();
}

public class BossBehavior : MonoBehaviour { }

public class MonsterBehaviour : MonoBehaviour
{
    public void Reset() => throw new NotImplementedException();
}

public class PoolGameObject { }

public class ExtendablePool<T> { }
