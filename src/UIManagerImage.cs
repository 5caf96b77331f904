/*
 * Each frame shows the listed objects while any menu of the linked UIManager is open, and
 * optionally hides them while its default menu is active.
 */
using UnityEngine;

public class UIManagerImage : MonoBehaviour {

    public GameObject[] gameObject;
    public UIManager UIManager;
	public bool dontDisplayInDefaultMenu;
	
	void Update () {
		if(dontDisplayInDefaultMenu)
		{
			// The default-menu check takes priority over the open-menu test.
			if(UIManager.fullscreenMenus[UIManager.defaultUI].activeSelf)
			{
				
				foreach(GameObject go in gameObject)
				{
					if(go!=null)
					{
						go.SetActive(false);
					}
				}
			}
			else
			{
				foreach(GameObject go in gameObject)
				{
					if(go!=null)
					{
						go.SetActive(!UIManager.AllClosed());
					}
				}
			}
		}
		else
		{
			foreach(GameObject go in gameObject)
			{
				if(go!=null)
				{
					go.SetActive(!UIManager.AllClosed());
				}
			}
		}
	}
}
