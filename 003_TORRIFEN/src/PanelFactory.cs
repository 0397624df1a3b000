using UnityEngine;

/// <summary>
/// Creates the game's panels from their prefabs under Prefabs/Panels in the resources, each
/// active and at the root of the scene.
/// </summary>
public class PanelFactory
{
	private static PanelFactory instance;

	public static PanelFactory Instance()
	{
		if (instance == null)
			instance = new PanelFactory();
		return instance;
	}

	private T Create<T>() where T : Component
	{
		GameObject prefab = TORRIFENResources.Load("Prefabs/Panels/" + typeof(T).Name, typeof(GameObject)) as GameObject;
		GameObject go = (GameObject)Object.Instantiate(prefab);
		go.name = typeof(T).Name;
		go.SetActive(true);
		return go.GetComponent<T>();
	}

	public NoClickPanel CreateNoClickPanel()
	{
		return Create<NoClickPanel>();
	}

	public ProgressPanel CreateProgressPanel()
	{
		return Create<ProgressPanel>();
	}

	public ErrorDialogPanel CreateErrorDialogPanel()
	{
		return Create<ErrorDialogPanel>();
	}
}
