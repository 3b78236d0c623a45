/*
 * Keeps several sets of named shader colors for each material and writes the selected set into
 * that material. SetMaterialColors chooses a set by a 1-based slot across all materials, then
 * calls Refresh, which calls SetColor for each name and color pair in the chosen set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace IL3DN
{

	[Serializable]
	public class ColorProperty
	{
		public Color color;
		public string name;

		public ColorProperty(Color color, string name)
		{
			this.color = color;
			this.name = name;
		}
	}

	[Serializable]
	public class MaterialColors
	{
		public List<ColorProperty> colors;

		public MaterialColors(Material material)
		{
			colors = new List<ColorProperty>();
		}
	}

	[Serializable]
	public class MultipleColorProperties
	{
		public Material meterial;
		public List<MaterialColors> properties;
		public int selectedProperty;

		public MultipleColorProperties(Material material)
		{
			meterial = material;
			properties = new List<MaterialColors>();
			// The list starts with one empty set, so index 0 is valid as soon as the object is
			// built.
			properties.Add(new MaterialColors(material));
		}
	}

	[RequireComponent(typeof(IL3DN_ColorController))]
	public class IL3DN_ColorManagerEffects : MonoBehaviour
	{
		public List<MultipleColorProperties> materials = new List<MultipleColorProperties>();

		public void Refresh()
		{
			for (int i = 0; i < materials.Count; i++)
			{
				for (int j = 0; j < materials[i].properties[materials[i].selectedProperty].colors.Count; j++)
				{
					Color myColor = materials[i].properties[materials[i].selectedProperty].colors[j].color;
					string propriperName = materials[i].properties[materials[i].selectedProperty].colors[j].name;
					materials[i].meterial.SetColor(propriperName, myColor);
				}
			}
		}

		public void SetMaterialColors(int slot)
		{
			for (int i = 0; i < materials.Count; i++)
			{
				// A slot is 1-based, and a material switches only if it has that many sets. For
				// example, slot 3 needs a Count of at least 3; a material with fewer keeps its
				// current selection.
				if (materials[i].properties.Count > (slot - 1))
				{
					materials[i].selectedProperty = (slot - 1);
				}
			}
			Refresh();
		}
	}
}
