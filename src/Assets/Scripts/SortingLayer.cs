/*
 * Lets the sorting layer and order of every Renderer on a GameObject be set from the inspector.
 * The serialized values are applied on Awake and on each OnValidate, in edit mode too.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(Renderer))]
public class SortingLayer: MonoBehaviour {

	[SerializeField][SortingLayerAttribute] private string layerName = "Default";
	[SerializeField] private int orderInLayer;

	#region Variables
	
	private Renderer _renderer;

	#endregion

	#region Builtin methods

	private void Awake () {
		LayerName = layerName;
		OrderInLayer = orderInLayer;
	}

	private void OnValidate () {
		LayerName = layerName;
		OrderInLayer = orderInLayer;
	}

	#endregion

	#region Properties

	public string LayerName {
		get { return layerName; }
		// Setting either property stores the value and pushes it to all Renderer components on
		// this object, so code and the inspector share one path.
		set {
			layerName = value;
			Renderer[] renderers = GetComponents<Renderer>();
			foreach (Renderer renderer in renderers) {
				renderer.sortingLayerName = layerName;
			}
		}
	}

	public int OrderInLayer {
		get { return orderInLayer; }
		set {
			orderInLayer = value;
			Renderer[] renderers = GetComponents<Renderer>();
			foreach (Renderer renderer in renderers) {
				renderer.sortingOrder = orderInLayer;
			}
		}
	}

	#endregion
}

internal class SortingLayerAttribute: PropertyAttribute {
}
