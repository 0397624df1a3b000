/*
 * Keeps a root GameObject alive across scene loads and, through CrittercismTORRIFEN, leaves a
 * breadcrumb when such a kept object is destroyed.
 */
using UnityEngine;

public class DontDestroyOnLoad : MonoBehaviour
{
	private bool rootParent = false;
	
	private void Awake()
	{
		if (transform.parent == null)
		{                                                       
			DontDestroyOnLoad(gameObject);
	        	rootParent = true;
		}
	}
	
	private void OnDestroy()
	{
		if(rootParent) 
		{
			CrittercismTORRIFEN.LeaveBreadcrumb(string.Format("{0} - OnDestroy for Root DontDestroyOnLoad object ", name ?? "Unknown Object"));
		}
	}
}
