/*
 * Swaps each material's main color and texture between stored presets. SetMaterialColors selects
 * preset slot − 1 on every material that has enough presets, then calls Refresh, which assigns the
 * selected preset's color and mainTexture.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace IL3DN
{

	[Serializable]
	public class ShaderProperties
	{
		public Color color;
		public Texture2D mainTex;

		public ShaderProperties(Color color, Texture2D mainTex)
		{
			this.color = color;
			this.mainTex = mainTex;
		}
	}

	[Serializable]
	public class MaterialProperties
	{
		public Material meterial;
		public List<ShaderProperties> properties;
		public int selectedProperty;

		public MaterialProperties(Material material)
		{
			meterial = material;
			properties = new List<ShaderProperties>();
		}
	}

	[RequireComponent(typeof(IL3DN_ColorController))]
	public class IL3DN_ColorManagerTextures : MonoBehaviour
	{
		public List<MaterialProperties> materials = new List<MaterialProperties>();

		public void Refresh()
		{
			for (int i = 0; i < materials.Count; i++)
			{
				// Reads the preset at selectedProperty, and the presets list starts empty, so each
				// material needs at least one preset before Refresh runs.
				materials[i].meterial.color = materials[i].properties[materials[i].selectedProperty].color;
				materials[i].meterial.mainTexture = materials[i].properties[materials[i].selectedProperty].mainTex;
			}
		}

		public void SetMaterialColors(int slot)
		{
			for (int i = 0; i < materials.Count; i++)
			{
				// For example, slot 2 on a material with only 1 preset leaves that material
				// unchanged.
				if (materials[i].properties.Count > (slot - 1))
				{
					materials[i].selectedProperty = (slot - 1);
				}
			}
			Refresh();
		}
	}
}
