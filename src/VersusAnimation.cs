using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class VersusAnimation : MonoBehaviour
{
	private static VersusAnimation instance;
	private bool alreadyLoading;

	protected VersusAnimation()
	{
	}

	/// <summary>
	/// Instance of the versus animation.
	/// </summary>
	public static VersusAnimation Instance
	{
		get
		{
			if(instance == null)
			{
				instance = FindObjectOfType<VersusAnimation>();
				
				if(instance == null)
				{
					return null;
				}

				instance.gameObject.name = "[Versus Mode Animation]";
				DontDestroyOnLoad(instance.gameObject);
			}
			else
			{
				//Handle issue with another instance of this object.
				VersusAnimation[] otherAnimation = FindObjectsOfType<VersusAnimation>();
				foreach(VersusAnimation objects in otherAnimation)
				{
					if(instance != objects)
					{
						Destroy(objects.gameObject);
					}
				}
			}

			return instance;
		}
	}

	/// <summary>
	/// On enable attempt to find the versus animation if there is none.
	/// </summary>
	void OnEnable ()
	{
		if (instance == null) {
			instance = FindObjectOfType<VersusAnimation>();
			instance.gameObject.name = "[Versus Mode Animation]";
		}
	}

	/// <summary>
	/// Preload objects, starts loading of gameplay.
	/// </summary>
	public void StartToLoad()
	{
		LoadVersus ();
	}

	IEnumerator WaitForAdToClose()
	{
		yield return null;
	}

	/// <summary>
	/// Shows the loading animation.
	/// </summary>
	void LoadVersus()
	{
		animator.transform.parent.gameObject.SetActive(true);
		animator.SetBool("StartLoad", true);
	}

	/// <summary>
	/// Extra call for button click.
	/// </summary>
	/// <param name="sceneName">Scene name.</param>
	public void ChangeScene(string sceneName)
	{
		if(!alreadyLoading)
		{
			alreadyLoading = true;
			if(animate)
			{
				StartCoroutine(Load(sceneName));
			}
			else
			{
				animate = true;
				Application.LoadLevel(sceneName);
			}
		}
	}
	
	public bool animate = true;
	
	public Animator animator;
	
	public GraphicRaycaster raycaster;
	AsyncOperation async;

	private string enterAnimation = "Pre-versus-banter";
	private string exitAnimation = "LoadingStartExit";

	IEnumerator Load(string sceneName)
	{
		raycaster.enabled = true;

		Debug.LogError("LOADING");
		Time.timeScale = 1;
		if(Application.loadedLevel == 0)
		{
			yield return new WaitForSeconds(3);
		}
		animator.Play(enterAnimation);

		//allow animation to fully play before loading the level
		yield return new WaitForSeconds(2.0f);
		Application.backgroundLoadingPriority = ThreadPriority.Low;

		async = Application.LoadLevelAsync(sceneName);
		while (!async.isDone)
		{
			Debug.Log("still loading");
			yield return async;
		}

		yield return new WaitForSeconds (1.0f);
		animator.SetBool("CloseLoad", true);
		
		animate = true;

		yield return new WaitForSeconds(3.0f);

		animator.transform.parent.gameObject.SetActive(false);

		raycaster.enabled = false;

		DestroyThisObject();
	}

	public void DestroyThisObject()
	{
		Destroy(gameObject);
	}
}
