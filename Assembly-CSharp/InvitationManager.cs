using System;
using System.Collections;
using TORRIFEN.DAO.GameServer;
using TORRIFEN.DAO.GameServer.Events;

/// <summary>
/// Game invitations: keeps the session's open invitations, passes each one to the listeners, holds
/// the one being accepted (activeInvitation) and tells the game server when the player leaves an
/// invited game.
/// </summary>
public class InvitationManager
{
	/// <summary>
	/// Leaves the invited game: the game server's Quit operation for the actor session.
	/// </summary>
	private class QuitInviteRequest : NeutronRequest
	{
		public string actorSessionId;
		public GameResultReason quitReason;

		public override Endpoint endpoint { get { return Endpoint.GameServer; } }

		public override string operationName { get { return "Quit"; } }

		public override void AddRequestParameters(RequestParameters p)
		{
			p.Add("ActorSessionId", actorSessionId);
			p.Add("QuitReason", ((int)quitReason).ToString());
		}
	}

	public static InvitationManager instance { get; } = new InvitationManager();

	/// <summary>
	/// The invitation whose game the player is joining.
	/// </summary>
	public static Invitation activeInvitation { get; set; }

	private event Action<Invitation> onInvite;

	public void SubscribeOnInvite(Action<Invitation> listener)
	{
		onInvite += listener;
	}

	public void UnSubscribeOnInvite(Action<Invitation> listener)
	{
		onInvite -= listener;
	}

	/// <summary>
	/// An Invitation event adds the invitation to the session's, an InvitationCanceled event takes
	/// it out; either is then passed to the listeners, the cancelled one as Expired.
	/// </summary>
	public void HandleInvitationEvent(InvitationEvent ev)
	{
		Invitation invitation = new Invitation();
		invitation.type = ev is InvitationCanceledEvent ? Invitation.Type.Expired : Invitation.Type.Invite_Client;
		invitation.invitationType = ev.invitationType;
		invitation.actorSessionId = ev.actorSessionId;
		invitation.quitReason = ev.quitReason;
		ClientSession.instance.invitations.RemoveAll(held => held.actorSessionId == ev.actorSessionId);
		if (invitation.type == Invitation.Type.Invite_Client)
			ClientSession.instance.invitations.Add(invitation);
		if (onInvite != null)
			onInvite(invitation);
	}

	/// <summary>
	/// Sends the quit quietly: no progress, no failure dialog.
	/// </summary>
	public IEnumerator SendQuitInviteRequest(BaseCommand parent, string actorSessionId, GameResultReason quitReason)
	{
		QuitInviteRequest request = new QuitInviteRequest();
		request.actorSessionId = actorSessionId;
		request.quitReason = quitReason;
		ExecuteRequestCommand command = ExecuteRequestCommand.Create(parent, request, string.Empty);
		command.showProgress = false;
		command.showFailureMessage = false;
		command.allowCancel = ExecuteRequestCommand.CancelFlags.Never;
		yield return command.RunAndWait();
		command.Destroy();
	}
}
