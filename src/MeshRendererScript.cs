/*
 * Applies the configured sorting layer name and sorting order to the renderer on Start. Because of
 * ExecuteInEditMode, this also runs in the editor.
 */
using UnityEngine;

[ExecuteInEditMode()]
[System.Serializable]
public class MeshRendererScript : MonoBehaviour {
    public string SortLayer = "";
    public int sortingOrder = 1;
    private Renderer Renderer;
    // Use this for initialization
    public void Start () {
        Renderer = GetComponent<Renderer>();
        Renderer.sortingLayerName = SortLayer;
        Renderer.sortingOrder = sortingOrder;
    }
}
