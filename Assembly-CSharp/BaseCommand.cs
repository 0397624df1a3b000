using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of every command: a behaviour on its own object under its parent command's object, run
/// as a coroutine and ending with NotifyComplete (or Exit). Destroying a command destroys the
/// commands created under it.
/// </summary>
public class BaseCommand : MonoBehaviour
{
	public BaseCommand parent;

	public event Action<BaseCommand> OnComplete;

	private readonly List<BaseCommand> children = new List<BaseCommand>();

	public bool isRunning { get; private set; }

	public bool isComplete { get; private set; }

	public bool isSuspended { get; private set; }

	public bool isInputLocked { get; private set; }

	/// <summary>
	/// Creates the command on a new object under its parent's object, or at the root, kept across
	/// scene loads, when the parent is null.
	/// </summary>
	public static T Create<T>(BaseCommand parent) where T : BaseCommand
	{
		GameObject go = new GameObject(typeof(T).Name);
		if (parent != null)
			go.transform.parent = parent.transform;
		else
			DontDestroyOnLoad(go);
		T command = go.AddComponent<T>();
		command.parent = parent;
		if (parent != null)
			parent.children.Add(command);
		return command;
	}

	public void Run()
	{
		if (isRunning)
			return;
		isRunning = true;
		isComplete = false;
		OnRun();
	}

	/// <summary>
	/// Runs the command and waits until it completes.
	/// </summary>
	public virtual IEnumerator RunAndWait()
	{
		Run();
		while (!isComplete)
			yield return null;
	}

	/// <summary>
	/// Starts RunInternal, and completes the command when it ends if it has not completed itself.
	/// </summary>
	protected virtual void OnRun()
	{
		StartCoroutine(RunAndComplete());
	}

	private IEnumerator RunAndComplete()
	{
		yield return StartCoroutine(RunInternal());
		NotifyComplete();
	}

	protected virtual IEnumerator RunInternal()
	{
		yield break;
	}

	/// <summary>
	/// Ends the command: its coroutines run no further, and it completes.
	/// </summary>
	public void Exit()
	{
		StopAllCoroutines();
		NotifyComplete();
	}

	/// <summary>
	/// Marks the command complete, once, and tells the OnComplete listeners.
	/// </summary>
	public void NotifyComplete()
	{
		if (isComplete)
			return;
		isComplete = true;
		isRunning = false;
		if (OnComplete != null)
			OnComplete(this);
	}

	public void Destroy()
	{
		if (this != null)
			Destroy(gameObject);
	}

	protected virtual void OnDestroy()
	{
		if (parent != null)
			parent.children.Remove(this);
	}

	/// <summary>
	/// Runs the routine, pausing it while the command is suspended.
	/// </summary>
	public IEnumerator RunWithSuspend(IEnumerator routine)
	{
		while (true)
		{
			while (isSuspended)
				yield return null;
			if (!routine.MoveNext())
				yield break;
			yield return routine.Current;
		}
	}

	public void Suspend()
	{
		if (isSuspended)
			return;
		isSuspended = true;
		OnSuspend();
	}

	public void Resume()
	{
		if (!isSuspended)
			return;
		isSuspended = false;
		OnResume();
	}

	protected virtual void OnSuspend()
	{
	}

	protected virtual void OnResume()
	{
	}

	public void SuspendChildCommands()
	{
		SuspendMany(children.ToArray());
	}

	public void ResumeChildCommands()
	{
		ResumeMany(children.ToArray());
	}

	public static void SuspendMany(BaseCommand[] commands)
	{
		foreach (BaseCommand command in commands)
			if (command != null)
				command.Suspend();
	}

	public static void ResumeMany(BaseCommand[] commands)
	{
		foreach (BaseCommand command in commands)
			if (command != null)
				command.Resume();
	}

	public void SetLockInput(bool isLocked)
	{
		isInputLocked = isLocked;
		SetLockInputInternal(isLocked);
	}

	public static void SetLockInputMany(bool isLocked, params BaseCommand[] commands)
	{
		foreach (BaseCommand command in commands)
			if (command != null)
				command.SetLockInput(isLocked);
	}

	protected virtual void SetLockInputInternal(bool isLocked)
	{
		if (isLocked)
			OnLockInput();
		else
			OnUnlockInput();
	}

	protected virtual void OnLockInput()
	{
	}

	protected virtual void OnUnlockInput()
	{
	}
}
