/*
 * Enables or disables every renderer in a list together, at Awake, at Start or on demand, using
 * targetRendererEnableFlag for the start-up cases.
 */
using System.Collections.Generic;
using UnityEngine;

public class ToggleRenderEnable : MonoBehaviour
{
	public List<Renderer> targetRenderers = new List<Renderer>();

	public bool initInAwake;

	public bool initInStart;

	public bool targetRendererEnableFlag;

	private void Awake()
	{
		if (initInAwake)
		{
			ToggleRender(targetRendererEnableFlag);
		}
	}

	private void Start()
	{
		if (initInStart)
		{
			ToggleRender(targetRendererEnableFlag);
		}
	}

	[ContextMenu("GetRendererList")]
	public void GetRendererList()
	{
		targetRenderers.Clear();
		// Picks up renderers on this object and its active children only, replacing the earlier
		// list.
		targetRenderers.AddRange(gameObject.GetComponentsInChildren<Renderer>());
	}

	public void ToggleRender(bool flag)
	{
		for (int i = 0; i < targetRenderers.Count; i++)
		{
			targetRenderers[i].enabled = flag;
		}
	}
}
