/*
 * On the first LateUpdate that finds a match, the renderers under a RenderQData transform inside a
 * Panel_RenderQ panel get that panel's draw call render queue. Until then it retries every frame.
 */
using System;
using System.Linq;
using UnityEngine;

public class NGRenderQ : MonoBehaviour 
{
	private bool				bRenderQSet;
	
	private void Awake( )
	{
		bRenderQSet				= false;
	}

	private void LateUpdate( )
	{
		if ( bRenderQSet == true )
			return;

		UIPanel[] uiPanel = gameObject.GetComponentsInChildren<UIPanel>(true);

		foreach ( UIPanel pan in uiPanel )
		{
			if ( pan.name.Contains("Panel_RenderQ") == true )
			{
				// Returns on the first match, so only draw call 0 is used. A panel with no draw
				// calls yet is retried on a later frame.
				for ( int i = 0; i < pan.drawCalls.size; i++ )
				{
					Transform[] tran = pan.GetComponentsInChildren<Transform>();
					foreach ( Transform tr in tran )
					{
						if ( tr.name.Contains("RenderQData") == true )
						{
							Renderer[] renderers = tr.GetComponentsInChildren<Renderer>();
							foreach ( Renderer renderer in renderers )
							{
								renderer.material.renderQueue = pan.drawCalls.buffer[ i ].renderQueue;
							}

							bRenderQSet = true;
							return;
						}
					}
				}
			}
		}
	}
}
