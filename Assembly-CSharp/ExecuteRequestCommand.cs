using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Sends one request through the handler for its kind, showing the wait text while it runs. A
/// request that could not reach the server is sent again by itself when allowAutoRetry is set; a
/// failure then shows the error dialog that ErrorDialogConfig gives for it, whose retry button
/// sends it again.
/// </summary>
public class ExecuteRequestCommand : TypedBaseCommand<ExecuteRequestCommand>
{
	public enum Result
	{
		Success,
		Failed,
		Canceled
	}

	/// <summary>
	/// When the player may cancel: while waiting (Always), only from the error dialog
	/// (AfterError), or not at all (Never).
	/// </summary>
	public enum CancelFlags
	{
		AfterError,
		Always,
		Never
	}

	private const int kMaxAutoRetries = 2;
	private const float kAutoRetryDelaySeconds = 1f;

	public Request request { get; private set; }

	public string progressText;
	public bool showProgress = true;
	public bool showFailureMessage = true;
	public bool allowAutoRetry = true;
	public CancelFlags allowCancel = CancelFlags.AfterError;
	public Func<Request, bool> shouldShowFailure;

	public Result result { get; private set; }

	public static ExecuteRequestCommand Create(BaseCommand parent, Request request, string progressText)
	{
		ExecuteRequestCommand command = Create(parent);
		command.request = request;
		command.progressText = progressText;
		return command;
	}

	protected override IEnumerator RunInternal()
	{
		int autoRetries = 0;
		while (true)
		{
			yield return StartCoroutine(Send());
			if (request.state == Request.State.Successful)
			{
				result = Result.Success;
				yield break;
			}
			if (request.state == Request.State.Canceled)
			{
				result = Result.Canceled;
				yield break;
			}
			if (allowAutoRetry && request.transportError == Request.TransportError.NetworkError && autoRetries < kMaxAutoRetries)
			{
				autoRetries++;
				yield return new WaitForSeconds(kAutoRetryDelaySeconds);
				continue;
			}
			result = Result.Failed;
			if (!showFailureMessage || (shouldShowFailure != null && !shouldShowFailure(request)))
				yield break;
			ErrorDialogConfig.Dialog dialog = FindErrorDialog(ErrorDialogConfig.instance, request);
			if (dialog == null)
				yield break;
			ErrorDialogCommand errorDialog = ErrorDialogCommand.Create(this, StringTable.Expand(dialog.mainText ?? ""), StringTable.Expand(dialog.subText ?? ""), dialog.buttons);
			yield return StartCoroutine(errorDialog.RunAndWait());
			errorDialog.Destroy();
			if (errorDialog.result != ErrorDialogAction.Retry)
			{
				if (allowCancel != CancelFlags.Never)
					result = Result.Canceled;
				yield break;
			}
			autoRetries = 0;
		}
	}

	/// <summary>
	/// Sends the request and waits for its reply, or until the player cancels the wait.
	/// </summary>
	private IEnumerator Send()
	{
		request.Reset();
		ProgressPanel progress = null;
		bool canceled = false;
		if (showProgress && !string.IsNullOrEmpty(progressText))
		{
			progress = PanelFactory.Instance().CreateProgressPanel();
			progress.message = progressText;
			progress.allowCancel = allowCancel == CancelFlags.Always;
			progress.buttonLabel = StringTable.GetString("button.cancel");
			progress.Load();
			UIEventListener.Get(progress.cancelButton.gameObject).onClick = delegate { canceled = true; };
		}
		MonoBehaviour handler = StartOnHandler(request);
		while (!request.isComplete && !canceled && handler != null)
			yield return null;
		if (canceled)
			request.state = Request.State.Canceled;
		if (progress != null)
			progress.Destroy();
	}

	private static MonoBehaviour StartOnHandler(Request request)
	{
		if (request is NeutronRequest)
			return Start(NeutronRequestHandler.instance, NeutronRequestHandler.instance.execute((NeutronRequest)request));
		if (request is ProShopRequest)
			return Start(ProShopRequestHandler.instance, ProShopRequestHandler.instance.execute((ProShopRequest)request));
		if (request is CallRouterRequest)
			return Start(CallRouterRequestHandler.instance, CallRouterRequestHandler.instance.execute((CallRouterRequest)request));
		if (request is EvritixRequest)
			return Start(EvritixRequestHandler.instance, EvritixRequestHandler.instance.execute((EvritixRequest)request));
		if (request is AutomationRequest)
			return Start(AutomationRequestHandler.instance, AutomationRequestHandler.instance.execute((AutomationRequest)request));
		throw new ArgumentException("No handler for " + request.GetType().Name);
	}

	private static MonoBehaviour Start(MonoBehaviour handler, IEnumerator routine)
	{
		handler.StartCoroutine(routine);
		return handler;
	}

	/// <summary>
	/// The dialog of the first entry that one of its include filters matches and none of its
	/// exclude filters does; an entry with no filters matches every request.
	/// </summary>
	public static ErrorDialogConfig.Dialog FindErrorDialog(ErrorDialogConfig config, Request request)
	{
		if (config == null || config.requests == null)
			return null;
		foreach (ErrorDialogConfig.Request entry in config.requests)
		{
			bool included = entry.filters == null || entry.filters.Length == 0;
			bool excluded = false;
			foreach (ErrorDialogConfig.Filter filter in entry.filters ?? new ErrorDialogConfig.Filter[0])
			{
				if (!Matches(filter, request))
					continue;
				if (filter.mode == ErrorDialogConfig.FilterMode.Include)
					included = true;
				else
					excluded = true;
			}
			if (included && !excluded)
				return entry.dialog;
		}
		return null;
	}

	private static bool Matches(ErrorDialogConfig.Filter filter, Request request)
	{
		return filter.type.IsMatch(request.GetType().Name)
			&& filter.context.IsMatch(Context(request))
			&& filter.transportError.IsMatch(request.transportError.ToString())
			&& filter.httpStatus.IsMatch(request.httpStatus.HasValue ? request.httpStatus.Value.ToString() : "")
			&& filter.apiError.IsMatch(request is ProShopRequest ? ((ProShopRequest)request).apiErrorCode.ToString() : "")
			&& filter.serverError.IsMatch(ServerError(request));
	}

	/// <summary>
	/// The operation the request names: its call router method, game server operation or path.
	/// </summary>
	private static string Context(Request request)
	{
		if (request is CallRouterRequest)
			return ((CallRouterRequest)request).method;
		if (request is NeutronRequest)
			return ((NeutronRequest)request).operationName;
		if (request is ProShopRequest)
			return ((ProShopRequest)request).GetUrlPath();
		return "";
	}

	private static string ServerError(Request request)
	{
		if (request is CallRouterRequest)
			return ((CallRouterRequest)request).errorCode.ToString();
		if (request is NeutronRequest)
			return ((NeutronRequest)request).errorCode.ToString();
		return "";
	}
}
