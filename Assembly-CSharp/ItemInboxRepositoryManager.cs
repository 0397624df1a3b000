using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// The player's item inbox (gifts, packs and rewards waiting to be opened), as the game server
/// last sent it.
/// </summary>
public static class ItemInboxRepositoryManager
{
	/// <summary>
	/// The game server's GetItemInbox operation: the items waiting in the inbox.
	/// </summary>
	public class GetItemInboxRequest : NeutronRequest
	{
		[XmlRoot("response")]
		public class Response : BaseResponse
		{
			[XmlArray("Items"), XmlArrayItem("e")]
			public List<ItemInboxRepositoryData.Item> items = new List<ItemInboxRepositoryData.Item>();
		}

		public Response response;

		public override Endpoint endpoint { get { return Endpoint.GameServer; } }

		public override string operationName { get { return "GetItemInbox"; } }

		public override void ParseSuccessResponse(WWWWrapper www)
		{
			base.ParseSuccessResponse(www);
			if (state == State.Successful)
				response = ParseNeutronResponse<Response>(www);
		}
	}

	private static List<ItemInboxRepositoryData.Item> items = new List<ItemInboxRepositoryData.Item>();

	public static int GetInboxMailCount()
	{
		return items.Count;
	}

	/// <summary>
	/// Fetches the inbox quietly; a failed fetch keeps the items from before.
	/// </summary>
	public static IEnumerator UpdateInbox(BaseCommand parent)
	{
		GetItemInboxRequest request = new GetItemInboxRequest();
		ExecuteRequestCommand command = ExecuteRequestCommand.Create(parent, request, string.Empty);
		command.showProgress = false;
		command.showFailureMessage = false;
		command.allowCancel = ExecuteRequestCommand.CancelFlags.Never;
		yield return command.RunAndWait();
		command.Destroy();
		if (command.result == ExecuteRequestCommand.Result.Success && request.response != null)
			items = request.response.items;
	}
}
