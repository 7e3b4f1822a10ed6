using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Empty graphic.
/// </summary>
public class EmptyGraphic : Graphic
{
	protected override void OnPopulateMesh(VertexHelper vh)
	{
		// No vertices are emitted, so nothing is drawn, but the Graphic can still take UI
		// raycasts.
		vh.Clear();
	}
}
