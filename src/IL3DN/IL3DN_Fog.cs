/*
 * Blits the camera image through the fog material before transparents, also in the editor.
 */
using UnityEngine;

namespace IL3DN{
	[ExecuteInEditMode]
	[ImageEffectAllowedInSceneView]
	public class IL3DN_Fog : MonoBehaviour {
		public Material material;

		[ImageEffectOpaque]
		void OnRenderImage (RenderTexture src, RenderTexture dest) {
			Graphics.Blit (src, dest, material);
		}
	}
}
