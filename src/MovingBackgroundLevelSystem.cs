/*
 * Scrolls the background left and wraps it, and sets background materials per level.
 */
using UnityEngine;

public class MovingBackgroundLevelSystem : MonoBehaviour 
{
	public Material[] levelMaterial;
	public Renderer[] backgroundRenderers;
	public bool dontMove = false;
	public bool dontChange = false;
	
	public float speed = 1;
	
	private Vector3 movement = new Vector3(1,0,0);
	
	private float gap = 31.880037f;


	public void ChangeBackground(int level)
	{
		if(dontChange)
			return;

		// Out-of-range levels clamp, e.g. level 9 with 4 materials uses index 3.
		if(level < 0)
			level = 0;
		if(level >= levelMaterial.Length)
			level = levelMaterial.Length-1;

		foreach(Renderer r in backgroundRenderers)
			r.material = levelMaterial[level];
	}

	public void Update()
	{
		if(dontMove)
			return;

		Transform t = transform;
		t.localPosition += movement * -Time.deltaTime * 0.5f * speed;
		
		// Past -gap, the position jumps forward by gap so the scroll repeats.
		if(transform.localPosition.x < -gap)
			t.localPosition += new Vector3(gap,0,0);
	}
}
