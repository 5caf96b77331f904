/*
 * The piece inside a cell, carrying ids, a bread type, a special flag, falling flags, and the
 * renderers and effects that show them. Chocolate makes a piece non-destructable until
 * DestroyChocolate turns it Normal. The push-counter flag is only set or reported for destructable
 * pieces. DarkenColor, driven each frame by the owning cell, picks the bun colour by priority and
 * copies a clamped version to the chocolate and jelly layers.
 */
using UnityEngine;
using System.Collections;

public class PuzzleTileValue : MonoBehaviour 
{
	public int valueId; // Identify this from everything else
	public int tileId; // This is the tile id of the tile that created it (for undo purposes)
	
	public bool tileIsAttacking;
	public bool tileDestroyed;
	
	public bool tilePreparingFall; // Is dying/moving/falling (for undos)
	
	public bool noGravity;
	public bool cantDestroy;
	public bool isHole;
	
	bool isSpecial;
	
	public Preload preload;
	
	public Bread bun;
	public MeshRenderer bunRenderer;
	public Color breadColor;
	
	public GameObject shadowObject;
	public GameObject specialObject;
	public GameObject spinObject;
	
	public MeshRenderer jellyRenderer;
	public MeshRenderer chocolateRenderer;
	
	public ParticleSystem moveParticle;
	public TrailRenderer moveParticleTrail;
	
	public PuzzlePushCounter pushCounter;
	
	public BreadType breadType;
	
	bool startedFalling = true; // Required for Pushing/Falling
	bool finishedFalling = true; // Block certain actions till finished

	bool highlighted;
	
	bool isPushCounter;
	
	public float rot;
	
	public float bounce = -1000;

	public void SetHighlight(bool val)
	{
		highlighted = val;
	}

	/// <summary>
	/// Returns true only on the call that converts chocolate, so repeated calls on one piece count
	/// once.
	/// </summary>
	public bool DestroyChocolate()
	{
		if(IsBreadType(BreadType.Chocolate))
		{
			SetBreadType(BreadType.Normal);
			
			ParticleLibrary.CreateParticle("Choco Collect", transform.parent.gameObject);
			
			return true;
		}
			
		return false;
	}
	
	public bool IsDestructable()
	{
		if(IsBreadType(BreadType.Chocolate))
			return false;
		
		return !cantDestroy;
	}
	
	public bool IsBreadType(BreadType bread)
	{
		return breadType == bread;
	}
	
	/// <summary>
	/// Without a bun renderer only the type is stored. Chocolate replaces the bun with its own
	/// layer, Jelly shows its layer over the bun, and any other type shows the bun alone.
	/// </summary>
	public void SetBreadType(BreadType bread)
	{
		breadType = bread;
		
		if(bunRenderer == null)
			return;
		
		bunRenderer.gameObject.SetActive(true);
		
		jellyRenderer.gameObject.SetActive(false);
		chocolateRenderer.gameObject.SetActive(false);
		
		switch(breadType)
		{
			case BreadType.Chocolate:
				chocolateRenderer.gameObject.SetActive(true);
				
				bunRenderer.gameObject.SetActive(false);
			break;
			
			case BreadType.Jelly:
				jellyRenderer.gameObject.SetActive(true);
			break;
		}
	}
	
	public bool GetSpecial()
	{
		return isSpecial;
	}
	
	public void AnimateSpecial()
	{
		// Hue advances 0.25 per second and wraps every 4 seconds; at Time.time = 6 the hue is 0.5.
		Color color = Color.HSVToRGB(((Time.time*0.25f) % 1), 1, 1);
		
		if(specialObject!=null)
			specialObject.SetActive(true);
		
		bunRenderer.material.SetColor("_Color", color);
			
		if(chocolateRenderer!=null)
			chocolateRenderer.material.SetColor("_Color", color);
		
		if(jellyRenderer!=null)
			jellyRenderer.material.SetColor("_Color", color);
	}
	
	public void SetSpecial(bool val)
	{
		isSpecial = val;
		
		if(bunRenderer==null)
			return;
		
		if(val)
			AnimateSpecial();
		else
		{
			if(specialObject!=null)
				specialObject.SetActive(false);
		
			bunRenderer.material.SetColor("_Color", Color.white);
			
			if(chocolateRenderer!=null)
				chocolateRenderer.material.SetColor("_Color", Color.white);
			
			if(jellyRenderer!=null)
				jellyRenderer.material.SetColor("_Color", Color.white);
		}
	}
	
	public bool GetFinishedFalling()
	{
		return finishedFalling;
	}
	
	public bool GetStartedFalling()
	{
		return startedFalling;
	}
	
	public void SetStartedFalling(bool start)
	{
		if(spinObject) spinObject.SetActive(start);

		startedFalling = start;
	}
	
	public void SetFinishedFalling(bool finished)
	{
		if(finished)
			SetMoveParticle(false, 0);
		
		if(finished && spinObject)
			spinObject.SetActive(false);
		
		finishedFalling = finished;
	}
	
	/// <summary>
	/// Does nothing when visuals are 0. Turning on starts a coroutine that stops emission after 2
	/// seconds. Turning off also hides the trail and stops that coroutine by name.
	/// </summary>
	public void SetMoveParticle(bool visible, float emissionRate)
	{
		if(GameSettings.GetVisuals()==0)
			return;
		
		if(moveParticle!=null)
		{
			moveParticle.emissionRate = emissionRate;
			moveParticle.enableEmission = visible;
		}
		
		if(!visible)
		{
			SetMoveParticleTrail(false, 0);
			
			StopCoroutine("AutoOffParticle");
		}
		else
			StartCoroutine("AutoOffParticle");
	}
	
	IEnumerator AutoOffParticle()
	{
		if(moveParticle!=null)
		{
			yield return new WaitForSeconds(2);
			
			moveParticle.enableEmission = false;
			moveParticle.emissionRate = 0;
		}
		
		yield return null;
	}
	
	public void SetMoveParticleTrail(bool visible, float time)
	{
		if(GameSettings.GetVisuals()==0)
			return;
		
		if(moveParticleTrail!=null)
		{
			moveParticleTrail.time = time;
			moveParticleTrail.enabled = visible;
		}
	}
	
	void Awake()
	{
		Init();
	}
	
	public bool IsPushCounter()
	{
		if(!IsDestructable())
			return false;
		
		return isPushCounter;
	}
	
	public void ShowCounter(bool visible)
	{
		// Non-destructable pieces keep their previous counter flag and object state.
		if(!IsDestructable())
			return;
		
		isPushCounter = visible;

		if(pushCounter)
		{
			pushCounter.gameObject.SetActive(visible);
		}
	}
	
	public void DarkenColor(bool darken, Color darkColor, float speed)
	{
		if(bunRenderer==null)
			return;
		
		// Special Animate over darken color
		if(isSpecial)
		{
			AnimateSpecial();
			
			return;
		}
		
		Color cur = bunRenderer.material.GetColor("_Color");
		
		// Speed becomes a per-frame lerp fraction, e.g. 10 × 0.016 s = 0.16. On a bun not yet
		// darkened, 1 is used and the colour jumps straight to its target.
		speed *= Time.deltaTime;
		
		if(!bun.GetDarkened())
		{
			speed = 1;
			bun.SetDarkened(true);
		}
		
		if(darken)
			cur = Color.Lerp(cur, darkColor, speed);
		else if(touchGlow>=0)
		{
			if(touchGlow>=1)
				cur = Color.red;
			else
				cur = Color.Lerp(cur, Color.gray, speed);
		
			
			// While touchGlow is at least 0 the colour ends as white × 8, and touchGlow drops 16
			// per second, so from 0.5 this lasts about 0.03 s.
			cur = Color.white * 8;
			
			touchGlow -= Time.deltaTime*16;
		}
		else
			cur = Color.Lerp(cur, Color.white, speed);
		
		// Later assignments win, so highlight overrides attacking red.
		if(tileIsAttacking)
			cur = new Color(3, 0, 0, 1);
		
		if(highlighted)
			cur = new Color(1, 1, 0.1f) * 4;
		
		bunRenderer.material.SetColor("_Color", cur);
		
		// The bun keeps its overbright colour, while chocolate and jelly get white whenever red
		// exceeds 1, as with the highlight (4, 4, 0.4).
		if(cur.r>1) cur = Color.white;
		
		if(chocolateRenderer!=null)
			chocolateRenderer.material.SetColor("_Color", cur);
		
		if(jellyRenderer!=null)
			jellyRenderer.material.SetColor("_Color", cur);
	}
	
	float touchGlow = -1;
	public void TouchGlow(int offset)
	{
		touchGlow = 0.5f;
	}
	
	/// <summary>
	/// Sets touchGlow to -1 so DarkenColor skips the glow branch until TouchGlow is called.
	/// </summary>
	public void Init()
	{
		tileDestroyed = false;
		touchGlow = -1;
	}
}
