using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Restarts the game: loads the active scene again, which destroys every object but _Globals
/// (the request handlers and other global services stay), and runs the front end again as the
/// boot does. The command destroys itself at the end.
/// </summary>
public class RestartApplicationCommand : TypedBaseCommand<RestartApplicationCommand>
{
	public static new RestartApplicationCommand Create(BaseCommand parent = null)
	{
		return Create<RestartApplicationCommand>(parent);
	}

	protected override IEnumerator RunInternal()
	{
		DontDestroyOnLoad(gameObject);
		DontDestroyOnLoad(GameObject.Find("_Globals"));
		yield return StartCoroutine(TORRIFENSceneManager.LoadAndWaitForScene(SceneManager.GetActiveScene().name, "RestartApplicationCommand.RunInternal"));
		TypedBaseCommand<FrontEndCommand>.Create(null).Run();
		Destroy();
	}
}
