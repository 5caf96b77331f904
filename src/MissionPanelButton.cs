/*
 * Component whose Start and Update methods are empty and which holds no data.
 */
using UnityEngine;

public class MissionPanelButton : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}
}
