/*
 * Lets the player drag a GUI transform along one axis. Each frame it casts a ray from the mouse
 * position, and the change in the hit point between frames moves the transform. After release, the
 * last movement decays as momentum, then the position can snap to steps of 12 units. The range is
 * clamped to the distance from guiStart to guiEnd. GetSelectedId turns the horizontal offset into
 * the index that other components read.
 */
using UnityEngine;
 
public class GuiSlideable : MonoBehaviour {

	public Transform interfaceGui;
	public Transform guiStart;
	public Transform guiEnd;
	public ParticleSystem slideParticle;

	public bool verticalScroll = true;
	public float scrollSpeed = 1;
	
	public bool hasSnap = false;

	private bool touchHeld = false;
	
	private Vector3 originalPosition = Vector3.zero;
	private Vector3 lengthLimit = Vector3.zero;
	private Vector3 lastPosition = Vector3.zero;
	
	private Vector3 lastSpeed = Vector3.zero;
    private float pauseTime = 0;
    
	private void Awake()
	{
		// The start-to-end offset is scaled by the parent's y scale and used as the limit for both
		// axes.
		lengthLimit = (guiStart.localPosition - guiEnd.localPosition)*guiStart.transform.parent.localScale.y;
		Debug.Log("zcxvxcv" + lengthLimit);
		originalPosition = interfaceGui.localPosition;
	}
	
	Vector3 UpdateLastPosition()
	{
		RaycastHit hit; 
        Ray ray = Camera.allCameras[0].ScreenPointToRay(Input.mousePosition);
        if(Physics.Raycast(ray, out hit, 100)) 
        {
	        Debug.DrawLine(ray.origin, hit.point);
	        return hit.point;
        }
        // If the ray hits nothing within 100 units, the previous point is returned, so that frame
        // adds no movement.
        return this.lastPosition;
	}
	
	private void OnEnable()
	{
		interfaceGui.localPosition = originalPosition;
	}
	
	void OnMouseDown()
	{
		touchHeld = true;
		lastPosition = this.UpdateLastPosition();
	}
	
	public int GetSelectedId()
	{
		// The horizontal offset only runs from the limit up to 0, so the absolute rounded step
		// gives the index. For example, x = -25 gives -2.08, which rounds to -2 and returns index
		// 2.
		return Mathf.Abs(Mathf.RoundToInt(interfaceGui.localPosition.x/12.0F));
	}

	
	private void Update()
	{ 
		if(!Input.GetMouseButton(0))
		{
			// After release, the speed decays toward zero with a lerp factor of deltaTime*8 until
			// its length is 0.1 or less. Only after that does snapping begin.
			if(Vector3.Distance(this.lastSpeed, Vector3.zero) > 0.1F)
			{
				float lerpSpeed = 8;
				this.lastSpeed = Vector3.Lerp(lastSpeed, Vector3.zero, Time.deltaTime*lerpSpeed);
				this.UpdateSlide(lastSpeed);
			}
			else if(hasSnap)
			{
				Vector3 p = Vector3.zero;
				// Snapping eases x toward the nearest multiple of 12 and eases y and z toward 0.
				p.x = Mathf.RoundToInt(interfaceGui.localPosition.x/12)*12;
				interfaceGui.localPosition = Vector3.Lerp(interfaceGui.localPosition, p, Time.deltaTime*3);
			}
		}
 
		if(!touchHeld)
		{
			if(slideParticle != null) slideParticle.Stop(); 
			return;
		}
	
		// On release, the slide particle restarts and dragging ends.
		if(!Input.GetMouseButton(0))
		{
			if(slideParticle != null)
			{
				slideParticle.Stop();
				slideParticle.Play();
			}
			touchHeld = false; 
			return;
		}
		
		Vector3 currentPosition = this.UpdateLastPosition();
		// This works out to (current - last) * scrollSpeed, so the content follows the pointer.
		Vector3 speed = (lastPosition - currentPosition)*-scrollSpeed;
		
		// Only the scroll axis is kept: y when vertical, x when horizontal.
		if(this.verticalScroll) speed.x = speed.z = 0;
		else speed.z = speed.y = 0;
		
		if(speed == Vector3.zero) pauseTime += Time.deltaTime;
		else pauseTime = 0;
		if(slideParticle != null && speed != Vector3.zero) slideParticle.Play();
		
		this.lastSpeed = speed;
		this.UpdateSlide(speed);
		
		lastPosition = currentPosition;
	}
	
	private void UpdateSlide(Vector3 speed)
	{
		Vector3 p = interfaceGui.localPosition;
		p += speed;
		if(verticalScroll)
		{
			// Vertical travel is held between 0 and lengthLimit.y. Horizontal travel is held
			// between lengthLimit.x and 0, so with a limit of -60 the ids run from 0 to 5.
			if(p.y <= 0) p.y = 0;
			if(p.y > lengthLimit.y) p.y = lengthLimit.y;
		} 
		else
		{
			if(p.x > 0) p.x = 0;
			if(p.x < lengthLimit.x) p.x = lengthLimit.x;
		}
		interfaceGui.localPosition = p;
	}
}
