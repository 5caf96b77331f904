/*
 * Scrolls named texture properties on the renderer's material, adding each speed times frame time
 * to its offset every frame.
 */
using UnityEngine;

public class MoveUVMaterial : MonoBehaviour 
{
	[System.Serializable]
	public class MoveUV
	{
		public string name;
		public Vector2 speed;
		public Vector2 lastSpeed;
	}

	public MoveUV[] moveUVs;

	void Update () 
	{
		foreach (MoveUV uv in moveUVs)
		{
			uv.lastSpeed += uv.speed * Time.deltaTime;
			GetComponent<Renderer>().material.SetTextureOffset(uv.name, uv.lastSpeed);
		}
	}
}
