/*
 * Keeps one random child as this object's chunk. Start makes its own sprite transparent, collects
 * the children, and PickChunk destroys all but one. The kept child is then active only while this
 * object's renderer is visible.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ChunkManager : MonoBehaviour 
{
	public GameObject SelectedChunk;
	public GameObject[] Chunks;

	public virtual void Start()
	{

	Color _color = GetComponent<SpriteRenderer>().color;
	_color.a = 0;
	GetComponent<SpriteRenderer>().color = _color;

	Chunks = new GameObject[transform.childCount];
	for(int i = 0; i < transform.childCount; i++)
		   Chunks[i] = transform.GetChild(i).gameObject;
		PickChunk();
	}

	public virtual void OnBecameVisible()
	{
		SelectedChunk.SetActive( true );
	}

	public virtual void OnBecameInvisible()
	{
		SelectedChunk.SetActive( false );
	}

	public virtual void PickChunk()
	{
		// Integer Range excludes the top, so any child index from 0 to Length - 1 can be chosen.
		int Selected = UnityEngine.Random.Range(0, Chunks.Length);

		SelectedChunk = Chunks[Selected];
	

		for(int o = 0; o < Chunks.Length; o++)
		if(Selected != o)
			Destroy(Chunks[o]);
	}

}
