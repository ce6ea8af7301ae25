/*
 * Data types that describe placeable items: enums for kind, occlusion shape, anchor plane and
 * biome, plus structs for geometry and child references. ItemData holds its own bounds, mesh
 * arrays and material, along with a references array of ItemReferenceData. Each reference points
 * at another item through itemIndex and gives a transform, plus ranges for procedural placement.
 */
using System;
using UnityEngine;

/// <summary>
/// None is the first member and so is zero, which means a default ItemData has type None.
/// </summary>
public enum ItemType
{
	None,
	Chunk,
	Decoration,
	Obstacle,
	Floor,
	Enemy,
	CoinPath,
	Collectable,	// - informs that given GameObject is Collectable
	InGame			// - informs that given GameObject is functionality
}

public enum OcclusionType
{
	AABB,
	Sphere
}

public enum ItemAnchorPlane
{
	POSITIVE_X,
	POSITIVE_Y,
	POSITIVE_Z,
	NEGATIVE_X,
	NEGATIVE_Y,
	NEGATIVE_Z
}

public enum ItemBiome
{
	None,
	Global
}

/// <summary>
/// These are value types, so an element copied out of references must be written back for changes
/// to stick.
/// </summary>
public struct ItemReferenceData
{
	public Matrix4x4 transform;
	public int itemIndex;
	public int maxChildDepth;
	public bool affectBoundingBox;
	public ItemReferenceController metadata;
	public float probability;
	public bool procedural;
	public bool uniformScale;
	public ItemAnchorPlane anchorPlane;
	public Bounds availableProceduralVolume;
	public bool randomOrientation;
	public Vector3 randomPositionAmplitude;
	public Vector3 randomRotationAmplitude;
	public Vector3 randomScaleAmplitude;
	public int[] availableItemIndicesByTag;
}

[Serializable]
public struct ItemData
{
	public int itemIndex;
	public string itemId;
	public bool dynamic;
	public string itemTag;
	public ItemType type;
	public ItemAnchorPlane anchorPlane;
	public ItemReferenceData[] references;
	public ItemLayoutController[] layoutMetadata;
	public int[] layoutOffsets;
	public Bounds itemBounds;
	public float itemVolume;
	public Collider[] staticColliders;
	public Material material;
	public Color emissiveColor;
	public int[] triangles;
	public Vector3[] vertices;
	public Vector3[] normals;
	public Vector2[] uv;
	public Color[] colors;
	public bool castAO;
	public bool receiveAO;
	public bool smoothAO;
	public OcclusionType occlusionType;
	public float sizeMultiplier;
}
