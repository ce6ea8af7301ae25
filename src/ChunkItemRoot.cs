/// <summary>
/// Root component of a level chunk that, on Initialize, gathers its poolable children and its
/// enemies, and hides bosses when the mission's primary objectives check passes. Enemies are kept
/// as transforms so that GetEnemyInLane can pick the nearest active one ahead of the player in a
/// lane, and Reset can restore each of them. Recycle returns every poolable child to the item
/// factory. Initialize must run before Recycle, because the poolable array is only filled there.
/// </summary>
public class ChunkItemRoot : RuntimeItemRoot
{
    public bool IsEnd;

    /// <summary>
    /// Holds one transform per MonsterBehaviour found under the chunk, in GetComponentsInChildren
    /// order, not one per lane; it stays null when no monster exists.
    /// </summary>
    public UnityEngine.Transform[] EnemiesPerLane;

    DynamicObjectPoolable[] dynamicObjectPoolable;

    public override void Initialize()
    {
        base.Initialize();

        // Passing true includes inactive children, so pooled objects that are currently disabled
        // are still recycled.
        dynamicObjectPoolable = GetComponentsInChildren<DynamicObjectPoolable>(true);

        // disable bosses
        if (MonoBehaviorSingleton<MissionManager>.Instance.CheckPrimaryObjectives()) // if primary objectives
        {
            BossBehavior[] bossesBehaviors = GetComponentsInChildren<BossBehavior>(true);

            if (bossesBehaviors != null && bossesBehaviors.Length > 0)
            {
                foreach (BossBehavior bb in bossesBehaviors)
                {
                    // The boss's parent object is deactivated rather than the boss itself, so
                    // everything under that parent is hidden too.
                    bb.transform.parent.gameObject.SetActive(false);
                }
            }
        }

        MonsterBehaviour[] monsterBehaviors = GetComponentsInChildren<MonsterBehaviour>(true);
        if (monsterBehaviors != null && monsterBehaviors.Length > 0)
        {
            EnemiesPerLane = new UnityEngine.Transform[monsterBehaviors.Length];
            for (int i = 0; i < monsterBehaviors.Length; i++)
            {
                EnemiesPerLane[i] = monsterBehaviors[i].transform;
            }
        }
    }

    public void Reset()
    {
        if (EnemiesPerLane != null && EnemiesPerLane.Length > 0)
        {
            foreach (UnityEngine.Transform t in EnemiesPerLane)
            {
                if (t.GetComponent<MonsterBehaviour>())
                {
                    t.GetComponent<MonsterBehaviour>().Reset();
                }
            }
        }
    }

    public void Recycle()
    {
        for (int i = 0; i < dynamicObjectPoolable.Length; i ++)
        {
            dynamicObjectPoolable[i].Recycle();
        }
    }

    public bool IsInsideBounds(UnityEngine.Vector3 pos)
    {
        // Flattening y to 0.5 lets only x and z decide containment; the point is shifted by the
        // chunk position only, so the bounds ignore rotation and scale.
        pos.y = .5f;
        return itemBounds.Contains(pos - transform.position);
    }

    public UnityEngine.Transform GetEnemyInLane(int lane)
    {
        UnityEngine.Transform ret = null;

        if (EnemiesPerLane != null && EnemiesPerLane.Length > 0)
        {
            float minZ = float.MaxValue;

            // Lane centres are 3.5 apart around the middle lane: if MiddleLane were 2, lane 0
            // gives x = -7 and lane 3 gives x = 3.5.
            float x = (lane - MovementHelper.MiddleLane) * 3.5f;

            for (int i = 0; i < EnemiesPerLane.Length; i++)
            {
                if (EnemiesPerLane[i].gameObject.activeInHierarchy)
                {
                    // A tolerance of 1.4 keeps neighbouring lanes, which are 3.5 apart, from
                    // overlapping.
                    if (UnityEngine.Mathf.Abs(x - EnemiesPerLane[i].position.x) < 1.4f)
                    {
                        // Only enemies strictly ahead of the player in z count; the closest one
                        // wins, and null is returned if none qualify.
                        if (EnemiesPerLane[i].position.z > CharHelper.GetPlayerTransform().position.z)
                        {
                            float dist = UnityEngine.Mathf.Abs(CharHelper.GetPlayerTransform().position.z - EnemiesPerLane[i].position.z);
                            if (dist < minZ)
                            {
                                ret = EnemiesPerLane[i];
                                minZ = dist;
                            }
                        }
                    }
                }
            }
        }

        return ret;
    }
}
