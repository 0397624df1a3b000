/*
 * Tracks which scenes are mid-load by keeping a static list of scene names. A name is added before
 * each load request and removed when Unity's sceneLoaded event reports that scene. Init must run
 * before any load, because only OnSceneLoaded removes names; without it, IsLevelLoading stays
 * true. Requesting a scene that is already listed throws before the load starts. The coroutine
 * helpers wrap async loads with breadcrumb logging.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class TORRIFENSceneManager : MonoBehaviour {
    /// <summary>
    /// Shared by all callers; AddLoadingScene keeps each name at most once.
    /// </summary>
    private static List<string> LoadingScenes = new List<string>();
    
    public class TORRIFENSceneManagerException : Exception {
        public TORRIFENSceneManagerException(string message) : base(message) { }
    }
    
    public static void Init() {
        SceneManager.sceneLoaded += OnSceneLoaded;
    }
    
    public static void OnSceneLoaded(Scene scene, LoadSceneMode mode) {
        Debug.Log(Time.frameCount + ": OnSceneLoaded " + scene.name);
        // Removal matches by name, so a build-index load clears only if its derived file name
        // equals scene.name; scenes loaded elsewhere are simply not found.
        LoadingScenes.Remove(scene.name);
    }
    
    public static bool IsLevelLoading() {
        return LoadingScenes.Count > 0;
    }
    
    public static void AddLoadingScene(string name) {
        if (!LoadingScenes.Contains(name)) {
            LoadingScenes.Add(name);
        } else {
            // The throw comes before the Unity load call, so a duplicate request starts no second
            // load.
            throw new TORRIFENSceneManagerException("Scene " + name + " is already loading.");
        }
    }
    
    private static string GetSceneNameByBuildIndex(int sceneBuildIndex) {
        // A path ending in "Levels/Forest.unity" yields "Forest", matching the name sceneLoaded
        // later reports.
        return System.IO.Path.GetFileNameWithoutExtension(SceneUtility.GetScenePathByBuildIndex(sceneBuildIndex));
    }
    
    public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single) {
        AddLoadingScene(GetSceneNameByBuildIndex(sceneBuildIndex));
        SceneManager.LoadScene(sceneBuildIndex, mode);
    }
    
    public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) {
        AddLoadingScene(sceneName);
        SceneManager.LoadScene(sceneName, mode);
    }
    
    public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) {
        AddLoadingScene(sceneName);
        return SceneManager.LoadSceneAsync(sceneName, mode);
    }
    
    public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single) {
        AddLoadingScene(GetSceneNameByBuildIndex(sceneBuildIndex));
        return SceneManager.LoadSceneAsync(sceneBuildIndex, mode);
    }
    
    public static IEnumerator LoadAndWaitForScene(string sceneName, string source, LoadSceneMode mode = LoadSceneMode.Single) {
        CrittercismTORRIFEN.LeaveBreadcrumb(source + "--TORRIFENSceneManager.LoadAndWaitForScene(name = " + sceneName + ") - Started");
        // After the operation completes, the loop waits until every tracked scene, not only this
        // one, has left the list.
        yield return LoadSceneAsync(sceneName, mode);
        while (IsLevelLoading()) {
            yield return null;
        }
        yield return null;
        CrittercismTORRIFEN.LeaveBreadcrumb(source + "--TORRIFENSceneManager.LoadAndWaitForScene(name=" + sceneName + ") - Ended");
    }
    
    public static IEnumerator LoadAndWaitForScene(int sceneBuildIndex, string source, LoadSceneMode mode = LoadSceneMode.Single) {
        CrittercismTORRIFEN.LeaveBreadcrumb(source + "--TORRIFENSceneManager.LoadAndWaitForScene(index = " + sceneBuildIndex + ") - Started");
        yield return LoadSceneAsync(sceneBuildIndex, mode);
        // Unlike the name overload, this one never polls IsLevelLoading; it waits two fixed frames
        // instead.
        yield return null;
        yield return null;
        CrittercismTORRIFEN.LeaveBreadcrumb(source + "--TORRIFENSceneManager.LoadAndWaitForScene(index = " + sceneBuildIndex + ") - Ended");
    }
    
    public static Scene GetActiveScene() {
        return SceneManager.GetActiveScene();
    }
    
    public static Scene GetSceneByName(string name) {
        return SceneManager.GetSceneByName(name);
    }
}
