/*
 * TopBar passes the enable field to the shared TopBarScript.Instance.
 */
using UnityEngine;

public class TopBarController : MonoBehaviour
{

	public bool enable = true;
	
	public TopBarController ()
	{

	}

	public void TopBar ()
	{	
		
		// Reads enable at call time, so later changes apply.
		TopBarScript.Instance.EnableDisableTopBar (enable);

	}

    void OnDisable () {
        Resources.UnloadUnusedAssets();
    }
}
