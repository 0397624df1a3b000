using System.Linq;
using UnityEngine;
using Xunit;
using Script = StandIns.GameServer.AutomationScript;

public class AutomationTests : EngineTest
{
	public AutomationTests()
	{
		Boot();
	}

	/// <summary>Sends the request through the automation handler, as its callers start it, and waits for the reply.</summary>
	private static T Send<T>(T request) where T : AutomationRequest
	{
		// Started as a coroutine, the request advances only while frames run, so RunUntil keeps
		// running them until it reports complete; the same object comes back so its state and
		// response can be read.
		AutomationRequestHandler.instance.StartCoroutine(AutomationRequestHandler.instance.execute(request));
		RunUntil(() => request.isComplete);
		return request;
	}

	[Fact]
	public void AScriptIsFetchedLoggedAndReported()
	{
		Script script = new Script { name = "LoginSmoke" };
		script.vars["user"] = "player1";
		StandIns.GameServer.automationScripts.Add(script);

		GetScriptRequest get = Send(new GetScriptRequest());
		Assert.Equal((GetScriptRequest.Result.SUCCESS, "LoginSmoke", script.id), (get.response.result, get.response.script, get.response.scriptId));
		Assert.Equal("user=player1", string.Join(",", get.response.setVars.Select(v => v.name + "=" + v.value)));
		AddLogMessageRequest log = Send(new AddLogMessageRequest { scriptId = get.response.scriptId, scriptName = get.response.script, message = "logged in as player1" });
		SetScriptStatusRequest status = Send(new SetScriptStatusRequest { scriptId = get.response.scriptId, scriptName = get.response.script, status = SetScriptStatusRequest.Status.SUCCESS });

		Assert.Equal((Request.State.Successful, AddLogMessageRequest.Result.SUCCESS), (log.state, log.response.result));
		Assert.Equal((Request.State.Successful, SetScriptStatusRequest.Result.SUCCESS), (status.state, status.response.result));
		Assert.Equal(new[] { "logged in as player1" }, script.log);
		Assert.Equal("SUCCESS", script.status);
		// TakeLast(3) looks only at the three newest entries of the server's request log, so
		// requests made during Boot don't matter, but the order of these three does.
		Assert.Equal(new[] { "POST /automation/getscript", "POST /automation/addlogmessage", "POST /automation/setstatus" }, StandIns.GameServer.received.TakeLast(3));
	}

	[Fact]
	public void AnErrorHeaderFailsTheRequestWithTheServersMessage()
	{
		AddLogMessageRequest log = Send(new AddLogMessageRequest { scriptName = "LoginSmoke", message = "no id" });
		SetScriptStatusRequest status = Send(new SetScriptStatusRequest { scriptName = "LoginSmoke", status = SetScriptStatusRequest.Status.FAILED });

		Assert.Equal((Request.State.Failed, "No script named", AddLogMessageRequest.Result.UNKNOWN_FAILURE), (log.state, log.debugMessage, log.response.result));
		Assert.Equal((Request.State.Failed, "No script named", SetScriptStatusRequest.Result.UNKNOWN_ERROR), (status.state, status.debugMessage, status.response.result));
	}

	[Fact]
	public void UnknownScriptsAndAnEmptyQueueAnswerScriptNotFound()
	{
		// Marking every script as handed out leaves nothing to hand out; not finding a script is a
		// result of a successful request, not a failed one.
		StandIns.GameServer.automationScripts.ForEach(s => s.handedOut = true);
		GetScriptRequest get = Send(new GetScriptRequest());
		AddLogMessageRequest log = Send(new AddLogMessageRequest { scriptId = "gone", scriptName = "Old", message = "late" });

		Assert.Equal((Request.State.Successful, GetScriptRequest.Result.SCRIPT_NOT_FOUND), (get.state, get.response.result));
		Assert.Equal((Request.State.Successful, AddLogMessageRequest.Result.SCRIPT_NOT_FOUND), (log.state, log.response.result));
	}
}
