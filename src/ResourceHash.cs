/*
 * Keeps process-wide use counts for materials and textures, keyed by the object itself, in two
 * static Hashtables shared by every caller. Add starts a count at 1 or increments it, Remove
 * decrements it, and Get returns 0 for an object never added.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ResourceHash 
{
	//-----------------------------------------------------------------
	[System.NonSerialized]
	public static Hashtable m_MaterialHash = new Hashtable();
	//-----------------------------------------------------------------
	[System.NonSerialized]
	public static Hashtable m_TextureHash = new Hashtable();
	//-----------------------------------------------------------------
	public static void AddMaterial (Material material)
	{
		if (m_MaterialHash.ContainsKey(material))
		{
			int iMatCount = (int)m_MaterialHash[material];
			m_MaterialHash[material] = iMatCount + 1;
		}
		else
		{
			m_MaterialHash[material] = 1;
		}
	}
	//-----------------------------------------------------------------
	public static void RemoveMaterial (Material material)
	{
		// Unknown materials are ignored. Entries are never deleted, so a count can reach 0 or go
		// negative when removes outnumber adds, and the table keeps its reference to the material.
		if (m_MaterialHash.ContainsKey(material))
		{
			int iMatCount = (int)m_MaterialHash[material];
			m_MaterialHash[material] = iMatCount - 1;
		}
	}
	//-----------------------------------------------------------------
	public static int GetMaterialCount (Material material)
	{
		if (!m_MaterialHash.ContainsKey(material))
			return 0;
		return (int)m_MaterialHash[material];
	}
	//-----------------------------------------------------------------
	public static void AddTexture (Texture texture)
	{
		if (m_TextureHash.ContainsKey(texture))
		{
			int iTexCount = (int)m_TextureHash[texture];
			m_TextureHash[texture] = iTexCount + 1;
		}
		else
		{
			m_TextureHash[texture] = 1;
		}
	}
	//-----------------------------------------------------------------
	public static void RemoveTexture (Texture texture)
	{
		// Follows the same rules as RemoveMaterial: only known textures change, and their counts
		// may drop to zero or below.
		if (m_TextureHash.ContainsKey(texture))
		{
			int iTexCount = (int)m_TextureHash[texture];
			m_TextureHash[texture] = iTexCount - 1;
		}
	}
	//-----------------------------------------------------------------
	public static int GetTextureCount (Texture texture)
	{
		if (!m_TextureHash.ContainsKey(texture))
			return 0;
		return (int)m_TextureHash[texture];
	}
}
